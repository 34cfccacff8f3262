/*
 * TStateManager maps enum keys to IState objects, calls Exit on the old object and Enter on the
 * new one when switching, and calls Execute on the current one each Update. TSceneManager wraps it
 * and keeps a back stack: Change pushes the previous scene when it is a back scene, a root scene
 * clears the stack, and Return pops the last entry and forces a change to it.
 */
using UnityEngine;
using System.Collections.Generic;




public class TSceneManager<EScene> where EScene : struct, System.IComparable, System.IConvertible, System.IFormattable
{
    /// 씬 관리
    protected TStateManager<EScene> sceneMgr = new TStateManager<EScene>();
    protected List<EScene> sceneStack = new List<EScene>() ;


    public EScene currentScene          {   get { return sceneMgr.currentState;     } }
    public IScene currentObject         {   get { return sceneMgr.currentObject as IScene;    } }
    public EScene previousScene         {   get { return sceneMgr.previousState;    } }
    public IScene previousObject        {   get { return sceneMgr.previousObject as IScene;   } }

    public int stackCount {   get { return null == sceneStack ? 0 : sceneStack.Count ; } }

    public interface IScene : IState
    {
        bool isRootScene { get; }
        bool isBackScene { get; }
    }


    /// 초기화
    public bool Initialize()
    {
        return true;
    }

    /// 파괴
    public void Destroy()
    {
        sceneStack.Clear();
        sceneMgr.Destroy();
    }

    /// 매프레임 체크 처리
    public void Update()
    {
        sceneMgr.Update();
    }

    public IState Find( EScene eScene )
    {
        return sceneMgr.Find( eScene );
    }

    public void Add( EScene eScene, IScene oScene )
    {
        sceneMgr.Add( eScene, oScene );
    }

    public void Remove( EScene eScene )
    {
        sceneMgr.Remove( eScene );
    }

    public bool Change(EScene eScene, bool force = false)
    {
        if (!sceneMgr.ChangeState(eScene, force)) {
            return false;
        }

        // The switch has already happened here; for an unregistered scene the manager stays on
        // that key with no current object, and the stack is left untouched.
        if ( currentObject == null ) {
            return false;
        }

        if ( currentObject.isRootScene ) {
            sceneStack.Clear() ;
        }

        // The scene just entered is taken off the stack so Return does not lead back to it;
        // List.Remove drops only its first occurrence.
        if ( 0 < sceneStack.Count ) {
            sceneStack.Remove( currentScene ) ;
        }

        // Example: going from A (a back scene) to B (not a root) pushes A; Return from B pops A
        // and forces a change to it. If B were a root, the stack would be cleared and A would not
        // be pushed.
        if ( !currentObject.isRootScene &&
             previousObject != null &&
             previousObject.isBackScene ) {
            sceneStack.Add( previousScene ) ;
        }

        return true;
    }

    public bool Return()
    {
        if( sceneStack.Count < 1 )
            return false;

        EScene eScene = sceneStack[ sceneStack.Count - 1 ];
        sceneStack.RemoveAt( sceneStack.Count - 1 );

        // Return calls ChangeState directly rather than Change, so the scene being left is not
        // pushed and no root clearing happens; the entry is already popped even when this returns
        // false.
        if( !sceneMgr.ChangeState( eScene, true ) )
            return false;

        if( currentObject == null )
            return false;

        return true;
    }

}

public class TStateManager<EState> where EState : struct, System.IComparable, System.IConvertible, System.IFormattable
{
    private Dictionary<EState,IState> m_dicState = new Dictionary<EState, IState>();
    protected Dictionary<EState,IState> dicState { get { return m_dicState; } }
    public EState currentState { get; private set; }
    public IState currentObject { get; private set; }
    public EState previousState { get; private set; }
    public IState previousObject { get; private set; }



    /// 초기화
    public bool Initialize()
    {
        return true;
    }

    /// 파괴
    public void Destroy()
    {
        if( null != currentObject )
        {
            currentObject.Exit();
            currentObject = null;
        }
        if( null != previousObject )
        {
            previousObject = null;
        }
        dicState.Clear();
    }

    /// 매프레임 체크 처리
    public void Update()
    {
        if( null != currentObject )
        {
            currentObject.Execute();
        }
    }

    public void Add( EState eState, IState oState )
    {
        dicState.Add( eState, oState );
    }

    public void Remove( EState eState )
    {
        dicState.Remove( eState );
    }

    /// 상태로 상태 클래스 찾기
    public IState Find( EState eState )
    {
        if( dicState.ContainsKey( eState ) == false )
            return null;
        return dicState[eState];
    }

    public T Find<T>( EState eState ) where T : class, IState
    {
        return Find( eState ) as T;
    }

    public bool IsState( EState eState )
    {
        return currentState.CompareTo( eState ) == 0 ? true : false;
    }

    /// 게임 중 씬 전환을 할 경우
    public bool ChangeState( EState eState, bool forced = false )
    {
        // 이미 들어가 있으면 끝낸다
        if( forced == false && IsState( eState ) )
            return false;

        // 이전 상태 종료
        if( null != currentObject )
        {
			currentObject.Exit();
        }

        // 현재 상태와 이전상태를 바꿈
        previousState = currentState;
        // previousObject keeps the exited object, which TSceneManager reads after the switch to
        // decide whether to push the previous scene.
        previousObject = currentObject;
        currentState = eState;

        // 새로운 상태 설정
        currentObject = Find( eState );

        // 새로운 상태 초기화
        if( null != currentObject )
        {
			currentObject.Enter();
        }

        return true;
    }
}
