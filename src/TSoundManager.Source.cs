using System;
using UnityEngine;

/// <summary>
/// TSoundManager's engine side: the clip, loop and playing state of each sound's AudioSource.
/// </summary>
public partial class TSoundManager<T>
{
    partial void SetClip(Sound sound)
    {
        sound.source.clip = sound.clip;
        sound.source.loop = sound.loop;
    }

    partial void StartSource(Sound sound, float delayTime)
    {
        sound.source.Stop();
        if (0f < delayTime)
            sound.source.PlayDelayed(delayTime);
        else
            sound.source.Play();
    }

    partial void StopSource(Sound sound)
    {
        sound.source.Stop();
    }

    partial void IsSourcePlaying(Sound sound, ref bool playing)
    {
        playing = sound.source.isPlaying;
    }
}
