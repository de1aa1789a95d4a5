/*
 * ResetUserCommand deletes all PlayerPrefs, saves that change and quits. SaveUserStateCommand
 * writes userState as JSON under the key that InitUserCommand loads.
 */
using LitJson;
using UnityEngine;

public class ResetUserCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public StorageService storageService { get; set; }

    public override void Execute()
    {
        // DeleteAll clears every PlayerPrefs key the app has written.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Application.Quit();
    }
}

public class SaveUserStateCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public StorageService storageService { get; set; }

    public override void Execute()
    {
        storageService.Save("user_state", JsonMapper.ToJson(userState));
    }
}
