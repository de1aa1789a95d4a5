/*
 * Shows the vehicle choices. SetVehicles turns on each of the three vehicle buttons only when its
 * id is in the given list. SelectVehicle, called from a button, passes the chosen id on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectVehicleView : UIScreenView
{
    /// <summary>
    /// Starts with an empty handler, so SelectVehicle can raise it without a null check.
    /// </summary>
    public event Action<MissionVehicleId> onVehicleSelected = id => { };

    public GameObject content;
    public GameObject truckButton;
    public GameObject helicopterButton;
    public GameObject boatButton;

    public void SetVehicles(List<MissionVehicleId> vehicles)
    {
        truckButton.SetActive(vehicles.Contains(MissionVehicleId.Truck));
        helicopterButton.SetActive(vehicles.Contains(MissionVehicleId.Helicopter));
        boatButton.SetActive(vehicles.Contains(MissionVehicleId.Boat));
    }

    public override void Show()
    {
        content.SetActive(true);
        base.Show();
    }

    public override void Hide()
    {
        content.SetActive(false);
        base.Hide();
    }

    public void SelectVehicle(MissionVehicleId vehicle)
    {
        onVehicleSelected(vehicle);
    }
}
