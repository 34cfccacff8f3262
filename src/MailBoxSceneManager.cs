/*
 * Holds the mail box sub-scenes as states keyed by MailBoxSubScene.Type and forwards back presses
 * to the current one.
 */
using Manage;

public class MailBoxSceneManager : TStateManager<MailBoxSubScene.Type>
{

    public MailBoxScene scene { get; set; }
    public MailBoxSceneUI sceneUI { get { return scene.sceneUI; } }

    private MailBoxSubScene currentScene { get { return currentObject as MailBoxSubScene; } }

    public bool Initialize(IScene obj)
    {
        scene = obj as MailBoxScene;
        if (null == scene)
        {
            return false;
        }

        // Base initialization runs before the three states are added.
        Initialize();

        Add(MailBoxSubScene.Type.Mail, new MailGroupScene(scene));
        Add(MailBoxSubScene.Type.Inventory, new InventoryGroupScene(scene));
        Add(MailBoxSubScene.Type.Exchange, new ItemExchangeScene(scene));

        return true;
    }

    public void Destroy()
    {
        // A second Destroy call does nothing, because the first clears scene.
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // With no current state, the manager tears itself down and returns false for the back
        // press.
        if (currentScene == null)
        {
            base.Destroy();
            scene = null;
            return false;
        }
        return currentScene.OnBack();
    }
}
