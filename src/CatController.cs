/*
 * Drives a cat character's idle animation loops, wandering between set positions and its rescue
 * jump, passing animation requests to a CatSpineController. SetIdleState starts the matching loop
 * right away if the component is active; otherwise it stores the request, and OnEnable starts it
 * later. Each idle loop is a coroutine that runs only while _state still holds its own value.
 * Setting a new state, such as Rescue, ends the old loop after its current wait. Rescue builds a
 * DOTween sequence: turn, pause, particles and sound, jump, stand, then the caller's callback.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CatController : MonoBehaviour
{
	/// <summary>
	/// Idle behaviour requested from outside; None stops any running idle loop.
	/// </summary>
	public enum IdleState
	{
		None,
		Normal,
		Scared,
		Move
	}

	/// <summary>
	/// Internal state that the idle coroutines poll to decide whether to keep looping.
	/// </summary>
	private enum State
	{
		None,
		ScaredIdle,
		Idle,
		Rescue,
		MoveIdle
	}

	private const float WALKING_SPEED = 2f;

	public CatSpineController spineController;

	public GameObject container;

	public ParticleSystem leaf_jump_feedback_particles;

	public CharacterMovementPosition jumpToPosition;

	public CharacterMovementPosition[] idlePositions;

	/// <summary>
	/// Current internal state; each idle coroutine compares against it on every pass.
	/// </summary>
	private State _state;

	/// <summary>
	/// Idle state requested while the component was inactive, applied on the next OnEnable.
	/// </summary>
	private IdleState _targetIdleState;

	private IdleState _idleState;

			
		/// <summary>
		/// Coroutines cannot start on an inactive object, so a request stored by SetIdleState is
		/// started here once the component is enabled.
		/// </summary>
		private void OnEnable()

		{
			if (_idleState != _targetIdleState)
			{
				ActivateIdleState(_targetIdleState);
			}
		}

		public void SetSkin(string skinId)
	{
        spineController.SetSkin(skinId);
	}

	public void SetIdleState(IdleState newState)
	{
		if (isActiveAndEnabled)
		{
			ActivateIdleState(newState);
		}
		else
		{
			_targetIdleState = newState;
		}
	}

	/// <summary>
	/// Writing a new _state makes any running idle coroutine leave its loop after its pending
	/// WaitForSeconds, because each loop checks for its own state.
	/// </summary>
	private void ActivateIdleState(IdleState newState)
	{
		switch (newState)
		{
		case IdleState.None:
			_state = State.None;
			break;
		case IdleState.Normal:
			StartIdle();
			break;
		case IdleState.Scared:
			StartScaredIdle();
			break;
		case IdleState.Move:
			StartMoveIdle();
			break;
		}
		_idleState = _targetIdleState;
	}

	/// <summary>
	/// Ends any idle loop, since no loop matches Rescue. Then it plays, in order: jump animation
	/// facing the target, a 0.5 s pause, leaf particles and the jump sound, a single linear
	/// 3-unit-high jump to jumpToPosition, a stand-blink pose, and finally onFinished.
	/// </summary>
	public void Rescue(System.Action onFinished)
	{
		_state = State.Rescue;
		Sequence sequence = DOTween.Sequence();
		Vector3 position = container.transform.position;
		Vector3 jumpPosition = jumpToPosition.transform.position;
		sequence.AppendCallback(GetSetSpineStateCallback(CatSpineController.State.Jump, GetDirection(position.x, jumpPosition.x)));
		sequence.AppendInterval(0.5f);
		sequence.AppendCallback(CatJumpLeafParticleFeedback());
		sequence.AppendCallback(delegate
		{
			Singleton.Get<AudioService>().PlayEffect(AudioId.CatJumping);
		});
		// The jump duration comes from AnimationUtils.GetDuration using the horizontal distance,
		// with 10 and 0.2 as its other arguments.
		sequence.Append(container.transform.DOJump(jumpPosition, 3f, 1, AnimationUtils.GetDuration(position.x, jumpPosition.x, 10f, 0.2f)).SetEase(Ease.Linear));
		sequence.AppendCallback(delegate
		{
			spineController.SetState(CatSpineController.State.StandBlink);
		});
		sequence.AppendCallback(delegate
		{
			onFinished();
		});
		sequence.Play();
	}

	public void StartScaredIdle()
	{
		_state = State.ScaredIdle;
		StartCoroutine(ScaredIdle());
	}

	/// <summary>
	/// Each pass picks an int from 0 to 4, since Range's upper bound is exclusive. That gives the
	/// plain scared pose a 4 in 5 chance and the special one a 1 in 5 chance, then waits 1.5–3 s.
	/// </summary>
	private IEnumerator ScaredIdle()
	{
		while (_state == State.ScaredIdle)
		{
			int random = UnityEngine.Random.Range(0, 5);
			float delay = UnityEngine.Random.Range(1.5f, 3f);
			switch (random)
			{
			case 0:
			case 1:
			case 2:
			case 3:
				spineController.SetState(CatSpineController.State.Scared);
				break;
			case 4:
				spineController.SetState(CatSpineController.State.ScaredSpecial);
				break;
			}
			yield return new WaitForSeconds(delay);
		}
	}

	private void StartIdle()
	{
		_state = State.Idle;
		StartCoroutine(Idle());
	}

	/// <summary>
	/// Alternates at random, with even odds, between blink and idle poses every 1.5–3 s.
	/// </summary>
	private IEnumerator Idle()
	{
		while (_state == State.Idle)
		{
			int random = UnityEngine.Random.Range(0, 2);
			float delay = UnityEngine.Random.Range(1.5f, 3f);
			switch (random)
			{
			case 0:
				spineController.SetState(CatSpineController.State.StandBlink);
				break;
			case 1:
				spineController.SetState(CatSpineController.State.StandIdle);
				break;
			}
			yield return new WaitForSeconds(delay);
		}
	}

	private void StartMoveIdle()
	{
		_state = State.MoveIdle;
		StartCoroutine(MoveIdle());
	}

	/// <summary>
	/// Each pass has a 1 in 3 chance each of idle, blink or walking to a random idlePositions
	/// entry. When walking, the wait is the walk's duration, so the next pick comes only after
	/// arrival. idlePositions needs at least one entry once case 2 is drawn.
	/// </summary>
	private IEnumerator MoveIdle()
	{
		while (_state == State.MoveIdle)
		{
			int random = UnityEngine.Random.Range(0, 3);
			float delay = UnityEngine.Random.Range(4f, 6f);
			switch (random)
			{
			case 0:
				spineController.SetState(CatSpineController.State.StandIdle);
				break;
			case 1:
				spineController.SetState(CatSpineController.State.StandBlink);
				break;
			case 2:
			{
				int index = UnityEngine.Random.Range(0, idlePositions.Length);
				delay = MoveTo(idlePositions[index]);
				break;
			}
			}
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>
	/// Starts a linear walk at WALKING_SPEED toward the node's position, facing the way of travel,
	/// and stands blinking on arrival. It returns the walk duration so the caller can wait it out.
	/// </summary>
	private float MoveTo(CharacterMovementPosition node)
	{
		Sequence sequence = DOTween.Sequence();
		Vector3 position = container.transform.position;
		Vector3 targetPosition = node.transform.position;
		float duration = AnimationUtils.GetDuration(position.x, targetPosition.x, WALKING_SPEED, 0.2f);
		CatSpineController.Direction direction = GetDirection(position.x, targetPosition.x);
		spineController.SetState(CatSpineController.State.Walk, direction);
		sequence.Append(container.transform.DOMove(targetPosition, duration).SetEase(Ease.Linear));
		sequence.AppendCallback(GetSetSpineStateCallback(CatSpineController.State.StandBlink));
		return duration;
	}

	/// <summary>
	/// Returns a deferred callback so the particles play at their place in the sequence and not
	/// when the sequence is built. A missing particle system is skipped.
	/// </summary>
	private TweenCallback CatJumpLeafParticleFeedback()
	{
		return delegate
		{
			if (leaf_jump_feedback_particles != null)
			{
				leaf_jump_feedback_particles.Play();
			}
		};
	}

	/// <summary>
	/// Captures state and direction in a closure so the spine change happens when the sequence
	/// reaches this step.
	/// </summary>
	private TweenCallback GetSetSpineStateCallback(CatSpineController.State state, CatSpineController.Direction direction = CatSpineController.Direction.None)
	{
		return delegate
		{
			spineController.SetState(state, direction);
		};
	}

	/// <summary>
	/// Equal positions count as Right; for example, 2 to 2 gives Right and 5 to 1 gives Left.
	/// </summary>
	public static CatSpineController.Direction GetDirection(float startPosition, float endPosition)
	{
		return (startPosition <= endPosition) ? CatSpineController.Direction.Right : CatSpineController.Direction.Left;
	}
}
