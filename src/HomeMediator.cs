/*
 * Mediator for the home screen. On register it wires the view's three buttons, shows the screen
 * and requests the RateUs screen when ReviewState.ShouldReview says so. Parent area hides Home and
 * shows the ParentArea screen through UI events. Settings and House load their scene additively
 * and unload Home. Every button does nothing while acceptingInput is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeMediator : UIScreenMediator
{
    [Inject]
    public HomeView homeView { get; set; }

    public override UIScreenView uiScreenView { get; set; }

    public override UIScreenId screenId { get { return UIScreenId.Home; } }

    protected override UIScreenView view { get { return homeView; } }

    public override void OnRegister()
    {
        base.OnRegister();

        homeView.onParentArea += OnParentArea;
        homeView.onSettings += OnSettings;
        homeView.onHouse += OnHouse;

        Show();

        if (ReviewState.ShouldReview())
        {
            dispatcher.Dispatch(UIEventId.UI_SCREENS_SHOW, new List<UIScreenId>() { UIScreenId.RateUs });
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Each handler added in OnRegister is removed here, so the view doesn't call into a
        // destroyed mediator.
        homeView.onParentArea -= OnParentArea;
        homeView.onSettings -= OnSettings;
        homeView.onHouse -= OnHouse;
    }

    private void OnParentArea()
    {
        if (acceptingInput)
        {
            dispatcher.Dispatch(UIEventId.UI_SCREENS_HIDE, new List<UIScreenId>() { UIScreenId.Home });
            dispatcher.Dispatch(UIEventId.UI_SCREENS_SHOW, new List<UIScreenId>() { UIScreenId.ParentArea });
        }
    }

    private void OnSettings()
    {
        LoadInsteadOfHome(SceneNames.Settings);
    }

    private void OnHouse()
    {
        LoadInsteadOfHome(SceneNames.House);
    }

    private void LoadInsteadOfHome(string sceneName)
    {
        if (acceptingInput)
        {
            Debug.LogFormat("[HomeMediator::LoadInsteadOfHome] Loading scene={0}", sceneName);
            // The load starts before the unload, so the next scene is already loading when Home
            // goes away.
            SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync(SceneNames.Home);
        }
    }
}
