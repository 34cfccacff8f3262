/*
 * Models one goal as a small state machine that starts Ready, moves to Doing when started, and
 * leaves Doing only to Clear or Break, or whatever other state its terms return. An ITerms object
 * decides the state while the mission is Doing, and an optional IControls object can adjust the
 * game during that time. Every state change goes through OnState, which ignores repeats and logs
 * the old and new state.
 */
using UnityEngine;

namespace Match
{
public class Mission
{
    //====================================================================
    //  Mission

    public enum eState
    {
        eReady,
        eDoing,
        eClear,
        eBreak,
    }

    /// <summary>
    /// Optional hook that lets a mission change game settings while it is Doing.
    /// </summary>
    public interface IControls
    {
        void Setting(GameManager gMgr);
    }

    public interface ITerms
    {
        string typeInfo { get; }
        string valueInfo { get; }
        /// <summary>
        /// Returns the state the mission should move to, based on the game manager's current data.
        /// </summary>
        eState Checking(GameManager gMgr);
    }

    public int uID { get; private set; }
    public IControls controls { get; private set; }
    public ITerms terms { get; private set; }

    public eState state { get; private set; }
    public bool isReady { get { return (state == eState.eReady); } }
    public bool isDoing { get { return (state == eState.eDoing); } }
    public bool isClear { get { return (state == eState.eClear); } }

    /// <summary>
    /// terms must not be null, since its typeInfo and valueInfo are read for the log here.
    /// </summary>
    public Mission(int _uID, ITerms _terms, IControls _controls = null)
    {
        uID = _uID;
        terms = _terms;
        controls = _controls;

        state = eState.eReady;

        LOG("[MISSION] ID.{0} ({1},{2})", uID, terms.typeInfo, terms.valueInfo);
    }

    public void Setting(GameManager gMgr)
    {
        if (controls == null)
            return;

        if (!isDoing)
            return;

        controls.Setting(gMgr);
    }

    public void Checking(GameManager gMgr)
    {
        if (!isDoing)
            return;

        // Returning eDoing leaves the mission unchanged, because OnState ignores the state it
        // already has.
        OnState(terms.Checking(gMgr));
    }

    //  미션 시작
    public void Doing()
    {
        // Moves to Doing from any state, including Clear and Break.
        OnState(eState.eDoing);
    }

    //  미션 중단
    public void Breaking()
    {
        // Only a mission in Doing can be broken; other states are kept.
        if (!isDoing)
            return;

        OnState(eState.eBreak);
    }

    public void OnState(eState _state)
    {
        // Setting the current state again is ignored, so repeated calls neither log nor change
        // anything.
        if (_state == state)
            return;

        LOG("[MISSION] ID.{0} ({1},{2}) : change state ({3} > {4})",
            uID, terms.typeInfo, terms.valueInfo, state.ToString(), _state.ToString());
        state = _state;
    }

    //  log
    public static void LOG(string format, params object[] args)
    {
    }
}
}
