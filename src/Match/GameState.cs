namespace Match
{
    /// <summary>
    /// The match's state machine. SetState asks for a state; the change is made on the next Update
    /// (at once with force): the play module and its UI leave the old state and enter the new one,
    /// and every Update runs the current state's update on both. A module change asked for meanwhile
    /// (GameManager.ChangeModule without force) takes effect between the exit and the enter, the
    /// module's UI following it (its Change enters the new state).
    /// </summary>
    public class GameState
    {
        public StateType curState { get; private set; }
        /// <summary>
        /// The state asked for and not entered yet; Max when none is waiting.
        /// </summary>
        public StateType nextState { get; private set; }

        public GameState()
        {
            curState = StateType.None;
            nextState = StateType.Max;
        }

        public void SetState(StateType type, bool force)
        {
            nextState = type;
            if (force)
                Change();
        }

        public void Update()
        {
            if (nextState != StateType.Max)
                Change();

            GameManager gameMgr = Instance.gameMgr;
            if (gameMgr == null)
                return;

            gameMgr.gameModule.Update(curState);
            gameMgr.gameModuleUI.Update(curState);
        }

        void Change()
        {
            StateType next = nextState;
            nextState = StateType.Max;

            GameManager gameMgr = Instance.gameMgr;
            if (gameMgr != null)
            {
                gameMgr.gameModule.Exit(curState);
                gameMgr.gameModuleUI.Exit(curState);
            }

            curState = next;

            if (gameMgr != null)
            {
                if (gameMgr.gameModule.curModule != null)
                    gameMgr.gameModule.OnChange();
                gameMgr.gameModule.Enter(curState);
                if (!gameMgr.gameModuleUI.Change(gameMgr.curModuleType, true))
                    gameMgr.gameModuleUI.Enter(curState);
            }
        }
    }
}
