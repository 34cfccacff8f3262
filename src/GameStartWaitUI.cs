/*
 * Shows a waiting message before the game starts and is active only in the None and StartWait
 * states. On entering, Apply picks a description string by game mode, and modes not listed leave
 * the label as it was.
 */
using UnityEngine;
using Match;

public class GameStartWaitUI : UIBase, IGameStateUI
{
    [SerializeField] UILabel label_Desc;

    GameMode gameMode { get { return Match.Instance.gameMode; } }

    public void Apply()
    {
        if(label_Desc != null)
        {
            switch(gameMode)
            {
                case GameMode.Season: UIUtil.SetLabel(label_Desc, 910326); break;
                case GameMode.Versus: UIUtil.SetLabel(label_Desc, 910327); break;
                case GameMode.TurnVersus: UIUtil.SetLabel(label_Desc, 910328); break;
                case GameMode.HomerunMode: UIUtil.SetLabel(label_Desc, 910329); break;
            }
        }
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (!isActive) return;
        Apply();
    }

    public void OnUpdate(StateType state) { }

    public void OnExit(StateType state) { }

    public void SetActive(StateType state)
    {
        bool value = false;
        switch (state)
        {
            // None and StartWait both keep the panel visible, and every other state hides it.
            case StateType.None: value = true; break;
            case StateType.StartWait: value = true; break;
        }
        SetActive(value);
    }
}
