/*
 * Handles the phone pick-up. When vehicle selection is enabled and either video ads are on or more
 * than one vehicle is unlocked, it shows the vehicle selection screen; otherwise it selects a
 * mission scene and then starts the alarm.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandlePickUpPhone : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public UserState userState { get; set; }

    public override void Execute()
    {
        Debug.Log("[HandlePickUpPhone]");

        if (userState.enableSelectVehicle && (userState.enableVideoAds || userState.GetUnlockedVehicles().Count > 1))
        {
            dispatcher.Dispatch(UIEventId.UI_SCREENS_SHOW, new List<UIScreenId>() { UIScreenId.SelectTransport });
        }
        else
        {
            dispatcher.Dispatch(EventId.MISSION_SELECT_SCENE);
            dispatcher.Dispatch(EventId.HOUSE_START_ALARM);
        }
    }
}
