using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefenseMotionController : MonoBehaviour
{
    public MotionTriggerDelegate TriggerMotion;

    private void Init()
    {
    }

    public void Reset()
    {
        // Every coroutine on this component is a MotionTriggerFunc started below,
        // so this call stops all reserved triggers.
        StopAllCoroutines();
    }

    /// <summary>
    /// parameterSet is not passed on. Only the delay and trigger name are used.
    /// </summary>
    public void ReserveMotionTrigger(float delayTime, string TriggerName, Dictionary<string, int> parameterSet = null)
    {
        StartCoroutine(MotionTriggerFunc(delayTime, TriggerName));
    }

    private IEnumerator MotionTriggerFunc(float delayTime, string TriggerName)
    {
        if (delayTime > 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // TriggerMotion must be assigned before the delay ends, or this call throws.
        TriggerMotion(TriggerName);
    }

    private void Update()
    {
    }
}
