/*
 * Shared UI state: a stack of back-button actions keyed by id, plus continueAction, the step that
 * UITransitionMediator runs once the screen is covered, and an event for popup changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIState
{
    // Newest last. Owners remove their own action; PopBackButtonAction only reads the newest.
    private List<KeyValuePair<string, Action>> _backButtonActions = new List<KeyValuePair<string, Action>>();

    public Action continueAction;

    public event Action onPopupStatusChanged = delegate {};

    public void AddBackButtonAction(string id, Action action)
    {
        Debug.LogFormat("[UIState::AddBackButtonAction] id={0}", id);
        // Removing first keeps each id at most once and moves an id that is added again to the
        // top.
        RemoveBackButtonAction(id);
        _backButtonActions.Add(new KeyValuePair<string, Action>(id, action));
    }

    public void RemoveBackButtonAction(string id)
    {
        _backButtonActions.RemoveAll(obj => obj.Key == id);
    }

    public Action PopBackButtonAction()
    {
        if (_backButtonActions.Count == 0)
        {
            Debug.Log("[UIState::PopBackButtonAction] No back button action");
            // Returns an empty action instead of null, so callers can invoke the result directly.
            return delegate {};
        }
        var entry = _backButtonActions[_backButtonActions.Count - 1];
        Debug.LogFormat("[UIState::PopBackButtonAction] id={0}", entry.Key);
        return entry.Value;
    }
}
