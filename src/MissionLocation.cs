using System;
using System.Collections.Generic;
using UnityEngine;

/// Base of a mission's location: the mission mediator drives it through these steps.
public class MissionLocation : MonoBehaviour
{
	public Action onMissionFinished;

	public virtual void SetUpCharacterSkins(List<CharacterSkinData> data)
	{
	}

	public virtual void StartDrive()
	{
	}

	public virtual void OnArrivedAtMissionLocation()
	{
	}

	public virtual void StartMission(float missionDuration)
	{
	}

	public virtual MissionLocationData ToData()
	{
		return new MissionLocationData();
	}
}
