/*
 * Steps a Spine skeleton through a list of animations, looping each one on track 0.
 */
using UnityEngine;
using Spine.Unity;

public class CycleThroughSpineAnimationsController: MonoBehaviour
{
	const int SPINE_DEFAULT_TRACK = 0;
	public string[] animationIds;
	public SkeletonAnimation skeletonAnimation;

	int _currentIndex;

	public void NextState()
	{
		// The index moves before playing, so the first call plays the second id and the last wraps
		// to the first.
		_currentIndex = (_currentIndex + 1) % animationIds.Length;
		Debug.LogFormat("[CycleThroughSpineAnimationsController::NextState] Setting state {0}", animationIds[_currentIndex]);
		skeletonAnimation.state.SetAnimation(SPINE_DEFAULT_TRACK, animationIds[_currentIndex], true);
	}
}
