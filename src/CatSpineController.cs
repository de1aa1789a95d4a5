/*
 * Turns cat state requests into Spine animations on one track and keeps the skin and facing
 * direction. A skin requested while the component is inactive is stored and applied in Start.
 * Direction is applied only for walk, run and jump, and Left mirrors the skeleton horizontally.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class CatSpineController : MonoBehaviour
{
	public enum Direction
	{
		None,
		Left,
		Right
	}

	public enum State
	{
		None,
		Stand,
		StandIdle,
		StandBlink,
		Walk,
		Run,
		Jump,
		Scared,
		ScaredSpecial
	}

		private const int SPINE_DEFAULT_TRACK = 0;

		public SkeletonAnimation skeletonAnimation;

		public Direction direction;

		public State state;

		private string _startupSkin;


		private void Start()
		{
			if (_startupSkin != null)
			{
				SetSkin(_startupSkin);
			}
		}

		/// <summary>
		/// Applied at once if active; otherwise kept in _startupSkin for Start.
		/// </summary>
		public void SetSkin(string skinId)
		{
			if (isActiveAndEnabled)
			{
				ActivateSkin(skinId);
			}
			else
			{
				_startupSkin = skinId;
			}
		}

		private void ActivateSkin(string skinId)
		{
			Debug.LogFormat("[CatSpineController::ActivateSkin] Activating skinId={0}", skinId);
		   Skin skin = skeletonAnimation.skeleton.data.FindSkin(skinId);
			skeletonAnimation.skeleton.SetSkin(skin);
		}

	/// <summary>
	/// All animations loop except jump and scared-special. Scared-special queues the looping scared
	/// animation after itself and plays the mewing sound. None shares the stand animation with
	/// Stand.
	/// </summary>
	public void SetState(State newState, Direction newDirection = Direction.None)
	{
		switch (newState)
		{
		case State.None:
		case State.Stand:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand", true);
			break;
		case State.StandIdle:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand-idle", true);
			break;
		case State.StandBlink:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "stand-blink", true);
			break;
		case State.Walk:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "walk", true);
			SetDirection(newDirection);
			break;
		case State.Run:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "run", true);
			SetDirection(newDirection);
			break;
		case State.Jump:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "jump", false);
			SetDirection(newDirection);
			break;
		case State.Scared:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "scared", true);
			break;
		case State.ScaredSpecial:
			skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, "scared-special", false);
			skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "scared", true, 0f);
			Singleton.Get<AudioService>().PlayEffect(AudioId.CatMewing);
			break;
		}
		state = newState;
	}

	/// <summary>
	/// None leaves the current flip and stored direction unchanged.
	/// </summary>
	private void SetDirection(Direction newDirection)
	{
		if (newDirection != Direction.None)
		{
            skeletonAnimation.skeleton.FlipX = newDirection == Direction.Left;
			direction = newDirection;
		}
	}
}
