using System;
using UnityEngine;

/// <summary>
/// 홈런모드 서브씬 매니저
/// 홈런메인,홈런스타트,홈런결과 씬을 처리하는 매니져입니다.
/// </summary>
public class HomerunSceneManager : TStateManager<HomerunSubScene.Type>
{
	//---------------------------------------------------------------------------------------------------
	//
	//!. 프로퍼티
	//
	//---------------------------------------------------------------------------------------------------
    private HomerunScene scene { get; set; }
    private HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
    private HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }
    /// <summary>
    /// This is null when no sub-scene is active, for example while the state is Playing.
    /// </summary>
    private HomerunSubScene currentScene { get { return currentObject as HomerunSubScene; } }

	//---------------------------------------------------------------------------------------------------
	//
	//!. 기본 멤버 함수
	//
	//---------------------------------------------------------------------------------------------------
    /// <summary>
    /// 홈런씬 매니져 초기화, 서브씬 등록.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as HomerunScene;
        if (null == scene)
        {
            Debug.LogError("[HOMERUN] scene object is not!");
            return false;
        }

        // The base state machine is reset before the sub-scenes are registered, so Add starts from
        // an empty table.
        Initialize();

        Add(HomerunSubScene.Type.HomerunMain, new HomerunMainScene(scene));
        Add(HomerunSubScene.Type.HomerunStart, new HomerunStartScene(scene));
        Add(HomerunSubScene.Type.HomerunResult, new HomerunResultScene(scene));

        return true;
    }

    /// <summary>
    /// 홈런 씬매니져 삭제시 모든 서브씬 객체 파괴.
    /// </summary>
    public void Destroy()
    {
        // Because scene is cleared afterwards, a second Destroy call does nothing.
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }

	/// <summary>
	/// 홈런씬에 대한 시스템 백버튼 처리
	/// </summary>
	/// <returns>true 이면 시스템 백버튼 처리완료</returns>
	public bool OnBack()
	{
        if (currentScene == null)
            return false;

		return currentScene.OnBack();
	}
}
