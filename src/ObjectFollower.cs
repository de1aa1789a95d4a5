using UnityEngine;

/// Keeps this object (e.g. the camera) at the target's position plus offset.
public class ObjectFollower : MonoBehaviour
{
	public Transform target;

	public Vector3 offset;

	private void Update()
	{
		if (target != null)
		{
			transform.position = target.position + offset;
		}
	}
}
