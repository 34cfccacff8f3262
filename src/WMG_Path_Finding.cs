using UnityEngine;

/// <summary>
/// Class for wrapping path finding methods.
/// </summary>
[RequireComponent(typeof(WMG_Space_Graph))]
[RequireComponent(typeof(WMG_Node_Indexer))]
public class WMG_Path_Finding : MonoBehaviour {

}
