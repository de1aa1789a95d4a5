/*
 * Drives the rate-us screen's fades: a content panel plus three popups, of which at most one is
 * tracked in currentActive. Each popup switch fades the tracked popup out before the next one
 * fades in. The base Show fires its completion event only after the content and the like popup
 * have both faded in. Button handlers only raise events, which the mediator handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsView : UIScreenView 
{
	public FadeableCanvasGroup content;
	public FadeableCanvasGroup likeUsPopup;
	public FadeableCanvasGroup rateUsPopup;
	public FadeableCanvasGroup supportPopup;

	public DranoZa.FSGateView parentGate;

	private FadeableCanvasGroup currentActive;

	public override void Show()
	{
		ShowPopup(content, delegate
			{
				currentActive = likeUsPopup;
				ShowPopup(likeUsPopup, delegate
					{
						base.Show();
					});
			});
	}

	public override void Hide()
	{
		HidePopup(content, delegate
			{
				parentGate.container.SetActive(false); 
				base.Hide();
			});
	}

	public void ShowLikePopup(System.Action onFinished)
	{
		HideCurrentActive(() => 
			{
				currentActive = likeUsPopup;
				ShowPopup(likeUsPopup, onFinished);
			});
	}

	public void ShowRatePopup(System.Action onFinished)
	{
		HideCurrentActive(() => 
			{
				currentActive = rateUsPopup;
				ShowPopup(rateUsPopup, onFinished);	
			});
	}

	public void ShowSupportPopup(System.Action onFinished)
	{
		HideCurrentActive(() => 
			{
				currentActive = supportPopup;
				ShowPopup(supportPopup, onFinished);
			});
	}

	public void HideCurrentActive(System.Action onContinue)
	{
		if(currentActive != null)
		{
			HidePopup(currentActive, onContinue);
			// Cleared right away rather than after the fade, so a second call made in the meantime
			// runs its continuation at once.
			currentActive = null;
		}
		else
		{
			onContinue();
		}
	}

	private void ShowPopup(FadeableCanvasGroup popup, System.Action onFinished)
	{
		// Alpha is reset before activation so the popup starts fully transparent; HidePopup
		// likewise starts from fully opaque.
		popup.SetAlpha(0.0f);
		popup.gameObject.SetActive(true);
		popup.FadeIn(onFinished);
	}

	private void HidePopup(FadeableCanvasGroup popup, System.Action onFinished)
	{
		popup.SetAlpha(1.0f);
		popup.FadeOut(() =>
			{
				popup.gameObject.SetActive(false);
				onFinished();
			});
	}

	public void IfSuccededAgeVerificationExecute(System.Action onSuccess, System.Action onFailure)
	{
		// The failure callback is passed for both of the gate's last two outcomes.
		parentGate.Show(onSuccess, onFailure, onFailure);
	}

	public event System.Action onLikeYes = delegate { };
	public event System.Action onLikeNo = delegate { };
	public event System.Action onRateYes = delegate { };
	public event System.Action onRateNo = delegate { };
	public event System.Action onSupportYes = delegate { };
	public event System.Action onSupportNo = delegate { };

	public void OnLikeYes() { onLikeYes(); }
	public void OnLikeNo() { onLikeNo(); }
	public void OnRateYes() { onRateYes(); }
	public void OnRateNo() { onRateNo(); }
	public void OnSupportYes() { onSupportYes (); }
	public void OnSupportNo() { onSupportNo (); }
}
