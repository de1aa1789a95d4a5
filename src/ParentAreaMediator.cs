/*
 * Mediator that connects the injected ParentAreaView to the rest of the app. OnRegister adds a
 * back-button action that closes the view. It subscribes handlers to the view's events and then
 * calls Setup. OnDestroy removes that action and the subscriptions. Handlers either dispatch
 * screen show/hide events, log an analytics event and open an app's store page, or open fixed web
 * pages. Opening the more-apps or team sub-screens adds a separate back-button entry for each.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;

public class ParentAreaMediator : UIScreenMediator
{
    private const string BACK_BUTTON_ACTION_ID = "parentarea";
    private const string BACK_BUTTON_ACTION_ID_MOREAPPS = "moreapps";
    private const string BACK_BUTTON_ACTION_ID_TEAM = "team";

    private const string NEWSLETTER_URL = "http://www.dortetro.example";
    private const string TEAM_URL = "http://www.dortetro.example/team/";
    private const string FACEBOOK_URL = "https://www.facebook.com/dortetro";
    private const string TWITTER_URL = "https://twitter.com/_dortetro";
    private const string YOUTUBE_URL = "https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID";

    [Inject]
    public ParentAreaView parentAreaView { get; set; }

    public override UIScreenView uiScreenView { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    public override UIScreenId screenId { get { return UIScreenId.ParentArea; } }

    protected override UIScreenView view { get { return parentAreaView; } }

    public override void OnRegister()
    {
        base.OnRegister();

        // The back button calls parentAreaView.Close, which raises onClose and so runs OnClose
        // here.
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID, parentAreaView.Close);

        parentAreaView.onClose += OnClose;
        parentAreaView.onApp += OnAppIconSelected;
        parentAreaView.onShowRateUs += OnShowRateUs;
        parentAreaView.onMoreApps += OnMoreApps;
        parentAreaView.onNewsletter += OnNewsletter;
        parentAreaView.onTeam += OnTeam;
        parentAreaView.onTeamSite += OnTeamSite;
        parentAreaView.onFacebook += OnFacebook;
        parentAreaView.onTwitter += OnTwitter;
        parentAreaView.onYoutube += OnYoutube;
        // Setup runs after the subscriptions. It wires the child AppIconViews, whose touches end
        // in onApp, and may load localization.
        parentAreaView.Setup();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID);

        parentAreaView.onClose -= OnClose;
        parentAreaView.onApp -= OnAppIconSelected;
        parentAreaView.onShowRateUs -= OnShowRateUs;
        parentAreaView.onMoreApps -= OnMoreApps;
        parentAreaView.onNewsletter -= OnNewsletter;
        parentAreaView.onTeam -= OnTeam;
        parentAreaView.onTeamSite -= OnTeamSite;
        parentAreaView.onFacebook -= OnFacebook;
        parentAreaView.onTwitter -= OnTwitter;
        parentAreaView.onYoutube -= OnYoutube;
    }

    protected override void OnHidden()
    {
        base.OnHidden();

        // Each time the parent area finishes hiding, the Home screen is requested.
        dispatcher.Dispatch(UIEventId.UI_SCREENS_SHOW, new List<UIScreenId>() { UIScreenId.Home });
    }

    private void OnClose()
    {
        // Close requests arriving while the base reports it is not accepting input are dropped.
        if (acceptingInput)
        {
            dispatcher.Dispatch(UIEventId.UI_SCREENS_HIDE, new List<UIScreenId>() { UIScreenId.ParentArea });
        }
    }

    private void OnAppIconSelected(AppId appId)
    {
        // The event is logged before the URL is opened.
        TrackClickedCrossLinking(appId);
        Application.OpenURL(appId.AppStoreURL());
    }

    private void TrackClickedCrossLinking(AppId appId)
    {
        var eventName = "ClickedCrossLinking";
        var eventParameters = new Dictionary<string, object>();
        eventParameters.Add("appIdStr", appId.ToString());
        // Both the member name and its numeric value are sent; for example, AppId.Chomp gives
        // "Chomp" and 4.
        eventParameters.Add("appId", (int)appId);
        Fabric.Answers.Answers.LogCustom(eventName, eventParameters);
    }

    private void OnMoreApps()
    {
        parentAreaView.ShowMoreApps();
        // The sub-screen gets its own back-button entry that hides it and then removes itself, so
        // it works once per opening.
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID_MOREAPPS, () =>
        {
            parentAreaView.HideMoreApps();
            uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID_MOREAPPS);
        });
    }

    private void OnTeam()
    {
        parentAreaView.ShowTeam();
        uiState.AddBackButtonAction(BACK_BUTTON_ACTION_ID_TEAM, () =>
        {
            parentAreaView.HideTeam();
            uiState.RemoveBackButtonAction(BACK_BUTTON_ACTION_ID_TEAM);
        });
    }

    /// <summary>
    /// Reached only after the parent gate succeeds, because ParentAreaView.OnNewsletter wraps the
    /// event in the gate. The same applies to the other URL handlers below.
    /// </summary>
    private void OnNewsletter()
    {
        Application.OpenURL(NEWSLETTER_URL);
    }

    private void OnTeamSite()
    {
        Application.OpenURL(TEAM_URL);
    }

    private void OnFacebook()
    {
        Application.OpenURL(FACEBOOK_URL);
    }

    private void OnYoutube()
    {
        Application.OpenURL(YOUTUBE_URL);
    }

    private void OnTwitter()
    {
        Application.OpenURL(TWITTER_URL);
    }

    private void OnShowRateUs()
    {
        // RateUs is shown without hiding the parent area.
        dispatcher.Dispatch(UIEventId.UI_SCREENS_SHOW, new List<UIScreenId>() { UIScreenId.RateUs });
    }
}
