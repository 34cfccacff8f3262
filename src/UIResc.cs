using UnityEngine;

// -------------------------------------------------------------
/// UI 리소스 
/// -------------------------------------------------------------
[System.Serializable]
public struct UIResc
{
    /// UI 안에 들어가는 객체 로컬 이름 (runtime 시에는 UIBase 로 대체 된다)
    public string       uiName;     
    /// UI 객체 (runtime 시에 GetObject 호출 시에 채워진다)
    public UIBase       uiBase;     
    /// 리소스로 불러올 지 체크
    public bool         isResc;     


    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( string name ) : this( name, null, true )
    {
    }

    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( UIBase objt ) : this( objt.name, objt, true )
    {
    }

    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( string name, UIBase objt ) : this( name, objt, true )
    {
    }

    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( string name, bool resc ) : this( name, null, resc )
    {
    }

    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( UIBase objt, bool resc ) : this( objt.name, objt, resc )
    {
    }

    //-------------------------------------
    /// <see cref="UIResc"/> 구조체의 새 인스턴스를 초기화합니다. 로드 타입은 Resources의 prefab 로드시를 디폴트로 합니다.
    public UIResc( string name, UIBase objt, bool resc )
    {
        uiName  = name;
        uiBase  = objt;
        isResc  = resc;
    }

    //-------------------------------------
    /// 유효 여부를 검사한다.
    public bool isValid { get { return !string.IsNullOrEmpty( uiName ) || null != uiBase; } }

    //-------------------------------------
    /// 리소스를 하나 얻어온다
    public GameObject GetObject()
    {
        // A stored uiBase is returned without loading anything.
        if( null != uiBase )
        {
            return uiBase.gameObject;
        }

        if( string.IsNullOrEmpty( uiName ) )
            return null;

        GameObject goRes = null;

        // With isResc false, AssetLoader is tried first. If it fails, Resources is used as a
        // fallback.
        if (false == isResc)
        {
            goRes = AssetLoader.LoadAsset<GameObject>(uiName);
            if( null != goRes )
            {
                // The loaded object is cached only in this struct copy. Other copies, including
                // ones passed by value, load again. If the prefab has no UIBase, this stays null
                // and the next call loads again.
                uiBase = goRes.GetComponent<UIBase>();
                return goRes;
            }
        }

        // Reached when isResc is true, or when AssetLoader found nothing.
        goRes = Resources.Load( uiName ) as GameObject;
        if( null != goRes )
        {
            uiBase = goRes.GetComponent<UIBase>();
            return goRes;
        }

        // 로드 실패
        Debug.LogErrorFormat( "[UI] resource load is failed! : {0}", uiName );
        // null is returned after logging. MakeUI then reports its own instantiate failure.
        return null;
    }
}
