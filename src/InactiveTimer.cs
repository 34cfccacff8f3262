/*
 * InactiveTimer deactivates its GameObject after a delay and then runs a one-shot callback. The
 * static Active and SetTime add the component when it is missing and set the delay; Active also
 * schedules the Invoke at once instead of waiting for OnEnable, while Break deactivates
 * immediately. Disabling the object, including by Inactive itself, cancels any pending Invoke.
 */
using UnityEngine;

public class InactiveTimer : MonoBehaviour
{
    public System.Action onEvent;
    public float seconds;

    //--------------------------------------
    /// OnEnable
    public void OnEnable()
    {
        if( 0.0f < seconds )
            Invoke( "Inactive", seconds );
    }

    /// OnDisable
    public void OnDisable()
    {
        InvokingCancel();
    }

    //--------------------------------------
    /// Inactive
    public void Inactive()
    {
        gameObject.SetActive( false );

        if( null != onEvent )
        {
            // The callback is cleared before it runs, so it fires at most once per Active call,
            // and a callback that calls Active again keeps the new callback it sets.
            var tmp = onEvent;
            onEvent = null;
            tmp();
            tmp = null;
        }
    }

    //--------------------------------------
    /// InvokingCancel
    public void InvokingCancel()
    {
        CancelInvoke( "Inactive" );
    }

    //--------------------------------------
    /// 활성화
    public static bool Active( GameObject go, float fTime, System.Action onEvent = null, bool cancelforce = true )
    {
        var objt = go.GetComponent<InactiveTimer>();
        if( null == objt )
        {
            objt = go.AddComponent<InactiveTimer>();
        }
        if( objt == null )
        {
            Debug.LogError( "[InactiveTimer] component add failed!!" );
            return false;
        }

        if( cancelforce )
        {
            objt.InvokingCancel();
        }

        // The delay is clamped to at least 0.001 seconds, so a zero or negative fTime still passes
        // the positive check in OnEnable.
        objt.seconds    = Mathf.Max( 0.001f, fTime );
        // With cancelforce false, an earlier pending Inactive stays scheduled alongside this one.
        objt.OnEnable();
        objt.onEvent    = onEvent;

        return true;
    }

    //--------------------------------------
    /// 비활성화
    public static bool Break( GameObject go )
    {
        InactiveTimer objt = go.GetComponent<InactiveTimer>();
        if( null == objt )
        {
            return false;
        }

        objt.Inactive();
        return true;
    }

    //--------------------------------------
    /// 시간을 지정한다
    public static void SetTime( GameObject go, float fTime )
    {
        InactiveTimer objt = go.GetComponent<InactiveTimer>();
        if( null == objt )
        {
            objt = go.AddComponent<InactiveTimer>();
        }
        if( objt == null )
        {
            Debug.LogError( "[InactiveTimer] component add failed!!" );
            return;
        }

        objt.seconds = Mathf.Max( 0.001f, fTime );
    }

}
