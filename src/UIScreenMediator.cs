/*
 * Keeps a five-state show and hide state machine for one screen and drives its view from
 * dispatcher events. A show or hide event whose id list contains this screen's id starts a
 * transition only from the states listed for that event. A running transition is cancelled first,
 * and the view's onShown or onHidden event then completes the new one. For example, from Hidden a
 * show event sets Showing and calls view.Show, and the later onShown sets Shown, the only state
 * that accepts input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class UIScreenMediator : EventMediator 
{
	public enum State
	{
		None,
		Showing,
		Shown,
		Hiding,
		Hidden
	}

	/// <summary>
	/// Hiding is listed so a show can interrupt a hide in progress; Showing and Shown are not, so
	/// repeated show events are ignored.
	/// </summary>
	private static readonly List<State> _canShowState = new List<State>()
	{
		State.None,
		State.Hiding,
		State.Hidden
	};

	private static readonly List<State> _canHideState = new List<State>()
	{
		State.None,
		State.Showing,
		State.Shown
	};

	private static readonly List<State> _transitionState = new List<State>()
	{
		State.Showing,
		State.Hiding
	};

	private static readonly List<State> _acceptingInputStates = new List<State>()
	{
		State.Shown
	};

	[Inject]
	public virtual UIScreenView uiScreenView { get; set; }
	protected virtual UIScreenView view { get { return uiScreenView; } }
	public virtual UIScreenId screenId { get { return UIScreenId.None; } }
	protected UIScreenMediator.State _state;
	public virtual bool acceptingInput { get { return _acceptingInputStates.Contains(_state); } }
	public override void OnRegister()
	{
		base.OnRegister ();
		view.onShown += OnShown;
		view.onHidden += OnHidden;
		dispatcher.AddListener(UIEventId.UI_SCREENS_SHOW, OnUIScreensShow);
		dispatcher.AddListener(UIEventId.UI_SCREENS_HIDE, OnUIScreensHide);
	}

	protected virtual void OnDestroy()
	{
		view.onShown -= OnShown;
		view.onHidden -= OnHidden;
		dispatcher.RemoveListener(UIEventId.UI_SCREENS_SHOW, OnUIScreensShow);
		dispatcher.RemoveListener(UIEventId.UI_SCREENS_HIDE, OnUIScreensHide);
	}

	private void OnUIScreensShow(IEvent payload)
	{
		WithIdsDo(payload, ids =>
		{
			if(ids.Contains(screenId) && _canShowState.Contains(_state))
				Show();
		});
	}

	protected virtual void Show()
	{
		Debug.LogFormat("[UIScreenMediator::OnUIScreensShow] Showing screen with id={0}", screenId);
		if(_transitionState.Contains(_state))
			view.CancelCurrentTransition();

		_state = State.Showing;
		view.Show();
	}

	private void OnUIScreensHide(IEvent payload)
	{
		WithIdsDo(payload, ids =>
		{
			if(ids.Contains(screenId) && _canHideState.Contains(_state))
				Hide();
		});
	}

	protected virtual void Hide()
	{
		Debug.LogFormat("[UIScreenMediator::OnUIScreensShow] Hiding screen with id={0}", screenId);
		if(_transitionState.Contains(_state))
			view.CancelCurrentTransition();

		_state = State.Hiding;
		view.Hide();
	}

	private void WithIdsDo(IEvent payload, Action<List<UIScreenId>> callback)
	{
		List<UIScreenId> ids = null;

		try
		{
			// A payload of another type logs an error, and null data skips the callback without a
			// log.
			ids = (List<UIScreenId>)payload.data;
		}
		catch(Exception)
		{
			Debug.LogError("[UIScreenMediator::WithIdsDo] Failed to parse ids");
		}

		if(ids != null)
			callback(ids);
	}

	protected virtual void OnShown()
	{
		// A completion that arrives after another transition began leaves the newer state in
		// place.
		if(_state == State.Showing)
			_state = State.Shown;
	}

	protected virtual void OnHidden()
	{
		if(_state == State.Hiding)
			_state = State.Hidden;
	}
}
