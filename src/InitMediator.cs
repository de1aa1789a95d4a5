using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs once the context has started (config, user and language are ready): sets up the purchases, loads the
/// persistent UI and the home screen, then counts the session for ReviewState.
/// </summary>
public class InitMediator : EventMediator
{
    public override void OnRegister()
    {
        base.OnRegister();

        Debug.Log("[InitMediator::OnRegister] Loading persistent UI and home");

        dispatcher.Dispatch(EventId.INIT_PURCHASES);

        SceneManager.LoadSceneAsync(SceneNames.PERSISTENT_UI, LoadSceneMode.Additive);
        SceneManager.LoadSceneAsync(SceneNames.Home, LoadSceneMode.Additive);

        // Counted after Home asked ReviewState, so ShouldReview sees the sessions before this one.
        ReviewState.sessions++;
    }
}
