/*
 * Camera list button: Initialize keeps the owning viewer and camera type and shows the type's
 * name, and a click switches the viewer to that camera.
 */
using UnityEngine;

public class StadiumViewerCamItem : MonoBehaviour
{
    private StadiumViewer viewer;
    public CameraType type;
    public UILabel label_name;

    public void Initialize(StadiumViewer sv, CameraType cam)
    {
        viewer = sv;
        type = cam;

        label_name.text = cam.ToString();
    }

    public void OnClick()
    {
        viewer.SetCamera(type);
    }
}
