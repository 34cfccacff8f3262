/*
 * Plays a match's sounds from four clip sets that share one root GameObject, and passes background
 * music to whichever sound system has registered itself. Initialize creates the root, loads every
 * effect and cheer type from the sound table and applies the volume. Named cheer songs and
 * commentary lines are loaded on first request through KeyOf, which hands out integer keys.
 * PlayCheer and PlayCommentary record what is playing, Update clears those records once a clip
 * stops, and Destroy releases the sets, the keys and the root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// The match's sounds: the play effects, the crowd's cheers, the commentary, and the BGM
    /// (which the app's sound system plays; it registers itself here).
    /// </summary>
    public class GameSound
    {
        // ---- BGM ----------------------------------------------------------------------------
        private static ISoundBGM soundBGM = null;

        /// <summary>
        /// The BGM hook is static, so one registration serves every GameSound instance; registering
        /// again replaces the previous one.
        /// </summary>
        public static void RegisterBGMSound(ISoundBGM bgm) { soundBGM = bgm; }
        public static void RemoveBGMSound() { soundBGM = null; }

        /// <summary>
        /// With nothing registered, the BGM calls return without doing anything.
        /// </summary>
        public static void PlayBGMSound(BGMSoundType type, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
        {
            if (soundBGM != null)
                soundBGM.PlayBGMSound(type, forcePlay, fadeTime, delayTime);
        }

        public static void StopBGMSound(BGMSoundType type, float fadeTime = 0f)
        {
            if (soundBGM != null)
                soundBGM.StopBGMSound(type, fadeTime);
        }

        // ---- sound sets -----------------------------------------------------------------------
        // A set of clips of one sound group, each loaded once from Resources/Sound.
        private class SoundSet<T> : TSoundManager<T> where T : struct, IComparable, IConvertible, IFormattable
        {
            /// <summary>
            /// The group picks the table rows and the volume factor, and it prefixes the keys of
            /// named clips so a cheer and a line with the same file name stay apart.
            /// </summary>
            public readonly SoundGroupType group;

            public SoundSet(SoundGroupType group) { this.group = group; }

            // A clip from the sound table (group and play type).
            public bool AddFromTable(T type)
            {
                // The enum value's integer is the play type looked up in the table. A missing row
                // returns false and that type simply has no clip.
                SoundData sound = AppSound.GetSound(group, Convert.ToInt32(type));
                if (sound == null)
                    return false;
                // adjustVolume is a percentage, so a table value of 80 plays the clip at 0.8.
                return AddClip(type, sound.filepath, sound.adjustVolume / 100.0f, sound.loop);
            }

            public bool AddClip(T type, string path, float volume, bool loop)
            {
                // Paths are relative to Resources/Sound, so a path of "Hit" loads "Sound/Hit"; a
                // missing file returns false and nothing is added.
                AudioClip clip = Resources.Load<AudioClip>(string.Format("Sound/{0}", path));
                if (clip == null)
                    return false;
                Add(type, clip, volume, loop);
                return true;
            }

            public void ApplyVolume()
            {
                // The group factor is multiplied by the effect volume setting and 0.01; for
                // example a factor of 1.0 with a setting of 50 gives 0.5. All four sets,
                // commentary included, use the effect setting.
                SetVolume(SoundGroupTBL.GetData(group) * GameSetting.fVolume_EFFECT * 0.01f);
            }
        }

        private GameObject root = null;
        private SoundSet<EffectSoundType> effects = new SoundSet<EffectSoundType>(SoundGroupType.Effect);
        private SoundSet<CheerSoundType> cheers = new SoundSet<CheerSoundType>(SoundGroupType.Cheer);
        // Cheer songs and commentary lines are files named by the tables; each name gets a key.
        private SoundSet<int> namedCheers = new SoundSet<int>(SoundGroupType.Cheer);
        private SoundSet<int> commentary = new SoundSet<int>(SoundGroupType.Commentary);
        /// <summary>
        /// Maps "group/name" to the key from KeyOf. Names that failed to load are stored as -1, so
        /// they are not loaded again.
        /// </summary>
        private Dictionary<string, int> namedKeys = new Dictionary<string, int>();

        /// <summary>
        /// Null or -1 means nothing of that kind is recorded as playing.
        /// </summary>
        private CheerSoundType? curCheer = null;
        private int curNamedCheer = -1;
        private int curCommentary = -1;

        public bool isPlayingCheer
        {
            get
            {
                // True while either a table cheer or a named cheer is still playing.
                if (curCheer.HasValue && cheers.IsPlaying(curCheer.Value)) return true;
                return 0 <= curNamedCheer && namedCheers.IsPlaying(curNamedCheer);
            }
        }

        public bool isPlayingCommentary
        {
            get { return 0 <= curCommentary && commentary.IsPlaying(curCommentary); }
        }

        public bool Initialize()
        {
            // A root left from an earlier Initialize is reused rather than created again.
            if (root == null)
                root = new GameObject("GameSound");

            effects.Initialize(root);
            cheers.Initialize(root);
            namedCheers.Initialize(root);
            commentary.Initialize(root);

            // Types with no table row or no clip file are skipped without error.
            foreach (EffectSoundType type in Enum.GetValues(typeof(EffectSoundType)))
                effects.AddFromTable(type);
            foreach (CheerSoundType type in Enum.GetValues(typeof(CheerSoundType)))
                cheers.AddFromTable(type);

            effects.ApplyVolume();
            cheers.ApplyVolume();
            namedCheers.ApplyVolume();
            commentary.ApplyVolume();
            return true;
        }

        public void Destroy()
        {
            effects.Destroy();
            cheers.Destroy();
            namedCheers.Destroy();
            commentary.Destroy();
            namedKeys.Clear();
            curCheer = null;
            curNamedCheer = curCommentary = -1;

            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
                root = null;
            }
        }

        // Forgets a cheer or a line that has finished.
        public void Update()
        {
            if (curCheer.HasValue && !cheers.IsPlaying(curCheer.Value))
                curCheer = null;
            if (0 <= curNamedCheer && !namedCheers.IsPlaying(curNamedCheer))
                curNamedCheer = -1;
            if (0 <= curCommentary && !commentary.IsPlaying(curCommentary))
                curCommentary = -1;
        }

        public void PlaySound(EffectSoundType type) { effects.Play(type); }
        public void StopSound(EffectSoundType type) { effects.Stop(type); }

        public void PlayCheer(CheerSoundType type)
        {
            // Only one cheer plays at a time: starting either kind stops both kinds first.
            StopCheer();
            curCheer = type;
            cheers.Play(type);
        }

        // A cheer song named by the player or team table.
        public void PlayCheer(string name)
        {
            // The current cheer is stopped even when the name has no clip, so an unknown name
            // leaves no cheer playing.
            StopCheer();
            int key = KeyOf(name, namedCheers);
            if (0 <= key)
            {
                curNamedCheer = key;
                namedCheers.Play(key);
            }
        }

        public void StopCheer(float fadeTime = 0f)
        {
            if (curCheer.HasValue)
                cheers.Stop(curCheer.Value, fadeTime);
            if (0 <= curNamedCheer)
                namedCheers.Stop(curNamedCheer, fadeTime);
            curCheer = null;
            curNamedCheer = -1;
        }

        // A commentary line named by the commentator table.
        public void PlayCommentary(string name)
        {
            // Unlike cheers, an earlier line is not stopped; curCommentary only follows the latest
            // line started.
            int key = KeyOf(name, commentary);
            if (0 <= key)
            {
                curCommentary = key;
                commentary.Play(key);
            }
        }

        // The key of a named clip, loading it the first time; -1 when there is no such clip.
        private int KeyOf(string name, SoundSet<int> set)
        {
            if (string.IsNullOrEmpty(name))
                return -1;
            string id = set.group + "/" + name;
            int key;
            if (namedKeys.TryGetValue(id, out key))
                return key;
            // Keys are the dictionary count at insertion, so they are unique across both named
            // sets. For example, after "Cheer/A" gets 0 and "Commentary/B" gets 1, the next new
            // name gets 2; failed names also take a count.
            key = namedKeys.Count;
            // Named clips load at full clip volume without looping; the set's volume from
            // ApplyVolume still applies on top.
            if (!set.AddClip(key, name, 1.0f, false))
                key = -1;
            namedKeys[id] = key;
            return key;
        }
    }
}
