using UnityEngine;

/// <summary>
/// Class for wrapping programmatic creation of spline graph.
/// </summary>
[RequireComponent(typeof(WMG_Space_Graph))]
public class WMG_Node_Indexer : MonoBehaviour {
}
