/*
 * Restores the saved user state from storage, or creates and saves a fresh user when the stored
 * value is unusable. Saved JSON is applied to the injected UserState, and its music, sound and
 * uniform settings are pushed into the audio service and localization.
 */
using LitJson;
using UnityEngine;

public class InitUserCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public StorageService storageService { get; set; }

    [Inject]
    public ConfigService config { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public Localization localization { get; set; }
    
    public override void Execute()
    {
        Debug.Log("[InitUserCommand] Initializing user");

        var userDataString = storageService.Load("user_state");
        Debug.LogFormat("[InitUserCommand] userDataString={0}", userDataString);

        if (!string.IsNullOrEmpty(userDataString))
        {
            try
            {
                var loadedUserState = JsonMapper.ToObject<UserState>(userDataString);
                // The parsed object is applied to the injected instance through Update rather than
                // replacing it.
                userState.Update(loadedUserState);

                // song, music & sound done
                audioService.musicActive = userState.musicActive;
                audioService.effectsActive = userState.sfxActive;
                localization.uniformId = userState.uniform;
            }
            catch (System.Exception ex)
            {
                Debug.LogErrorFormat("[InitUserCommand] Failed to parse userState ({0})", ex);
                // The bad data is overwritten with an empty string and the local copy is set to
                // null, so the new-user path below runs.
                storageService.Save("user_state", string.Empty);
                userDataString = null;
            }
        }

        // user is new
        if (userDataString == null)
        {
            CreateNewUser();
        }
    }

    /// <summary>
    /// Sets the defaults for a new user and saves them at once under the same key that loading
    /// reads.
    /// </summary>
    private void CreateNewUser()
    {
        Debug.Log("[InitUserCommand] Creating new user");

        // reset user defaults
        userState.sessions = 0;
        userState.gameStarts = 0;
        userState.enableVideoAds = true;
        userState.enableSelectVehicle = true;

        // save new user data
        storageService.Save("user_state", JsonMapper.ToJson(userState));
    }
}
