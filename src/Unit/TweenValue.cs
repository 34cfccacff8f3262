using System;
using UnityEngine;

namespace Unit
{
    /// <summary>
    /// A value moved from one number to another over a time, advanced by Update (the engine's, when
    /// it sits on an object, or its owner's): each step reports the current value to onPlaying,
    /// the end reports the last to onFinish.
    /// </summary>
    public class TweenValue : MonoBehaviour
    {
        float from;
        float to;
        float duration;
        float elapsed;

        public Action<float> onPlaying { get; set; }
        public Action<float> onFinish { get; set; }

        public bool isPlaying { get; private set; }

        public float value { get { return duration <= 0f ? to : Mathf.Lerp(from, to, elapsed / duration); } }

        public void Play(float from, float to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            elapsed = 0f;
            isPlaying = true;
        }

        public void Update()
        {
            if (!isPlaying)
                return;

            elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
            if (elapsed < duration)
            {
                if (null != onPlaying)
                    onPlaying(value);
                return;
            }

            isPlaying = false;
            if (null != onPlaying)
                onPlaying(to);
            if (null != onFinish)
                onFinish(to);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Stops, back at zero with nothing to report to.
        /// </summary>
        public void Reset()
        {
            isPlaying = false;
            from = to = duration = elapsed = 0f;
            onPlaying = null;
            onFinish = null;
        }
    }
}
