using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// The panels of a play screen that follow the match state: each registered panel hears the
    /// state's enter, update and exit.
    /// </summary>
    public class GameStateUI
    {
        private readonly List<IGameStateUI> uis = new List<IGameStateUI>();

        public void Add(IGameStateUI ui)
        {
            if (ui != null && !uis.Contains(ui))
                uis.Add(ui);
        }

        public void Del(IGameStateUI ui)
        {
            uis.Remove(ui);
        }

        public void Clear()
        {
            uis.Clear();
        }

        public void OnEnter(StateType type)
        {
            for (int i = 0; i < uis.Count; ++i)
                uis[i].OnEnter(type);
        }

        // Only panels that are showing follow the state while it runs.
        public void OnUpdate(StateType type)
        {
            for (int i = 0; i < uis.Count; ++i)
            {
                if (uis[i].isActive)
                    uis[i].OnUpdate(type);
            }
        }

        public void OnExit(StateType type)
        {
            for (int i = 0; i < uis.Count; ++i)
                uis[i].OnExit(type);
        }
    }
}
