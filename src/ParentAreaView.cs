/*
 * Parent area screen that slides its content and sub-screens horizontally with DOTween. Outward
 * links are app icons, newsletter, team site and the social pages. Their events fire only after
 * the FSGateView gate succeeds. Close, rate-us, more-apps and team raise their events right away.
 * Setup can load localization and then subscribes to every child AppIconView. Show and Hide wrap
 * the base screen transitions in the slide animations.
 */
using UnityEngine;
using UnityEngine.UI;
using DorteTro;
using DranoZa;
using System;
using DG.Tweening;

public class ParentAreaView : UIScreenView
{
    private const float UI_TRANSITION_DURATION = 0.75f;

    public event Action onClose = () =>{};
    public event Action onShowRateUs = () => {};
    public event Action<AppId> onApp = a => { };
    public event Action onMoreApps = () => { };
    public event Action onNewsletter = () => { };
    public event Action onTeam = () => { };
    public event Action onFacebook = () => { };
    public event Action onTwitter = () => { };
    public event Action onYoutube = () => { };
    public event Action onTeamSite = () => { };

    public GameObject content;
    public FSGateView parentGate;
    public AppIconView[] appIcons;
    public GameObject moreAppsScreen;
    public GameObject teamScreen;
    public AppId appId;

    /// <summary>
    /// When true, Setup loads localization from the device language before wiring the icons.
    /// </summary>
    public bool initializeLocalizations = false;

    public void Setup()
    {
        if (initializeLocalizations)
        {
            LanguageHelper.SetUpLocalization();
        }

        // Passing true includes inactive children. The assignment replaces any array set in the
        // Inspector.
        appIcons = GetComponentsInChildren<AppIconView>(true);
        foreach (var appIcon in appIcons)
        {
            appIcon.onTouch += OnApp;
        }
    }

    protected override void OnDestroy()
    {
        foreach (var appIcon in appIcons)
        {
            appIcon.onTouch -= OnApp;
        }
    }

    // when present UIMediator is displayed
    // show() methods are reused
    public override void Show()
    {
        // base.Show runs only after the slide-in has completed.
        ShowContent(() => base.Show());
    }

    // when theh mediator should hide
    // hide() methods are reused
    public override void Hide()
    {
        // base.Hide runs only after the slide-out has completed.
        HideContent(() => base.Hide());
    }

    // slide in content
    public void ShowContent(Action onFinished)
    {
        SlideIn(content, onFinished);
    }

    // slide out content
    public void HideContent(Action onFinished)
    {
        SlideOut(content, onFinished);
    }

    public void ShowTeam()
    {
        SlideIn(teamScreen, () => { });
    }

    public void HideTeam()
    {
        SlideOut(teamScreen, () => { });
    }

    public void ShowMoreApps()
    {
        SlideIn(moreAppsScreen, () => { });
    }

    public void HideMoreApps()
    {
        SlideOut(moreAppsScreen, () => { });
    }

    public void SlideIn(GameObject item, Action onFinished)
    {
        item.SetActive(true);
        // From() makes the tween start one screen width to the right and move to the current x.
        // Example: x 540 with a screen width of 1080 starts at 1620 and ends at 540, bouncing on
        // arrival.
        item.transform.DOMoveX(item.transform.position.x + Screen.width, UI_TRANSITION_DURATION).From().SetEase(Ease.OutBounce).OnComplete(() =>
        {
            onFinished();
        });
    }

    public void SlideOut(GameObject item, Action onFinished)
    {
        // The original position is restored after the slide, so the next SlideIn animates back to
        // the same resting place.
        var pos = item.transform.position;

        item.transform.DOMoveX(item.transform.position.x + Screen.width, UI_TRANSITION_DURATION).SetEase(Ease.InBounce).OnComplete(() =>
        {
            item.transform.position = pos;
            item.gameObject.SetActive(false);
            onFinished();
        });
    }

    public void Close()
    {
        onClose();
    }

    public void ShowRateUs()
    {
        onShowRateUs();
    }

    public void OnApp(AppId appId)
    {
        // A wrong answer or a cancel at the gate does nothing here, because the one-argument Show
        // passes empty callbacks.
        parentGate.Show(() =>
        {
            onApp(appId);
        });
    }

    public void OnMoreApps()
    {
        onMoreApps();
    }

    public void OnTeam()
    {
        onTeam();
    }

    public void OnNewsletter()
    {
        parentGate.Show(() =>
        {
            onNewsletter();
        });
    }

    public void OnTeamSite()
    {
        parentGate.Show(() =>
        {
            onTeamSite();
        });
    }

    public void OnFacebook()
    {
        parentGate.Show(() =>
        {
            onFacebook();
        });
    }

    public void OnTwitter()
    {
        parentGate.Show(() =>
        {
            onTwitter();
        });
    }

    public void OnYoutube()
    {
        parentGate.Show(() =>
        {
            onYoutube();
        });
    }

    /// <summary>
    /// Puts any action behind the same gate.
    /// </summary>
    public void ShowGateAndContinueWith(Action continueAction)
    {
        parentGate.Show(() =>
        {
            continueAction();
        });
    }
}
