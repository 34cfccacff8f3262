// Stand-in for Graph Maker's node graph types, written from what src/ calls (only the type names:
// WMG_Node_Indexer and WMG_Path_Finding require a WMG_Space_Graph; IWMG_Path_Finding takes
// nodes and returns links): not the library's code.
using UnityEngine;

public class WMG_Space_Graph : MonoBehaviour
{
}

public class WMG_Node : MonoBehaviour
{
}

public class WMG_Link : MonoBehaviour
{
}
