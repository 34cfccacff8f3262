/*
 * Registers the seven club sub-scenes with the generic scene manager, keyed by ClubSubScene.Type,
 * and adds club-specific back handling and stack popping. Initialize must succeed with a non-null
 * scene before any Change is made.
 */
using UnityEngine;

public class ClubSceneManager : TSceneManager<ClubSubScene.Type>
{
    public ClubScene scene
    {
        get;
        private set;
    }

    public ClubSceneUI sceneUI
    {
        get { return scene.sceneUI; }
    }

    public bool Initialize(ClubScene obj)
    {
        // Stored before base Initialize and the Adds, because every sub-scene is built with this
        // scene; a null scene is logged and returns false with nothing registered.
        scene = obj;
        if (null == scene)
        {
            Debug.LogError("[CLUB] scene object is not!");
            return false;
        }
        Initialize();

        Add(ClubSubScene.Type.Main, new ClubMainScene(scene));
        Add(ClubSubScene.Type.Search, new ClubSearchScene(scene));
        Add(ClubSubScene.Type.OccupyMain, new ClubOccupyMainScene(scene));
        Add(ClubSubScene.Type.OccupyField, new ClubOccupyFieldScene(scene));
        Add(ClubSubScene.Type.OccupyMatchStart, new ClubOccupyMatchStartScene(scene));
        Add(ClubSubScene.Type.OccupyMatchSimul, new ClubOccupySimulScene(scene));
        Add(ClubSubScene.Type.OccupyMatchResult, new ClubOccupyMatchResultScene(scene));
        
        return true;
    }

    public void Destroy()
    {
        // Base teardown runs only while a scene is held, so a second call does nothing.
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }
    
    public bool OnBack()
    {
        ClubSubScene subScene = currentObject as ClubSubScene;
        if (subScene != null)
        {
            if (subScene.OnBack())
            {
                return true;
            }
        }
        // Falls back to the base Return result when the current sub-scene does not handle the back
        // press.
        return Return();
    }
    
    public void Pop()
    {
        // An empty stack is ignored; otherwise only the top entry is removed, and no sub-scene
        // Exit or Enter is called here.
        if (sceneStack.Count <= 0)
        {
            return;
        }
        sceneStack.RemoveAt(sceneStack.Count - 1);
    }
}
