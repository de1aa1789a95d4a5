/*
 * Drives one character's Spine skeleton. SetSkin applies a skin through SpineSkineUtils right
 * away, or keeps it until Start while the object is inactive. SetState turns a State into an
 * animation name on track 0, flips the skeleton for Left and records state and direction.
 */
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;

/// Skin and animation of a human character (crew, boss).
public class CharacterSpineController : MonoBehaviour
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
		Idle,
		IdleSpecial,
		StandMask,
		Walk,
		Run,
		Climb,
		LureUp,
		LureLevel,
		Cheer
	}

	private const int SPINE_DEFAULT_TRACK = 0;

	public SkeletonAnimation skeletonAnimation;

	public string baseSkinId;

	public Direction direction;

	public State state;

	private CharacterSkinData _startupSkin;

	private void Start()
	{
		// Applies a skin that SetSkin stored while the object was inactive.
		if (_startupSkin != null)
		{
			SetSkin(_startupSkin);
		}
	}

	public void SetSkin(CharacterSkinData skinData)
	{
		if (isActiveAndEnabled)
		{
			SpineSkineUtils.SetDriverSkin(skeletonAnimation, skinData, baseSkinId);
		}
		else
		{
			_startupSkin = skinData;
		}
	}

	public void SetState(State newState, Direction newDirection = Direction.None)
	{
		// animation ids are the state names dashed in lower case: IdleSpecial -> "idle-special"
		State animationState = (newState == State.None) ? State.Idle : newState;
		string animation = Regex.Replace(animationState.ToString(), "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
		// IdleSpecial plays once, and "idle" is then queued to loop on the same track with no
		// delay. Every other state loops, and None plays "idle" but is stored as None.
		bool loop = newState != State.IdleSpecial;
		skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, animation, loop);
		if (!loop)
		{
			skeletonAnimation.state.AddAnimation(SPINE_DEFAULT_TRACK, "idle", true, 0f);
		}
		// Direction.None keeps both the current flip and the direction field.
		if (newDirection != Direction.None)
		{
			skeletonAnimation.skeleton.FlipX = newDirection == Direction.Left;
			direction = newDirection;
		}
		state = newState;
	}
}
