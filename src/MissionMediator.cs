/*
 * Starts a mission scene. The location gets one skin per crew member, built from the
 * localization's uniform and region. Its finish callback dispatches MISSION_FINISHED, and then the
 * drive starts. After driveDuration seconds, every scenery spawner is finished with the location's
 * SceneryElement. When the view reports arrival, the location gets OnArrivedAtMissionLocation and
 * then StartMission with missionDuration.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class MissionMediator : EventMediator
{
	[Inject]
	public MissionView view { get; set; }

	[Inject]
	public Localization localization { get; set; }

	public override void OnRegister()
	{
		base.OnRegister();
		MissionLocation location = view.location;
		List<CharacterSkinData> skins = new List<CharacterSkinData>();
		// With a crewSize of 0, the location receives an empty list.
		for (int i = 0; i < view.crewSize; i++)
		{
			skins.Add(new CharacterSkinData
			{
				uniform = localization.uniformId,
				region = localization.regionId
			});
		}
		location.SetUpCharacterSkins(skins);
		location.onMissionFinished = delegate
		{
			Debug.Log("[MissionMediator::OnRegister] Mission finished");
			dispatcher.Dispatch(EventId.MISSION_FINISHED);
		};
		view.onArrived += OnArrived;
		location.StartDrive();
		StartCoroutine(FinishScenery());
	}

	private void OnDestroy()
	{
		view.onArrived -= OnArrived;
	}

	private IEnumerator FinishScenery()
	{
		// WaitForSeconds counts scaled time, so a lower Time.timeScale stretches this wait.
		yield return new WaitForSeconds(view.driveDuration);
		SceneryElement element = view.location.GetComponent<SceneryElement>();
		foreach (SceneryElementSpawner spawner in view.sceneryElementSpawners)
		{
			spawner.FinishWith(element);
		}
	}

	private void OnArrived()
	{
		Debug.LogFormat("[MissionMediator::OnArrived] Starting mission duration={0}", view.missionDuration);
		view.location.OnArrivedAtMissionLocation();
		view.location.StartMission(view.missionDuration);
	}
}
