/*
 * Animates one staff member of the cat rescue mission through DOTween movement sequences and
 * coroutine-driven animation loops. RunToTreeAndLure jumps from the truck, runs to a given spot
 * and then loops lure poses. RunUpLadderAndLure takes the ladder route and reports arrival. The
 * _shouldLure and _shouldCelebrate flags control the two loops: StartCelebrating switches from
 * luring to cheering, and Idle stops both.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CatMissionStaffController : MonoBehaviour
{
	public GameObject characterContainer;

	public CharacterSpineController spineCharacterController;

	public GameObject truckStartPosition;

	public GameObject truckGroundPosition;

	public GameObject truckBackPosition;

	public GameObject truckCornerPosition;

	public GameObject truckLadderBasketPosition;

	private bool _shouldCelebrate;

	private bool _shouldLure;

	/// <summary>
	/// The character stays hidden until one of the run methods shows it.
	/// </summary>
	private void Start()
	{
		characterContainer.SetActive(false);
	}

	public void SetSkin(CharacterSkinData data)
	{
		spineCharacterController.SetSkin(data);
	}

	/// <summary>
	/// Moves from the truck start to the ground in 0.2 s, then runs linearly to treePosition. The
	/// run duration is measured from the start position, because the container was just placed
	/// there when the sequence is built. Luring starts on arrival.
	/// </summary>
	public void RunToTreeAndLure(Vector3 treePosition, Vector3 catPosition)
	{
		characterContainer.SetActive(true);
		Vector3 startPosition = truckStartPosition.transform.position;
		Vector3 groundPosition = truckGroundPosition.transform.position;
		characterContainer.transform.position = startPosition;
		spineCharacterController.SetState(CharacterSpineController.State.StandMask, CharacterSpineController.Direction.Left);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(characterContainer.transform.DOMove(groundPosition, 0.2f).SetEase(Ease.InOutCirc));
		sequence.AppendCallback(GetSetSpineStateCallback(CharacterSpineController.State.Run, AnimationUtils.GetDirection(groundPosition.x, treePosition.x)));
		sequence.Append(characterContainer.transform.DOMove(treePosition, AnimationUtils.GetDuration(characterContainer.transform.position.x, treePosition.x, 10f, 0.2f)).SetEase(Ease.Linear));
		sequence.AppendCallback(delegate
		{
			_shouldLure = true;
			StartCoroutine(Lure(catPosition));
		});
		sequence.Play();
	}

	/// <summary>
	/// Route: a 0.2 s hop to the ground, a run to the truck back, a 1 s climb to the corner, then a
	/// 2 s walk to the ladder basket. It takes the lure-level pose and calls onDestinationReached
	/// after one more second.
	/// </summary>
	public void RunUpLadderAndLure(System.Action onDestinationReached)
	{
		characterContainer.SetActive(true);
		Vector3 startPosition = truckStartPosition.transform.position;
		Vector3 groundPosition = truckGroundPosition.transform.position;
		Vector3 backPosition = truckBackPosition.transform.position;
		Vector3 cornerPosition = truckCornerPosition.transform.position;
		Vector3 ladderBasketPosition = truckLadderBasketPosition.transform.position;
		characterContainer.transform.position = startPosition;
		spineCharacterController.SetState(CharacterSpineController.State.StandMask, CharacterSpineController.Direction.Left);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(characterContainer.transform.DOMove(groundPosition, 0.2f).SetEase(Ease.InOutCirc));
		sequence.AppendCallback(GetSetSpineStateCallback(CharacterSpineController.State.Run, AnimationUtils.GetDirection(groundPosition.x, backPosition.x)));
		sequence.Append(characterContainer.transform.DOMove(backPosition, AnimationUtils.GetDuration(groundPosition.x, backPosition.x, 10f, 0.2f)).SetEase(Ease.Linear));
		sequence.AppendCallback(GetSetSpineStateCallback(CharacterSpineController.State.Climb, CharacterSpineController.Direction.Left));
		sequence.Append(characterContainer.transform.DOMove(cornerPosition, 1f).SetEase(Ease.Linear));
		sequence.AppendCallback(GetSetSpineStateCallback(CharacterSpineController.State.Walk, CharacterSpineController.Direction.Left));
		sequence.Append(characterContainer.transform.DOMove(ladderBasketPosition, 2f).SetEase(Ease.Linear));
		sequence.AppendCallback(GetSetSpineStateCallback(CharacterSpineController.State.LureLevel, CharacterSpineController.Direction.Left));
		sequence.AppendInterval(1f);
		sequence.AppendCallback(delegate
		{
			onDestinationReached();
		});
		sequence.Play();
	}

	/// <summary>
	/// Each pass has a 1 in 3 chance each of special idle, idle, or a lure-up pose facing the cat,
	/// then waits 2–4 s. Clearing _shouldLure stops the loop only at its next check.
	/// </summary>
	private IEnumerator Lure(Vector3 catPosition)
	{
		while (_shouldLure)
		{
			int rand = UnityEngine.Random.Range(0, 3);
			switch (rand)
			{
			case 0:
				spineCharacterController.SetState(CharacterSpineController.State.IdleSpecial, CharacterSpineController.Direction.Left);
				break;
			case 1:
				spineCharacterController.SetState(CharacterSpineController.State.Idle, CharacterSpineController.Direction.Left);
				break;
			default:
				spineCharacterController.SetState(CharacterSpineController.State.LureUp, AnimationUtils.GetDirection(characterContainer.transform.position.x, catPosition.x));
				break;
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 4f));
		}
	}

	public void StartCelebrating()
	{
		_shouldLure = false;
		_shouldCelebrate = true;
		StartCoroutine(Celebrate());
	}

	/// <summary>
	/// Waits 0.5–1 s, cheers for 2–5 s, then idles, and repeats while the flag stays set. Idle
	/// clears the flag, which ends the loop at the top of its next pass.
	/// </summary>
	private IEnumerator Celebrate()
	{
		while (_shouldCelebrate)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));
			spineCharacterController.SetState(CharacterSpineController.State.Cheer, CharacterSpineController.Direction.Left);
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 5f));
			spineCharacterController.SetState(CharacterSpineController.State.Idle, CharacterSpineController.Direction.Left);
		}
	}

	/// <summary>
	/// Both loops end at their next flag check; the pose is set right away.
	/// </summary>
	public void Idle()
	{
		_shouldLure = false;
		_shouldCelebrate = false;
		spineCharacterController.SetState(CharacterSpineController.State.Idle, CharacterSpineController.Direction.Left);
	}

	private TweenCallback GetSetSpineStateCallback(CharacterSpineController.State state, CharacterSpineController.Direction direction)
	{
		return delegate
		{
			spineCharacterController.SetState(state, direction);
		};
	}
}
