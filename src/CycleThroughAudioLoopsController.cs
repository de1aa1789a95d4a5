/*
 * Plays one audio loop from a list through the shared audio service, and swaps to the next loop on
 * each NextState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CycleThroughAudioLoopsController: MonoBehaviour
{
	public AudioId[] audioLoops;

	int _currentIndex;

	bool _musicStarted;

	void Start()
	{
		StartCoroutine(StartMusic());
	}

	IEnumerator StartMusic()
	{
		// Waits one frame before fetching the service.
		yield return null;
		AudioService audio = Singleton.Get<AudioService>();
		audio.PlayLoop(audioLoops[_currentIndex]);
	}

	public void NextState()
	{
		AudioService audio = Singleton.Get<AudioService>();
		audio.StopLoop(audioLoops[_currentIndex]);
		// Example: with three loops, index 2 wraps to 0.
		_currentIndex = (_currentIndex + 1) % audioLoops.Length;
		audio.PlayLoop(audioLoops[_currentIndex]);
	}
}
