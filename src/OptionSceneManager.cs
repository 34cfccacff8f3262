using System;
using UnityEngine;


public class OptionSceneManager : TSceneManager<OptionSubScene.Type>
{
    public OptionScene scene { get; set; }
    public OptionSceneUI sceneUI { get { return scene.sceneUI; } }


    public OptionSceneManager()
    {
    }


    /// <summary>
    /// Returns false if obj is null. The common and environment sub-scenes are registered here;
    /// other types need their own Add before a Change to them.
    /// </summary>
    public bool Initialize(OptionScene obj)
    {
        scene = obj;
        if (null == scene)
        {
            return false;
        }
        Initialize();

        Add(OptionSubScene.Type.common, new OptionCommon(scene, false, true));
        Add(OptionSubScene.Type.environment, new OptionEnvironment(scene, false, true));

        return true;
    }

    /// <summary>
    /// Base teardown runs only once; scene is cleared afterwards so a repeat call does nothing.
    /// </summary>
    public void Destroy()
    {
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }


    public bool OnBack()
    {
        return Return();
    }
}
