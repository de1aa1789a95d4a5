/*
 * Links the house view to the dispatcher. Picking up the phone dispatches HOUSE_PHONE_PICKED_UP.
 * HOUSE_START_ALARM takes the selected mission scene and stores a continueAction in UIState that
 * loads that scene additively and unloads House. It then dispatches UI_TRANSITION_SHOW.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HouseMediator : EventMediator
{
    [Inject]
    public HouseView view { get; set; }

    [Inject]
    public UIState uiState { get; set; }

    [Inject]
    public Mission mission { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        view.onPhonePickedUp += OnPhonePickedUp;
        dispatcher.AddListener(EventId.HOUSE_START_ALARM, OnStartAlarm);
    }

    private void OnDestroy()
    {
        view.onPhonePickedUp -= OnPhonePickedUp;
        // The listener is removed on destroy, so the dispatcher doesn't reach this mediator after
        // House unloads.
        dispatcher.RemoveListener(EventId.HOUSE_START_ALARM, OnStartAlarm);
    }

    private void OnPhonePickedUp()
    {
        dispatcher.Dispatch(EventId.HOUSE_PHONE_PICKED_UP);
    }

    private void OnStartAlarm()
    {
        // SelectMissionScene ran just before; without a selected scene there is nowhere to go.
        if (mission.selectedScene == null)
        {
            Debug.LogError("[HouseMediator::OnStartAlarm] No mission scene selected");
            return;
        }

        // The name is copied before the delegate is built, so the delegate loads this scene even
        // if selectedScene changes before it runs.
        var sceneName = mission.selectedScene.name;
        Debug.LogFormat("[HouseMediator::OnStartAlarm] Starting mission scene={0}", sceneName);
        uiState.continueAction = delegate
        {
            SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync(SceneNames.House);
        };

        dispatcher.Dispatch(EventId.UI_TRANSITION_SHOW);
    }
}
