/*
 * Mediates the rate-us screen: it turns the view's button events into a like, rate or support
 * dialogue and closes the screen through the base Hide. A local input flag works together with the
 * base Shown state. The flag is cleared when a popup switch or a close starts and set again when
 * it finishes, so taps during fades are ignored. The back-button action is registered only between
 * OnShown and OnHidden.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RateUsMediator : UIScreenMediator
{
	private const string SUPPORT_URL = "http://www.company.example/help/";

	private const string BACK_BUTTON_ACTION_ID = "rateus";

	public override UIScreenView uiScreenView { get; set; }

	[Inject]
	public RateUsView rateUsView { get; set; }

	public override UIScreenId screenId { get { return UIScreenId.RateUs; } }

	/// <summary>
	/// The base class reads view for its show and hide wiring, so this screen's completion events
	/// come from the injected RateUsView.
	/// </summary>
	protected override UIScreenView view { get { return rateUsView; } }

	[Inject]
	public UIState uiState { get; set; }

	private bool _acceptingInput;
	/// <summary>
	/// True only when the base state is Shown and no popup switch or close is under way.
	/// </summary>
	public override bool acceptingInput { get { return base.acceptingInput && _acceptingInput; } }

	public override void OnRegister()
	{
		rateUsView.onLikeYes += OnLikeYes;
		rateUsView.onLikeNo += OnLikeNo;
		rateUsView.onRateYes += OnRateYes;
		rateUsView.onRateNo += OnRateNo;
		rateUsView.onSupportYes += OnSupportYes;
		rateUsView.onSupportNo += OnSupportNo;
		base.OnRegister();
	}

	protected override void OnDestroy()
	{
		rateUsView.onLikeYes -= OnLikeYes;
		rateUsView.onLikeNo -= OnLikeNo;
		rateUsView.onRateYes -= OnRateYes;
		rateUsView.onRateNo -= OnRateNo;
		rateUsView.onSupportYes -= OnSupportYes;
		rateUsView.onSupportNo -= OnSupportNo;
		base.OnDestroy();
	}

	protected override void OnShown()
	{
		base.OnShown();
		_acceptingInput = true;
		uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, OnBackButton);
	}

	protected override void OnHidden()
	{
		uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);
		base.OnHidden();
	}

	private void OnBackButton()
	{
		if(!acceptingInput)
			return;

		_acceptingInput = false;
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}

	private void OnLikeYes()
	{
		if(!acceptingInput)
			return;

		_acceptingInput = false;
		rateUsView.ShowRatePopup(() =>
		{
			_acceptingInput = true;
		});
	}

	private void OnLikeNo()
	{
		if(!acceptingInput)
			return;

		_acceptingInput = false;
		rateUsView.ShowSupportPopup(() =>
		{
			_acceptingInput = true;
		});
	}

	private void OnRateYes()
	{
		if(!acceptingInput)
			return;

		// Input stays enabled while the gate is open. On success the store page opens and the
		// current version is saved as reviewed, which makes ReviewState.ShouldReview false outside
		// the editor until the app version changes.
		rateUsView.IfSuccededAgeVerificationExecute(() =>
		{
			Application.OpenURL("market://details?id=" + Application.identifier);
			ReviewState.appVersionReviewed = Application.version;
			rateUsView.HideCurrentActive(() =>
			{
				Hide();
			});
		}, () =>
			{

			});
	}

	private void OnRateNo()
	{
		if(!acceptingInput)
			return;

		_acceptingInput = false;
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}

	private void OnSupportYes()
	{
		if(!acceptingInput)
			return;

		rateUsView.IfSuccededAgeVerificationExecute(() =>
		{
			Application.OpenURL(SUPPORT_URL);
			rateUsView.HideCurrentActive(() =>
			{
				Hide();
			});
		}, () =>
			{
				_acceptingInput = true;
			});
	}

	private void OnSupportNo()
	{
		if(!acceptingInput)
			return;

		_acceptingInput = false;
		rateUsView.HideCurrentActive(() =>
		{
			Hide();
		});
	}
}
