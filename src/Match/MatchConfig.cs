using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// The two sides of a match. Away is 0 and Home 1 (the packets send the side as that byte),
    /// Max is the count; ChangeAway/ChangeHome name the side whose player change is being applied.
    /// </summary>
    public enum FieldType : int
    {
        Away = 0,
        Home = 1,
        Max = 2,

        ChangeAway,
        ChangeHome,
    }

    /// <summary>
    /// Match settings that a content mode sets before the match is made.
    /// </summary>
    public static class Config
    {
        public const int defaultMaxInning = 9;

        /// <summary>
        /// Innings a match is played over; a mode (season, turn versus) sets its own before the
        /// match starts.
        /// </summary>
        public static int gameMaxInning { get; private set; } = defaultMaxInning;

        public static void OnGameMaxInning(int maxInning)
        {
            gameMaxInning = (0 < maxInning) ? maxInning : defaultMaxInning;
        }
    }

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
