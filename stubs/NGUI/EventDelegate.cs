// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A call to run later: a callback, or a method named on a target behaviour.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target { get { return mTarget; } }
    public string methodName { get { return mMethodName; } }

    /// <summary>Runs the callback, or the target's parameterless method of that name.</summary>
    public bool Execute()
    {
        // A target that has been destroyed is not called any more.
        if ((object)mTarget != null && mTarget == null) return false;
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;

        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo mi = t.GetMethod(mMethodName, flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (mi == null) continue;
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
            mCallback();
            return true;
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
        return false;
    }

    /// <summary>Runs every delegate of the list; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; ++i)
        {
            if (copy[i] != null) copy[i].Execute();
        }
    }

    /// <summary>Adds the callback unless the list holds it already; returns its entry.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        EventDelegate ed = new EventDelegate(callback);
        int i = list.IndexOf(ed);
        if (i >= 0) return list[i];
        list.Add(ed);
        return ed;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null) return false;
        if (mCallback != null && other.mCallback != null) return mCallback.Equals(other.mCallback);
        return (object)mTarget != null && ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    public override int GetHashCode()
    {
        return mMethodName == null ? 0 : mMethodName.GetHashCode();
    }
}
