/*
 * Registers the three turn-versus sub-scenes with the generic scene manager and routes back
 * presses to them.
 */
using System;
using UnityEngine;

public class TurnVersusSceneManager : TSceneManager<TurnVersusSubScene.Type>
{
    public TurnVersusScene scene { get; set; }
    public TurnVersusSceneUI sceneUI { get { return scene.sceneUI; } }

    //-------------------------------------------------------------------
    public bool Initialize(TurnVersusScene obj)
    {
        scene = obj;
        if (null == scene)
        {
            return false;
        }

        Initialize();

        //open subscene
        Add(TurnVersusSubScene.Type.Main, new TurnVersusMain(scene, false, true));
        Add(TurnVersusSubScene.Type.MatchStart, new TurnVersusStart(scene, false, true));
        Add(TurnVersusSubScene.Type.MatchResult, new TurnVersusResult(scene, false, true));
        return true;
    }

    public void Destroy()
    {
        // Cleanup runs only once, because scene is cleared here and a second Destroy call does
        // nothing.
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // MatchStart handles back itself through TurnVersusStart, while every other sub-scene uses
        // the manager's Return.
        if (currentScene == TurnVersusSubScene.Type.MatchStart)
            return (currentObject as TurnVersusStart).OnBack();

        return this.Return();
    }
}
