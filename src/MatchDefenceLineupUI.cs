/*
 * Shows the defending team's lineup as small cards, with its team info, during the
 * DefenseLineupInfo state. Init creates one card from the prefab under each configured root and
 * sets the static title string. Apply, run on entering the state, fills the team colours and puts
 * each defender into the card whose index equals its position value. Init must therefore have
 * built the cards before Apply runs.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;
using Match;
using Unit;

// 수비측 라인업 UI
public class MatchDefenceLineupUI : UIBase, IGameStateUI
{
    [SerializeField] GameObject[] object_CardRoots;
    [SerializeField] GameObject object_CardPrefab;
    [SerializeField] TeamInfoUI unit_teamInfo;
    [SerializeField] StringUIs unit_StringUIs;

    SmallCardItem[] smallCards { get; set; }
    GameManager gameMgr { get { return Instance.gameMgr; } }
    Team team { get { return gameMgr.defenseTeam; } }

    public override void Init()
    {
        base.Init();

        if (object_CardRoots != null && object_CardPrefab != null)
        {
            // There is one slot per root. A null root leaves its slot null, and Apply skips that
            // slot.
            smallCards = new SmallCardItem[object_CardRoots.Length];
            for (int i = 0; i < object_CardRoots.Length; i++)
            {
                if (object_CardRoots[i] != null)
                {
                    smallCards[i] = UIUtil.GetPrefab<SmallCardItem>(object_CardRoots[i], object_CardPrefab);
                }
            }
        }

        SetStaticStrings();
    }

    public void Apply()
    {
        if (unit_teamInfo != null)
        {
            unit_teamInfo.Apply(team.teamInfo);
            unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
        }
        if (object_CardRoots != null)
        {
            for (int i = 0; i < team.defender.Count; i++)
            {
                if (i >= team.defender.Count)
                    break;
                // The loop index is cast to PlayerPosition, so card i shows the defender at the
                // position with that numeric value. For example, index 2 reads
                // defender[(PlayerPosition)2].
                Player player = team.defender[(PlayerPosition)i];
                if (player == null) continue;
                if (smallCards[i] != null)
                {
                    smallCards[i].Apply(player);
                    smallCards[i].SetConditionActive(true);
                }
            }
        }
    }

    void SetStaticStrings()
    {
        StringUIs.SetLabel(unit_StringUIs, 0, 910003);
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
            case StateType.DefenseLineupInfo: value = true; break;
        }
        SetActive(value);
    }
}
