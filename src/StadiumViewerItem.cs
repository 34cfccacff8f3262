/*
 * Stadium list button: Initialize keeps the viewer and stadium row and shows its ID and a
 * "[region] name" label, and a click loads that stadium by its uID.
 */
using UnityEngine;

public class StadiumViewerItem : MonoBehaviour
{
    private StadiumViewer viewer;
    private StadiumData stadium;

    public UILabel label_name;
    public UILabel label_ID;

    public void Initialize(StadiumViewer sv, StadiumData data)
    {
        viewer = sv;
        stadium = data;

        label_ID.text = data.uID.ToString();
        label_name.text = string.Format("[{0}] {1}", data.regionName, data.name);
    }

    public void OnClick()
    {
        viewer.Load(stadium.uID);
    }
}
