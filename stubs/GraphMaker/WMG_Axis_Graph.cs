// Stand-in for Graph Maker's axis graph, written from what src/ calls: not the library's code.
// It keeps the values set on it and builds its series; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
    public enum labelTypes { groups }

    public float yAxisMaxValue;
    public float yAxisMinValue;
    public bool useGroups;
    public bool groupsCentered;
    public labelTypes xLabelType;
    public List<string> groups = new List<string>();

    // Set once the graph has built its parts; callers wait for it before adding series.
    public GameObject legend;

    private List<WMG_Series> series = new List<WMG_Series>();

    private void Awake()
    {
        AddChild("Background");
        legend = AddChild("Legend");
    }

    public WMG_Series addSeries()
    {
        WMG_Series s = AddChild("Series" + series.Count).AddComponent<WMG_Series>();
        s.dataLabelsParent = new GameObject("DataLabels");
        s.dataLabelsParent.transform.parent = s.transform;
        series.Add(s);
        return s;
    }

    private GameObject AddChild(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = transform;
        return go;
    }
}
