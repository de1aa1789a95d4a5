/*
 * Plays or stops the attached particle system by the active flag, then flips the flag.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ToggleParticleSystem: MonoBehaviour
{
	public bool active;

	void Start()
	{
		Toggle();
	}

	public void Toggle()
	{
		if (active)
		{
			GetComponent<ParticleSystem>().Play();
		}
		else
		{
			GetComponent<ParticleSystem>().Stop();
		}
		// Start applies the inspector value, and each later Toggle call reverses it.
		active = !active;
	}
}
