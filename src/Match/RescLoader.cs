using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// The match's resource loading: the parts of the match queue their load steps by kind
    /// (cache, stadium, players, match), and Loading runs them in that order. This loader runs
    /// them all at once; RescAsyncLoader runs one a frame.
    /// </summary>
    public class RescLoader
    {
        private static readonly List<dgRescLoad>[] pending = NewQueues();

        private static List<dgRescLoad>[] NewQueues()
        {
            List<dgRescLoad>[] queues = new List<dgRescLoad>[(int)RescType.Max];
            for (int i = 0; i < queues.Length; ++i)
                queues[i] = new List<dgRescLoad>();
            return queues;
        }

        // Queues a load step of the given kind for the next Loading.
        public static void ADD(RescType type, dgRescLoad load)
        {
            if (load != null && 0 <= type && type < RescType.Max)
                pending[(int)type].Add(load);
        }

        public static void LOG(string message)
        {
            Debug.Log("[RESC] " + message);
        }

        protected readonly List<dgRescLoad> steps = new List<dgRescLoad>();
        protected int doneCount = 0;

        public bool isDone { get; protected set; }

        public float loadRatio
        {
            get
            {
                if (isDone) return 1.0f;
                return (0 == steps.Count) ? 0.0f : (float)doneCount / steps.Count;
            }
        }

        // Takes the queued steps, in kind order.
        protected void TakeSteps()
        {
            steps.Clear();
            doneCount = 0;
            isDone = false;
            for (int i = 0; i < pending.Length; ++i)
            {
                steps.AddRange(pending[i]);
                pending[i].Clear();
            }
        }

        // Runs the next step; false when it failed.
        protected bool Step()
        {
            dgRescLoad load = steps[doneCount];
            if (!load())
            {
                LOG(string.Format("load step {0} ({1}) failed", doneCount, load.Method.Name));
                return false;
            }
            ++doneCount;
            isDone = (doneCount == steps.Count);
            return true;
        }

        public virtual bool Loading()
        {
            TakeSteps();
            while (doneCount < steps.Count)
            {
                if (!Step())
                    return false;
            }
            isDone = true;
            return true;
        }

        // Drops the steps not yet run, and those still queued.
        public virtual void Break()
        {
            steps.RemoveRange(doneCount, steps.Count - doneCount);
            for (int i = 0; i < pending.Length; ++i)
                pending[i].Clear();
        }
    }

    /// <summary>
    /// Runs the load steps one a frame on the scene's coroutine, so the loading screen moves.
    /// </summary>
    public class RescAsyncLoader : RescLoader
    {
        private readonly MonoBehaviour runner;
        private bool broken;

        public RescAsyncLoader(MonoBehaviour runner)
        {
            this.runner = runner;
        }

        public override bool Loading()
        {
            TakeSteps();
            broken = false;
            runner.StartCoroutine(Run());
            return true;
        }

        private IEnumerator Run()
        {
            while (!broken && doneCount < steps.Count)
            {
                if (!Step())
                    yield break;
                yield return null;
            }
            if (!broken)
                isDone = true;
        }

        public override void Break()
        {
            broken = true;
            base.Break();
        }
    }
}
