/*
 * Stores friend records in one list per friend type and lets callers find, add, remove and sort
 * them. FriendData carries a single friend's fields; its byte setters turn server flags into
 * bools. FriendList wraps a List and finds entries by friendIndex. FriendManager builds one
 * FriendList for each FriendType below Max and sends every call through GetFriends, which checks
 * the type's range.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendData
{
    public int regIndex;
    public int friendTeamNo;           
	public int friendIndex;
    public byte friendDivision;
    public string friendName;
    public int elapsedLoginTime;
    public bool isSendOK;
    public bool isRecvOK;
	public bool isOnline;
	public int nation;
	public int clubKey;

    // byte->bool
    //---------------------
    public byte btSendOK { set { isSendOK = ( value == 0x01 ); } }
    public byte btRecvOK { set { isRecvOK = ( value == 0x01 ); } }
    public byte btOnline { set { isOnline = ( value == 0x01 ); } }

    /// <summary>
    /// Ascending by regIndex, so the earliest-registered friend comes first.
    /// </summary>
    public static int CompareByAdded(FriendData left, FriendData right)
    {
        if (left.regIndex > right.regIndex) return 1;
        if (left.regIndex < right.regIndex) return -1;

        return 0;
    }

    /// <summary>
    /// Online friends sort before offline ones; within each group, a smaller elapsedLoginTime comes
    /// first, e.g. 30 before 120.
    /// </summary>
    public static int CompareByLogin(FriendData left, FriendData right)
    {
        if (!left.isOnline && right.isOnline) return 1;
        if (left.isOnline && !right.isOnline) return -1;

        if (left.elapsedLoginTime > right.elapsedLoginTime) return 1;
        if (left.elapsedLoginTime < right.elapsedLoginTime) return -1;

        return 0;
    }
}

public class FriendList
{
    public List<FriendData> friends { get; private set; }
    public FriendType friendType { get; private set; }
	public int friendCount { get { return friends.Count; } }

    /// <summary>
    /// An index at or past the end yields null instead of throwing.
    /// </summary>
    public FriendData this[int idx] { get { return (idx < friendCount == false) ? null : friends[idx]; } }

    public FriendList(FriendType type)
    {
        friends = new List<FriendData>();
        friendType = type;
    }

    public FriendList(FriendType type, int capacity)
    {
        friends = new List<FriendData>(capacity);
        friendType = type;
    }

    public void Add(FriendData friendData)
    {
        if (friendData == null) return;

        friends.Add(friendData);
    }

	public void Clear()
	{
		friends.Clear();
	}

	public FriendData Find(int friendIndex)
	{
		for (int i = 0; i < friends.Count; ++i)
		{
			if (friends[i].friendIndex == friendIndex) 
				return friends[i];
		}

		return null;
	}

    /// <summary>
    /// Removes only the first entry with this friendIndex and returns it, or null if there is none.
    /// </summary>
    public FriendData Remove(int friendIndex)
    {
	    for (int i = 0; i < friends.Count; ++i)
	    {
		    FriendData friend = friends[i];
		    if ( friend.friendIndex == friendIndex )
		    {
			    friends.RemoveAt(i);
			    return friend;
		    }
	    }

        return null;
    }

    public FriendData Remove(FriendData friendData)
    {
        if (friendData == null) return null;

        return Remove(friendData.friendIndex);
    }


    /// <summary>
    /// Any other sort type leaves the order unchanged; List.Sort is not stable, so friends that
    /// compare equal may swap places.
    /// </summary>
    public void Sort(FriendSortType type)
    {
        switch (type)
        {
            case FriendSortType.Added:      friends.Sort(FriendData.CompareByAdded); break;
            case FriendSortType.Login:      friends.Sort(FriendData.CompareByLogin); break;
        }
    }
}

public class FriendManager : Singleton<FriendManager>
{
	private FriendList[] arrFriends;

	public FriendManager()
	{
		// Each list starts with a capacity of 50; this does not cap how many friends it can hold.
		arrFriends = new FriendList[(int)FriendType.Max];
		for (int i = 0; i < arrFriends.Length; ++i)
			arrFriends[i] = new FriendList((FriendType)i, 50);
	}

	public void Clear()
	{
		foreach ( FriendList list in arrFriends )
			list.Clear();
	}

	public FriendList GetFriends(FriendType type)
	{
		// 배열 계정 정보 올바른지 체크
		if((int)type < 0 || arrFriends.Length <= (int)type )
		{
			Debug.LogErrorFormat("[FRIEND] friend type({0}) error ", type);
			Debug.Break();
			return null;
		}

		return arrFriends[(int)type];
	}

	public void AddFriend(FriendType type, FriendData data, bool isCheckOverlap)
	{
		FriendList list = GetFriends(type);
		if(list == null) return;

	    // With the overlap check, an existing entry with the same friendIndex is removed first, so
	    // the new record replaces it and moves to the end. Without the check, duplicates can build
	    // up.
	    if (isCheckOverlap)
	    {
		    list.Remove(data.friendIndex);
	    }

		list.Add(data);
	}

	public FriendData GetFriend(FriendType type, int friendIndex)
	{
		FriendList list = GetFriends(type);
		if (list == null) return null;

		return list.Find(friendIndex);
	}

	public FriendData RemoveFriend(FriendType type, int friendIndex)
	{
		FriendList list = GetFriends(type);
		if (list == null) return null;

		return list.Remove(friendIndex);
	}
}
