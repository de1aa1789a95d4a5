using UnityEngine;

public static class AnimationUtils
{
	/// Time to cover the distance from -> to at the given speed, never shorter than minimum.
	public static float GetDuration(float from, float to, float speed, float minimum)
	{
		return Mathf.Max(Mathf.Abs(to - from) / speed, minimum);
	}

	public static CharacterSpineController.Direction GetDirection(float startPosition, float endPosition)
	{
		return (startPosition <= endPosition) ? CharacterSpineController.Direction.Right : CharacterSpineController.Direction.Left;
	}
}
