/*
 * Keeps one camera preset on a GameObject and converts it to and from CameraData. Import copies
 * the fields into the serializable Value, makes sure a Camera exists, copies settings from the
 * main camera, then applies the stored position, rotation, field of view and clip planes and loads
 * the named clip from the "Camera" resource folder. Export reads the same fields back. Replay
 * plays that clip on an Animation component when asked. ExecuteInEditMode makes it run in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraSetting : MonoBehaviour
{
    public static string resourceDir = "Camera";

    [System.Serializable]
    public class Value
    {
        public int no;
        public string name;
        public CameraActionType action;
        public CameraType type;
        public CameraLevel level;
        public bool activeName;
        public bool activeCatcherArm;
        public string animationClip;
        public Vector3 offset;
        public float damping;
    }
    public Value cameraValue = new Value();

    public AnimationClip animClipObject { get; set; }

    /// <summary>
    /// A preset counts as valid when its type is not None; Replay does nothing otherwise.
    /// </summary>
    public bool isValid
    {
        get { return cameraValue.type != CameraType.None ? true : false; }
    }

    public void Import(CameraData camData)
    {
        cameraValue.no = camData.no;
        cameraValue.name = camData.name;
        cameraValue.action = camData.action;
        cameraValue.type = camData.type;
        cameraValue.level = camData.level;
        cameraValue.activeName = camData.activeName;
        cameraValue.activeCatcherArm = camData.activeCatcherArm;
        cameraValue.animationClip = camData.animationClip;
        cameraValue.offset = camData.offset;
        cameraValue.damping = camData.damping;

        Camera camComponent = gameObject.GetComponent<Camera>();
        if (camComponent == null)
        {
            camComponent = gameObject.AddComponent<Camera>();
        }

        if (camComponent != null)
        {
            // Settings from the main camera are copied first and the stored values applied after,
            // so the preset's values win.
            if (Camera.main != null)
            {
                camComponent.CopyFrom(Camera.main);
            }

            camComponent.transform.localPosition = camData.position;
            camComponent.transform.localEulerAngles = camData.rotation;
            camComponent.fieldOfView = camData.fov;
            camComponent.nearClipPlane = camData.near;
            camComponent.farClipPlane = camData.far;
        }

        // Cleared first so a clip from an earlier import does not survive when the new name is
        // empty.
        animClipObject = null;
        if (false == string.IsNullOrEmpty(cameraValue.animationClip))
        {
            animClipObject = Resources.Load(string.Format("{0}/{1}", resourceDir, cameraValue.animationClip)) as AnimationClip;
        }
    }

    /// <summary>
    /// Camera fields are filled only when a Camera component exists; otherwise they keep a new
    /// CameraData's defaults.
    /// </summary>
    public void Export(out CameraData camData)
    {
        camData = new CameraData();

        camData.no = cameraValue.no;
        camData.name = cameraValue.name;
        camData.action = cameraValue.action;
        camData.type = cameraValue.type;
        camData.level = cameraValue.level;
        camData.activeName = cameraValue.activeName;
        camData.activeCatcherArm = cameraValue.activeCatcherArm;
        camData.animationClip = cameraValue.animationClip;
        camData.offset = cameraValue.offset;
        camData.damping = cameraValue.damping;

        Camera camComponent = gameObject.GetComponent<Camera>();
        if (camComponent != null)
        {
            camData.position = camComponent.transform.localPosition;
            camData.rotation = camComponent.transform.localEulerAngles;
            camData.fov = camComponent.fieldOfView;
            camData.near = camComponent.nearClipPlane;
            camData.far = camComponent.farClipPlane;
        }
    }

    /// <summary>
    /// Always stops the current animation, loads the clip if Import did not, adds it under its name
    /// the first time, and plays it only when isAnimActive is true.
    /// </summary>
    public void Replay(bool isAnimActive)
    {
        if (!isValid)
            return;

        Camera camComponent = gameObject.GetComponent<Camera>();

        // 애니메이션 
        Animation camAnimation = camComponent.GetComponent<Animation>();
        if (null == camAnimation)
        {
            camAnimation = camComponent.gameObject.AddComponent<Animation>();
        }
        camAnimation.Stop();
        if (null == animClipObject && false == string.IsNullOrEmpty(cameraValue.animationClip))
        {
            animClipObject = Resources.Load(string.Format("{0}/{1}", resourceDir, cameraValue.animationClip)) as AnimationClip;
        }

        if (null != animClipObject)
        {
            if (isAnimActive)
            {
                if (null == camAnimation.GetClip(cameraValue.animationClip))
                {
                    camAnimation.AddClip(animClipObject, cameraValue.animationClip);
                }

                if (null != camAnimation.GetClip(cameraValue.animationClip))
                {
                    camAnimation.Play(cameraValue.animationClip);
                }
            }
        }
    }
}
