/*
 * Listens for UI_TRANSITION_SHOW from registration until the object is destroyed and answers it
 * through the injected view. The action it runs is taken from the shared UIState.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// Covers the screen, runs uiState.continueAction (e.g. swapping scenes) and uncovers again.
/// </summary>
public class UITransitionMediator : EventMediator
{
    [Inject]
    public UITransitionView view { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        dispatcher.AddListener(EventId.UI_TRANSITION_SHOW, OnTransitionShow);
    }

    private void OnDestroy()
    {
        dispatcher.RemoveListener(EventId.UI_TRANSITION_SHOW, OnTransitionShow);
    }

    private void OnTransitionShow()
    {
        Debug.Log("[UITransitionMediator::OnTransitionShow] Covering screen");
        view.Cover(() =>
        {
            // The action is read and cleared before it runs. It therefore runs once per cover, and
            // an action that stores a new continueAction leaves it for the next transition.
            var continueAction = uiState.continueAction;
            uiState.continueAction = null;
            if (continueAction != null)
            {
                continueAction();
            }
            view.Uncover();
        });
    }
}
