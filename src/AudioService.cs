/*
 * Loads one clip per AudioId from Resources/Audio into a dictionary and plays them through sources
 * it owns. Setup adds two sources to this object, one for one-shots and one for music. Each
 * running loop gets a child GameObject with a looping source, kept by id so it can be stopped.
 * effectsActive blocks new one-shots and mutes or unmutes running loops, and setting musicActive
 * false stops the music source. Setup creates the source that PlayEffect uses, so it runs first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips of Resources/Audio: one-shot effects on one source, each loop on a source of
/// its own (a child object), music on another. Loops count as effects: they are muted while
/// effects are off.
/// </summary>
public class AudioService : MonoBehaviour
{
    /// <summary>
    /// Setup gives every AudioId an entry here, and the entry is null when that clip is missing.
    /// </summary>
    private Dictionary<AudioId, AudioClip> _clips = new Dictionary<AudioId, AudioClip>();
    private Dictionary<AudioId, AudioSource> _loops = new Dictionary<AudioId, AudioSource>();
    private AudioSource _effectSource;
    private AudioSource _musicSource;
    private bool _musicActive = true;
    private bool _effectsActive = true;

    public bool musicActive
    {
        get { return _musicActive; }
        set
        {
            Debug.LogFormat("[AudioService::musicActive] active={0}", value);
            _musicActive = value;
            // Turning music back on restarts nothing; it only sets the flag.
            if (!value)
            {
                StopMusic();
            }
        }
    }

    public bool effectsActive
    {
        get { return _effectsActive; }
        set
        {
            Debug.LogFormat("[AudioService::effectsActive] active={0}", value);
            _effectsActive = value;
            // Loops are muted, not stopped, so they keep running silently and are heard again when
            // effects return. One-shots already playing are left alone.
            foreach (var source in _loops.Values)
            {
                source.mute = !value;
            }
        }
    }

    public void Setup()
    {
        Debug.Log("[AudioService::Setup] Loading clips");
        _effectSource = gameObject.AddComponent<AudioSource>();
        _musicSource = gameObject.AddComponent<AudioSource>();
        foreach (AudioId id in Enum.GetValues(typeof(AudioId)))
        {
            var clip = Resources.Load<AudioClip>("Audio/" + id);
            if (clip == null)
            {
                Debug.LogWarningFormat("[AudioService::Setup] Missing clip id={0}", id);
            }
            _clips[id] = clip;
        }
    }

    public void PlayEffect(AudioId id)
    {
        if (!_effectsActive)
        {
            return;
        }
        Debug.LogFormat("[AudioService::PlayEffect] id={0}", id);
        _effectSource.PlayOneShot(GetClip(id));
    }

    public void PlayLoop(AudioId id)
    {
        // There is one source per id, so a second PlayLoop for a running loop does nothing.
        if (_loops.ContainsKey(id))
        {
            return;
        }
        Debug.LogFormat("[AudioService::PlayLoop] id={0}", id);
        var loopObject = new GameObject("Loop_" + id);
        loopObject.transform.SetParent(transform);
        var source = loopObject.AddComponent<AudioSource>();
        source.clip = GetClip(id);
        source.loop = true;
        // A loop started while effects are off begins muted, like the other loops.
        source.mute = !_effectsActive;
        source.Play();
        _loops[id] = source;
    }

    public void StopLoop(AudioId id)
    {
        AudioSource source;
        if (_loops.TryGetValue(id, out source))
        {
            Debug.LogFormat("[AudioService::StopLoop] id={0}", id);
            source.Stop();
            Destroy(source.gameObject);
            _loops.Remove(id);
        }
    }

    public void StopAllLoops()
    {
        Debug.Log("[AudioService::StopAllLoops] Stopping all loops");
        // The keys are copied first because StopLoop removes entries, and changing a dictionary
        // while enumerating it throws.
        foreach (var id in new List<AudioId>(_loops.Keys))
        {
            StopLoop(id);
        }
    }

    public void StopMusic()
    {
        Debug.Log("[AudioService::StopMusic] Stopping music");
        // The music source is null before Setup, so this check lets musicActive be set false
        // early.
        if (_musicSource != null)
        {
            _musicSource.Stop();
        }
    }

    private AudioClip GetClip(AudioId id)
    {
        AudioClip clip;
        _clips.TryGetValue(id, out clip);
        return clip;
    }
}
