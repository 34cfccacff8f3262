/*
 * Static entry point for the global UI layer. Initialize loads the root prefab, registers its
 * UIManager as UIManager.uiMainMgr and keeps it across scene loads. It then sizes one slot per UI
 * enum value and creates the framework, popup and fixed bars. The other calls index those slots by
 * UI value.
 */
using System;
using UnityEngine;

static public class MainUI {

	static public bool Initialize() {
		RefreshUI.Initialize();

		GameObject mainUI		= UIManager.MakeOBJ(new UIResc("Common/MainUI"));
		if(null == mainUI) {
			Debug.LogError("[UI] MainUI object load failed!");
			return false;
		}

		UIManager mgr		= mainUI.GetComponentInChildren<UIManager>();
		// If the prefab has no UIManager in its hierarchy, one is added to the root object.
		if(null == mgr)		mgr		= mainUI.AddComponent<UIManager>();
		if(null == mgr) {
			Debug.LogError("[UI] MainUI's UIManager load failed!");
			return false;
		}
		UIManager.uiMainMgr		= mgr;

		UnityEngine.Object.DontDestroyOnLoad(mainUI);
		
		// 모든 전역 UI 생성 후 미리 뼈대를 만든다.
		mgr.NewBases((int)UI.Max);
		mgr.Init();


		// 프레임워크 UI
		ImageFxUI.main			= mgr.Add<ImageFxUI>((int)UI.ImageFx,	ImageFxUI.Create(8001), null, false);
		MessageUI.main			= mgr.AddByMake<MessageUI>((int)UI.Message, new UIResc("Common/MessageUI"));
		WaitingUI.main			= mgr.AddByMake<WaitingUI>((int)UI.Waiting, new UIResc("Common/WaitingUI"));

		// 팝업 UI
		MessageBoxUI.main		= mgr.AddByMake<MessageBoxUI>((int)UI.MessageBox,	new UIResc("BoxUI/MessageBox"));

		// 고정 UI
		MainBottomUI.main		= mgr.AddByMake<MainBottomUI>((int)UI.MainBottomUI,	new UIResc("Common/MainBottomUI"));
		MainTopUI.main			= mgr.AddByMake<MainTopUI>((int)UI.MainTopUI,	new UIResc("Common/MainTopUI"));

		return true;
	}
	static public void Destroy() {
		RefreshUI.Destroy();
		if (null == UIManager.uiMainMgr)
			return;

		MessageUI.main		= null;
		WaitingUI.main		= null;
		
		GameObject.Destroy(UIManager.uiMainMgr.gameObject);
		UIManager.uiMainMgr	= null;
	}

	static public T ActiveUI<T>(UI type, UIResc resc, bool _active = true, bool _static = false) where T : UIBase {
		if (null == UIManager.uiMainMgr)
			Initialize();

		T ui				= UIManager.uiMainMgr.Active<T>((int)type, resc);
		if (null != ui) {
			ui.SetActive(_active);
			ui.SetStatic(_static);
		}
		
		return ui;
	}
	static public T ActiveUI<T>(UI type) where T : UIBase{
		// This overload only reactivates a UI that is already in its slot, and returns null when
		// the slot is empty.
		T ui				= UIManager.uiMainMgr.At<T>((int)type);
		if (null == ui)
			return null;
	
		ui.SetActive(true);
		return ui;
	}
	static public T InactiveUI<T>(UI type) where T : UIBase {
		if (null == UIManager.uiMainMgr)
			return null;
        
		return UIManager.uiMainMgr.Inactive<T>((int)type);
	}
	static public T GetUI<T>(UI type) where T : UIBase {
		return UIManager.uiMainMgr.At<T>((int)type);
	}
	static public bool IsActiveUI(UI type) {
		UIBase ui		= UIManager.uiMainMgr.At((int)type);
		if (null != ui && ui.isActive)
			return true;
		return false;
	}

	static public void RemoveUI(UI type) {
		UIManager.uiMainMgr.Remove((int)type);
	}
    static public void CleanUIs() {
		if (null == UIManager.uiMainMgr)
            return;

		for (int i = 0; i < (int)UI.Max; ++ i) {
			UIBase ui	= UIManager.uiMainMgr.At(i);
			// UIs opened with _static true, such as the loading and guide views, survive this
			// sweep.
			if (null == ui || ui.isStatic)
				continue;

			// 기존 정적 UI 제외하고 죄다 삭제.
			UIManager.uiMainMgr.Remove(i);
		}

		RefreshUI.Remove();
	}
    static public void ShutsUIs() {
		if (null == UIManager.uiMainMgr)
			return;

		UIManager.uiMainMgr.ShutsAll();
	}

	static public void ApplyCameraClear(CameraClearFlags flag) {
		if (null != UIManager.uiMainMgr.uiCamera)
			UIManager.uiMainMgr.uiCamera.clearFlags = flag;
	}
}
