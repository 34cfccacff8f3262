// Stand-in for Graph Maker's line series, written from what src/ calls: not the library's code.
// It keeps its point values and look settings, and one object per point and per line between
// points; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
    public List<Vector2> pointValues = new List<Vector2>();
    public float pointWidthHeight;
    public Color pointColor;
    public Color lineColor;
    public float lineScale;
    public bool UseXDistBetweenToSpace;
    public bool AutoUpdateXDistBetween;
    public bool dataLabelsEnabled;
    public float dataLabelsFontSize;
    public Vector2 dataLabelsOffset;
    public GameObject dataLabelsParent;

    private List<GameObject> points = new List<GameObject>();
    private List<GameObject> lines = new List<GameObject>();

    public List<GameObject> getPoints()
    {
        Fit(points, pointValues.Count, "Point");
        return points;
    }

    public List<GameObject> getLines()
    {
        Fit(lines, pointValues.Count > 0 ? pointValues.Count - 1 : 0, "Line");
        return lines;
    }

    private void Fit(List<GameObject> objs, int count, string name)
    {
        while (objs.Count < count)
        {
            GameObject go = new GameObject(name + objs.Count);
            go.transform.parent = transform;
            objs.Add(go);
        }
        while (objs.Count > count)
        {
            Destroy(objs[objs.Count - 1]);
            objs.RemoveAt(objs.Count - 1);
        }
    }
}
