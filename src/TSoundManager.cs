using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sounds by kind (an enum): each added clip gets an AudioSource of its own under the manager's
/// root object, with its own volume (scaled by the manager's) and loop setting. The engine side
/// of a source (clip, loop, play, stop) is in TSoundManager.Source.cs.
/// </summary>
public partial class TSoundManager<T> where T : struct, IComparable, IConvertible, IFormattable
{
    protected class Sound
    {
        public AudioSource source;
        public AudioClip clip;
        public float volume;
        public bool loop;
    }

    GameObject goRoot;
    float masterVolume = 1f;
    protected Dictionary<T, Sound> sounds = new Dictionary<T, Sound>();

    partial void SetClip(Sound sound);
    partial void StartSource(Sound sound, float delayTime);
    partial void StopSource(Sound sound);
    partial void IsSourcePlaying(Sound sound, ref bool playing);

    public bool Initialize(GameObject root)
    {
        goRoot = root;
        return null != goRoot;
    }

    public void Destroy()
    {
        foreach (Sound sound in sounds.Values)
        {
            StopSource(sound);
            if (null != sound.source)
                UnityEngine.Object.Destroy(sound.source.gameObject);
        }
        sounds.Clear();
        goRoot = null;
    }

    /// <summary>
    /// Registers the clip for the kind; volume is the clip's own, 0 to 1.
    /// </summary>
    public void Add(T type, AudioClip clip, float volume, bool loop)
    {
        if (null == goRoot || null == clip)
            return;

        Sound sound;
        if (!sounds.TryGetValue(type, out sound))
        {
            GameObject go = new GameObject(type.ToString());
            GameObjectUtil.AttachObject(goRoot, go);
            sound = new Sound();
            sound.source = go.AddComponent<AudioSource>();
            sounds[type] = sound;
        }
        sound.clip = clip;
        sound.volume = volume;
        sound.loop = loop;
        sound.source.volume = volume * masterVolume;
        SetClip(sound);
    }

    public bool IsPlaying(T type)
    {
        Sound sound;
        bool playing = false;
        if (sounds.TryGetValue(type, out sound))
            IsSourcePlaying(sound, ref playing);
        return playing;
    }

    public void Play(T type, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
    {
        Play(type, 1f, forcePlay, fadeTime, delayTime);
    }

    /// <summary>
    /// Plays the kind at volume (times its own and the manager's); a sound still playing is only
    /// restarted when forcePlay. The sound starts at its volume at once (fadeTime is not eased).
    /// </summary>
    public void Play(T type, float volume, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
    {
        Sound sound;
        if (!sounds.TryGetValue(type, out sound))
            return;
        if (!forcePlay && IsPlaying(type))
            return;

        sound.source.volume = sound.volume * volume * masterVolume;
        StartSource(sound, delayTime);
    }

    public void Stop(T type, float fadeTime = 0)
    {
        Sound sound;
        if (sounds.TryGetValue(type, out sound))
            StopSource(sound);
    }

    /// <summary>
    /// The manager's volume, 0 to 1, over every sound's own.
    /// </summary>
    public void SetVolume(float value)
    {
        masterVolume = value;
        foreach (Sound sound in sounds.Values)
            sound.source.volume = sound.volume * masterVolume;
    }
}
