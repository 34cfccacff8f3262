/*
 * Static front for one shared UIRefresh instance: Initialize creates it, Destroy clears and drops
 * it, and every other call does nothing while it is missing. Actions are stored under the string
 * key's hash code with the refresh type as an int, and Action(type) passes that int on to run
 * them.
 */
using System;
using System.Collections.Generic;


public static class RefreshUI
{
	static RefreshUI()
	{
	}

	private static UIRefresh main;

	public static void Initialize()
	{
		if (main == null)
		{
			main = new UIRefresh();
		}
	}

	public static void Destroy()
	{
		if (main != null)
		{
			main.Clear();
			main = null;
		}
	}


	public static void Register(string key, RefreshType type, Action action, bool isOnlyOne = false)
	{
        if (null != main)
		{
			// Keys are compared only by hash, so strings with the same hash share one entry.
			main.Register(key.GetHashCode(), new UIRefresh.UIAction((int)type, action, isOnlyOne));
		}
	}

    public static void Register<T>(string key, RefreshType type, Action<T> action, T arg, bool  isOnlyOne = false)
	{
        if (null != main)
		{
            main.Register(key.GetHashCode(), new UIRefresh.UIAction<T>((int)type, action, arg, isOnlyOne));
		}
	}

    public static void Register<T1, T2>(string key, RefreshType type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne = false)
	{
        if (null != main)
        {
            main.Register(key.GetHashCode(), new UIRefresh.UIAction<T1, T2>((int)type, action, arg1, arg2, isOnlyOne));
        }
 	}

	public static void Remove(string key)
	{
		if (main != null)
		{
			main.Remove(key.GetHashCode());
		}
	}

	public static void Remove()
	{
		if (main != null)
		{
			main.Remove();
		}
	}

	public static void Clear()
	{
		if (main != null)
		{
			main.Clear();
		}
	}

	public static void Action(RefreshType type)
	{
		if (main != null)
		{
			main.Action((int)type);
		}
	}

}
