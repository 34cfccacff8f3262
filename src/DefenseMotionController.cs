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
        // The coroutine name given to StopCoroutine here differs from the MotionTriggerFunc
        // started below, so reserved triggers are not stopped by this call.
        StopCoroutine("MotionTriggerFuncs");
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
