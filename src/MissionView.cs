/*
 * Raises onArrived once, the first time a 2D trigger touches a collider with a TruckWheel or
 * TruckController among its parents. It also holds the crew size, the durations and the spawners
 * that MissionMediator reads.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

/// Sits at the mission location with a trigger; holds the mission's settings.
public class MissionView : View
{
	public event Action onArrived = delegate {};

	public MissionLocation location;

	public SceneryElementSpawner[] sceneryElementSpawners;

	public int crewSize = 3;

	public float driveDuration;

	public float missionDuration;

	private bool _arrived;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (_arrived || (other.GetComponentInParent<TruckWheel>() == null && other.GetComponentInParent<TruckController>() == null))
		{
			return;
		}
		_arrived = true;
		Debug.Log("[MissionView::OnTriggerEnter2D] Vehicle arrived at mission location");
		onArrived();
	}
}
