/*
 * Holds a uID with stringID and commonStrID; no loading or lookup code is attached.
 */
using UnityEngine;

public class PlayerDefinePositionIdData
{
    public int uID;
    public int stringID;
    public int commonStrID;
}
