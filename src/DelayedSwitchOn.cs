/*
 * Hides the target on Awake, then shows it again after a random delay between durationMin and
 * durationMax seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedSwitchOn: MonoBehaviour
{
	public float durationMin;
	public float durationMax = 0.5f;
	public GameObject target;

	void Awake()
	{
		target.SetActive(false);
		StartCoroutine(Timer());
	}

	IEnumerator Timer()
	{
		yield return new WaitForSeconds(Random.Range(durationMin, durationMax));
		target.SetActive(true);
	}
}
