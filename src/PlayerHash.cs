/*
 * Pairs an integer player ID with a Unity GameObject, both publicly assigned by the constructor.
 */
using UnityEngine;

public class PlayerHash
{
    public int nPlayerID;
    public GameObject go;

    public PlayerHash(int _id, GameObject _go)
    {
        nPlayerID = _id;
        go = _go;
    }
}
