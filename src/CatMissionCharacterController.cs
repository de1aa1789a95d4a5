/*
 * Sets up and directs the characters of the cat rescue mission: the lead staff member, extra staff
 * spawned from a prefab, the boss, the truck and the cat. SetUpCharacters must run first, since it
 * builds the _staff list that the later steps walk through. StartMission sends the staff to
 * spread-out spots under the tree. ContinueMission sends the lead up the ladder. RescueCat makes
 * the cat jump down and then starts the celebration before calling back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DorteTro.Shared.Extensions;
using UnityEngine;

public class CatMissionCharacterController : MonoBehaviour
{
	private float BOSS_HOPP_OFF_DURATION;

	public TruckMissionBossController boss;

	public CatMissionStaffController staffLead;

	public TruckController truck;

	public CatController cat;

	public GameObject staffPrefab;

	public GameObject staffRoot;

	private List<CatMissionStaffController> _staff = new List<CatMissionStaffController>();

	/// <summary>
	/// Any staff from an earlier setup are destroyed before new ones are built. The first skin
	/// entry always goes to staffLead; each further entry spawns one staff under staffRoot. For
	/// example, three entries give the lead plus two spawned staff. Boss and truck copy only the
	/// uniform and region of the first entry, and are left unchanged when the list is empty.
	/// </summary>
	public void SetUpCharacters(List<CharacterSkinData> skinData, string catSkin)
	{
		for (int i = 0; i < _staff.Count; i++)
		{
			CatMissionStaffController staff = _staff[i];
			staff.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(staff.gameObject);
		}
		_staff.Clear();
		for (int j = 0; j < skinData.Count; j++)
		{
			if (j == 0)
			{
				staffLead.SetSkin(skinData[j]);
				continue;
			}
			GameObject staffObject = UnityEngine.Object.Instantiate(staffPrefab);
			staffObject.transform.SetParent(staffRoot.transform);
			staffObject.transform.localScale = Vector3.one;
			staffObject.transform.localPosition = Vector3.zero;
			staffObject.SetActive(true);
			CatMissionStaffController staff = staffObject.GetComponentInChildren<CatMissionStaffController>();
			staff.SetSkin(skinData[j]);
			_staff.Add(staff);
		}
        cat.SetSkin(catSkin);
        cat.SetIdleState(CatController.IdleState.Scared);
		if (skinData.Count > 0)
		{
			boss.SetSkin(new CharacterSkinData
			{
				uniform = skinData[0].uniform,
				region = skinData[0].region
			});
			truck.SetSkin(new CharacterSkinData
			{
				uniform = skinData[0].uniform,
				region = skinData[0].region
			});
		}
	}

	/// <summary>
	/// The truck drops off the boss first. One second later the boss moves, the truck idles with
	/// its driver, and the staff start running.
	/// </summary>
	public void StartMission(CharacterMovementPosition boundLeft, CharacterMovementPosition boundRight, CharacterMovementPosition catPosition)
	{
		Sequence sequence = DOTween.Sequence();
		sequence.AppendCallback(delegate
		{
			truck.HoppOffBoss();
		}).AppendInterval(1f).AppendCallback(delegate
		{
			boss.MoveToFinalPosition();
			truck.IdleWithDriver();
			StartCoroutine(RunStaffToTree(boundLeft, boundRight, catPosition));
		});
		sequence.Play();
	}

	/// <summary>
	/// Each staff gets a distinct shuffled index, mapped evenly across the two bounds. For example,
	/// three staff get fractions 0, 0.5 and 1 in random order. A single staff member stands at the
	/// midpoint, and none means nothing runs. Starts are staggered by 0.4–0.6 s.
	/// </summary>
	private IEnumerator RunStaffToTree(CharacterMovementPosition boundLeft, CharacterMovementPosition boundRight, CharacterMovementPosition catPosition)
	{
		List<float> randomNumbers = new List<float>();
		for (int j = 0; j < _staff.Count; j++)
		{
			randomNumbers.Add(j);
		}
		DorteTro.Shared.Extensions.ListExtensions.Shuffle(randomNumbers);
		for (int i = 0; i < _staff.Count; i++)
		{
			CatMissionStaffController staff = _staff[i];
			float fraction = (_staff.Count > 1) ? (randomNumbers[i] / (_staff.Count - 1)) : 0.5f;
			Vector3 endPosition = Vector3.Lerp(boundLeft.transform.position, boundRight.transform.position, fraction);
			staff.RunToTreeAndLure(endPosition, catPosition.transform.position);
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f, 0.6f));
		}
	}

	public void ContinueMission(System.Action onFinished)
	{
		staffLead.RunUpLadderAndLure(onFinished);
	}

	/// <summary>
	/// Celebration begins only after the cat's jump sequence finishes, and before the caller's
	/// callback runs.
	/// </summary>
	public void RescueCat(System.Action onFinished)
	{
		cat.Rescue(delegate
		{
			Celebrate();
			onFinished();
		});
	}

	/// <summary>
	/// Spawned staff stop luring and cheer, while the lead switches to a plain idle.
	/// </summary>
	private void Celebrate()
	{
		for (int i = 0; i < _staff.Count; i++)
		{
			_staff[i].StartCelebrating();
		}
		staffLead.Idle();
        boss.Celebrate();
	}
}
