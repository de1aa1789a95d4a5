/*
 * Moves the boss with a DOTween sequence. MoveToFinalPosition shows him at startPosition, walks
 * him in a straight line at a fixed pace to finalPosition, then sets him to idle. Celebrate
 * switches his animation to cheering.
 */
using DG.Tweening;
using UnityEngine;

/// The crew's boss: hidden in the truck until the mission starts, then walks to his place and watches.
public class TruckMissionBossController : MonoBehaviour
{
	private const float WALKING_SPEED = 2f;

	public GameObject characterContainer;

	public CharacterSpineController spineController;

	public CharacterMovementPosition startPosition;

	public CharacterMovementPosition finalPosition;

	private void Start()
	{
		characterContainer.SetActive(false);
	}

	public void SetSkin(CharacterSkinData data)
	{
		spineController.SetSkin(data);
	}

	public void MoveToFinalPosition()
	{
		Debug.Log("[TruckMissionBossController::MoveToFinalPosition] Boss hops off");
		characterContainer.SetActive(true);
		Vector3 start = startPosition.transform.position;
		Vector3 end = finalPosition.transform.position;
		characterContainer.transform.position = start;
		// The facing comes from the two x positions only; a change in y or z does not affect it.
		spineController.SetState(CharacterSpineController.State.Walk, AnimationUtils.GetDirection(start.x, end.x));
		Sequence sequence = DOTween.Sequence();
		// A linear ease keeps the pace even over the whole walk. The duration is computed from the
		// x distance with WALKING_SPEED and 0.2f.
		sequence.Append(characterContainer.transform.DOMove(end, AnimationUtils.GetDuration(start.x, end.x, WALKING_SPEED, 0.2f)).SetEase(Ease.Linear));
		sequence.AppendCallback(delegate
		{
			spineController.SetState(CharacterSpineController.State.Idle);
		});
		sequence.Play();
	}

	public void Celebrate()
	{
		spineController.SetState(CharacterSpineController.State.Cheer);
	}
}
