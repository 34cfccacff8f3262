using System;
using UnityEngine;

/// <summary>
/// The background music: the tunes of the sound table's BGM group, one playing at a time.
/// </summary>
public class UIBGMManager : TSoundManager<BGMSoundType>
{
    GameObject goBGMRoot;
    BGMSoundType current;
    bool hasCurrent;

    public bool Initialize(GameObject goParent = null)
    {
        if (null == goBGMRoot)
        {
            goBGMRoot = new GameObject("BGMSound");
            UnityEngine.Object.DontDestroyOnLoad(goBGMRoot);
            GameObjectUtil.AttachObject(goParent, goBGMRoot);
        }

        if (base.Initialize(goBGMRoot))
        {
            foreach (BGMSoundType type in Enum.GetValues(typeof(BGMSoundType)))
                AddSound(type);
        }
        return true;
    }

    public new void Destroy()
    {
        base.Destroy();
        hasCurrent = false;

        if (null != goBGMRoot)
        {
            goBGMRoot.transform.parent = null;
            UnityEngine.Object.Destroy(goBGMRoot);
            goBGMRoot = null;
        }
    }

    void AddSound(BGMSoundType type)
    {
        SoundData sound = AppSound.GetSound(SoundGroupType.BGM, (int)type);
        if (null == sound)
            return;

        AudioClip clip = Resources.Load<AudioClip>(string.Format("Sound/{0}", sound.filepath));
        if (null != clip)
            Add(type, clip, sound.adjustVolume / 100.0f, sound.loop);
    }

    /// <summary>
    /// Plays the tune, stopping the one playing before.
    /// </summary>
    public new void Play(BGMSoundType type, bool forcePlay = true, float fadeTime = 0, float delayTime = 0)
    {
        if (hasCurrent && current != type)
            Stop(current, fadeTime);

        current = type;
        hasCurrent = true;
        base.Play(type, forcePlay, fadeTime, delayTime);
    }

    /// <summary>
    /// Plays one of the loaded tunes, picked at random.
    /// </summary>
    public void PlayRandom()
    {
        if (0 == sounds.Count)
            return;

        BGMSoundType[] types = new BGMSoundType[sounds.Count];
        sounds.Keys.CopyTo(types, 0);
        Play(types[UnityEngine.Random.Range(0, types.Length)]);
    }

    /// <summary>
    /// Stops the tune playing.
    /// </summary>
    public void StopBGM()
    {
        if (hasCurrent)
            Stop(current);
        hasCurrent = false;
    }
}
