/*
 * Sets up the roulette scene: it registers with the scene stack, builds the background and
 * roulette UI, shows the top and bottom bars, and requests roulette info through the protocol
 * object. AdjustScene opens either the gamble screen or the selection screen from the sub-scene
 * type. OnPlayRoulette turns a play request from the UI into a protocol send.
 */
using System;
using UnityEngine;

public class RouletteScene : MonoBehaviour, IScene
{
    //----------------------------------------------------------------------------------------------------------------//

    public RouletteSceneUI sceneUI
    {
        get;
        private set;
    }

    public RouletteSceneProtocol sceneProtocol
    {
        get;
        private set;
    }

    //----------------------------------------------------------------------------------------------------------------//

    public RouletteManager rouletteMgr
    {
        get { return Singleton<RouletteManager>.Inst; }
    }

    //----------------------------------------------------------------------------------------------------------------//

    private void Start()
    {
        AppScene.Push(this);

        UIBase bg = MainUI.ActiveUI<UIBase>(UI.RouletteScene, new UIResc("Common/BackgroundUI"), true, false);
        // The roulette UI is created under the background UI's object.
        this.sceneUI = UIBase.MakeUI<RouletteSceneUI>(bg.gameObject, new UIResc("Roulette/RouletteSceneUI"), true, false);

        // Play requests from the UI reach the server through OnPlayRoulette.
        this.sceneUI.onPlayRoulette = OnPlayRoulette;

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(936110));
        MainTopUI.Active(true);

        this.sceneProtocol = new RouletteSceneProtocol();
        this.sceneProtocol.Initialize(this);
        // Must follow Initialize, which gives the protocol this scene.
        this.sceneProtocol.OnSend_R_ROULETTE_INFO();
    }

    private void OnDestroy()
    {
        // The protocol is torn down first; then the UI reference is dropped and all UIs are
        // cleaned.
        if (null != this.sceneProtocol)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if (null != this.sceneUI)
        {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    public bool OnBack()
    {
        if (null == this.sceneUI)
        {
            return false;
        }

        // Back is answered by the scene UI; before that UI exists, this returns false.
        return this.sceneUI.Shuts();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    public void AdjustScene()
    {
        // The sub-scene number is read as a roulette type. Gold or cash with valid data opens that
        // gamble screen; every other case falls back to the selection screen.
        Roulette.eType type = (Roulette.eType)Singleton<AppScene>.Inst.subSceneType;

        switch (type)
        {
            // 뺑뺑이.
            case Roulette.eType.GOLD:
            case Roulette.eType.CASH:
                {
                    Roulette.RouletteData data = rouletteMgr.GetRouletteData(type);
                    if (null != data && true == data.isValid)
                    {
                        this.sceneUI.ActiveGambleUI(type);
                        return;
                    }
                }
                break;
        }

        this.sceneUI.ActiveSelectUI();
    }

    //------------------------------------------------------------------------------------------------------------//

    public bool OnPlayRoulette(Roulette.eType type, int uItemID)
    {
        // An item ID of 0 marks the play as free. OnRequest leaves it at 0 for a gold free spin,
        // so the third argument becomes true.
        return this.sceneProtocol.OnSend_R_ROULETTE_RECV(this.rouletteMgr.rouletteIndex,
                                                         (byte)type,
                                                         (0 == uItemID),
                                                         uItemID);
    }
}
