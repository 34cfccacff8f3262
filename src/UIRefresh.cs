/*
 * UIRefresh keeps a list of key and action pairs, and Action(type) runs every still-valid action
 * whose type matches, in registration order. Actions are UIAction objects holding zero, one or two
 * stored arguments. One marked isOnlyOne drops its delegate after running and becomes invalid, and
 * Remove() with no key then purges such spent entries, while Remove(key) drops every entry with
 * that key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIRefresh
{
    private List<VAL> list = new List<VAL>(64);


    /// <summary>
    /// Duplicate keys are allowed; each Register adds a new entry, and the key only groups entries
    /// for Remove(key).
    /// </summary>
    public bool Register(int key, ACT act)
    {
        if (null == act)
        {
            return false;
        }
        list.Add(new VAL(key, act));
        return true;
    }


    public void Remove(int key)
    {
        list.RemoveAll(val => val.key == key);
    }


    public void Remove()
    {
        list.RemoveAll(val => val.act.isValid == true ? false : true);
    }


    public void Clear()
    {
        list.Clear();
    }


    public void Action(int type)
    {
        // Spent one-shot actions stay in the list and are skipped by the isValid check until
        // Remove() is called.
        foreach (VAL val in list)
        {
            if (type == val.act.type && val.act.isValid)
            {
                val.act.Action();
            }
        }
    }

    /// <summary>
    /// VAL is a struct, but act is a reference, so a delegate cleared inside a UIAction is seen
    /// through every copy of the VAL held in the list.
    /// </summary>
    struct VAL
    {
        public int key;
        public ACT act;

        public VAL(int key, ACT act)
        {
            this.key = key;
            this.act = act;
        }
    }

    public class UIAction : ACT
    {
        public UIAction(int type, Action action, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action action { get; private set; }
        public bool isValid { get { return null == action ? false : true; } }
        public bool isOnlyOne { get; private set; }

        public void Action()
        {
            if (isValid == false) return;
            action();
            // Example: with isOnlyOne true, the first Action call runs the delegate and nulls it;
            // isValid is then false and later calls return at once.
            if (isOnlyOne) action = null;
        }
    }


    public class UIAction<T> : ACT
    {
        public UIAction(int type, Action<T> action, T arg, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            this.arg = arg;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T> action { get; private set; }
        public T arg { get; private set; }
        public bool isValid { get { return null == action ? false : true; } }
        public bool isOnlyOne { get; private set; }

        public void Action()
        {
            if (isValid == false) return;
            action(arg);
            if (isOnlyOne) action = null;
        }
    }


    public class UIAction<T1, T2> : ACT
    {
        public UIAction(int type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne = false)
        {
            this.type = type;
            this.action = action;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T1, T2> action { get; private set; }
        public T1 arg1 { get; private set; }
        public T2 arg2 { get; private set; }
        public bool isValid { get { return null == action ? false : true; } }
        public bool isOnlyOne { get; private set; }

        public void Action()
        {
            if (isValid == false) return;
            action(arg1, arg2);
            if (isOnlyOne) action = null;
        }
    }


    public interface ACT
    {
        int type { get; }
        bool isValid { get; }
        void Action();
    }
}
