/*
 * Runs the cat rescue mission scene through touch input and per-frame checks in Update.
 * StartMission turns on the touch trigger and sends the staff out. Holding the touch extends the
 * truck ladder for _missionDuration seconds of held time. Once full, the lead climbs up, and after
 * that a fresh touch makes the cat jump down and ends the mission.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatMissionLocation : MissionLocation
{
	public const string OPTIONS_CAT_SKIN = "catSkin";

	public TruckController truck;

	public CatMissionCharacterController characters;

	public CatController cat;

	public CharacterMovementPosition staffLeft;

	public CharacterMovementPosition staffRight;

	public CharacterMovementPosition catPosition;

	public GameObject touchTrigger;

	public string catSkin;

	

	/// <summary>
	/// The cat is handed over before SetUpCharacters, which sets the cat's skin and idle state.
	/// </summary>
	public override void SetUpCharacterSkins(List<CharacterSkinData> data)
	{
		characters.cat = cat;
		characters.SetUpCharacters(data, catSkin);
	}

	public override void StartDrive()
	{
		truck.SetSpeed(TruckController.Speed.Slow);
	}

	public override void OnArrivedAtMissionLocation()
	{
		truck.acceptingTouchInput = false;
		truck.SetSpeed(TruckController.Speed.Zero);
	}

	public override void StartMission(float missionDuration)
	{
		_ladderActive = true;
		_missionDuration = missionDuration;
		_currentMissionDuration = 0f;
		touchTrigger.SetActive(true);
		characters.StartMission(staffLeft, staffRight, catPosition);
	}

	/// <summary>
	/// Time only builds up while a touch is held, so letting go pauses the ladder. The ladder
	/// scales linearly with progress; at progress 0.5 it gets SetLadder(-5, -1.5).
	/// </summary>
	private void Update()
	{
		if (_ladderActive && _touching)
		{
			_currentMissionDuration += Time.deltaTime;
			if (_currentMissionDuration < _missionDuration)
			{
				float progress = _currentMissionDuration / _missionDuration;
				truck.SetLadder(-10f * progress, -3f * progress);
			}
			else
			{
				ContinueMission();
			}
		}
		else if (_waitForTouch && _touching)
		{
			FinishMission();
		}
	}

	/// <summary>
	/// _touching is cleared so the hold that finished the ladder cannot also trigger FinishMission.
	/// A new touch is needed once the lead is in place.
	/// </summary>
	private void ContinueMission()
	{
		_ladderActive = false;
		touchTrigger.SetActive(false);
		_touching = false;
		characters.ContinueMission(delegate
		{
			touchTrigger.SetActive(true);
			_waitForTouch = true;
		});
	}

	private void FinishMission()
	{
		_waitForTouch = false;
		touchTrigger.SetActive(false);
		characters.RescueCat(onMissionFinished);
	}

	public void OnTouch()
	{
		_touching = true;
	}

	public void OnTouchReleased()
	{
		_touching = false;
	}

		private bool _ladderActive;

		private bool _waitForTouch;

		private bool _touching;

		private float _missionDuration;

		private float _currentMissionDuration;


		/// <summary>
		/// Adds the cat skin under the catSkin option key to the base location data.
		/// </summary>
		public override MissionLocationData ToData()
		{
			MissionLocationData missionLocationData = base.ToData();
			missionLocationData.options[OPTIONS_CAT_SKIN] = catSkin;
			return missionLocationData;
		}
}
