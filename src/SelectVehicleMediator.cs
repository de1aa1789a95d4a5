/*
 * Shows the SelectTransport screen with the user's unlocked vehicles. A valid pick hides the
 * screen, stores the vehicle in Mission.nextVehicle and dispatches MISSION_SELECT_SCENE and then
 * HOUSE_START_ALARM.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectVehicleMediator : UIScreenMediator
{
    [Inject]
    public SelectVehicleView selectVehicleView { get; set; }

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Mission mission { get; set; }

    public override UIScreenView uiScreenView { get; set; }

    public override UIScreenId screenId { get { return UIScreenId.SelectTransport; } }

    protected override UIScreenView view { get { return selectVehicleView; } }

    public override void OnRegister()
    {
        base.OnRegister();
        selectVehicleView.onVehicleSelected += OnVehicleSelected;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        selectVehicleView.onVehicleSelected -= OnVehicleSelected;
    }

    protected override void Show()
    {
        selectVehicleView.SetVehicles(userState.GetUnlockedVehicles());
        base.Show();
    }

    private void OnVehicleSelected(MissionVehicleId vehicle)
    {
        // The pick is checked against the unlocked list again, so a vehicle from an outdated list
        // is dropped.
        if (!acceptingInput || !userState.GetUnlockedVehicles().Contains(vehicle))
        {
            return;
        }

        Debug.LogFormat("[SelectVehicleMediator::OnVehicleSelected] Selected vehicle={0}", vehicle);
        Hide();
        // nextVehicle is set before the dispatches, and scene selection comes before the alarm,
        // whose handler needs mission.selectedScene.
        mission.nextVehicle = vehicle;
        dispatcher.Dispatch(EventId.MISSION_SELECT_SCENE);
        dispatcher.Dispatch(EventId.HOUSE_START_ALARM);
    }
}
