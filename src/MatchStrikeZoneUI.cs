/*
 * Sizes and positions a strike-zone sprite from Match.GameUtil.GetStrikeZoneSize and decides for
 * each state whether it is shown. The zone is measured and its animation started only on entering
 * PitchAndSteal. Every other state stops the animation and keeps the last size and position.
 */
using UnityEngine;

public class MatchStrikeZoneUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UISprite sprite_StrikeZone;             // 스트라이크 존
    [SerializeField] private Animation ani_StrikeZone;               // 스트라이크 존 애니메이션

    private bool isCatcherLead       // 수비팀 리드여부
    {
        // Read through gameMgr each time, so it follows the game manager's current value.
        get { return gameMgr.isCatcherLead; }
    }

    //==========================================
    // Base
    //==========================================
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Refresh()
    {

        Rect strikezone = Match.GameUtil.GetStrikeZoneSize();
        Resize(strikezone);
        Reposition(new Vector2(strikezone.x, strikezone.y));
    }

    public void Resize(Rect rect)
    {
        if (sprite_StrikeZone == null)
            return;

        // Width uses the absolute value, so a negative rect width still gives a positive size.
        // Height is cast as it is, and fractions are truncated.
        sprite_StrikeZone.width = (int)Mathf.Abs(rect.width);
        sprite_StrikeZone.height = (int)rect.height;
    }

    public void Reposition(Vector2 position)
    {
        if (sprite_StrikeZone == null)
            return;

        // Moves this whole panel's transform in world space, not just the sprite.
        transform.position = position;
    }

    //==========================================
    // 1) 게임 정보 변수 / 내부 함수
    //==========================================
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private Match.GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    //==========================================
    // 2) 상태 함수
    //==========================================
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        // Visibility is set first for every state; then every state other than PitchAndSteal
        // disables the animation and returns.
        if (state != Match.StateType.PitchAndSteal)
        {
            if (ani_StrikeZone != null)
                ani_StrikeZone.enabled = false;
            return;
        }

        Refresh();
        if (ani_StrikeZone != null)
            ani_StrikeZone.enabled = true;
    }

    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool value = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
                // When the player's team is attacking it always sees the zone; when defending, the
                // zone shows only if isCatcherLead is true.
                if (gameMgr.attackTeam.isMyTeam)
                    value = true;
                else
                    value = isCatcherLead;
                break;

            case Match.StateType.ThrowStart:
                value = gameMgr.isHomerun;
                break;

            case Match.StateType.ThrowEnd:
                if (gameMgr.isHomerun)
                    value = true;
                else
                    value = (gameInfo.hitResult == Match.HitResult.Ball || gameInfo.hitResult == Match.HitResult.Strike);
                break;

            case Match.StateType.TurnEnd:
                // TurnEnd keeps whatever visibility the previous state left.
                value = this.isActive;
                break;
        }
        base.SetActive(value);
    }
}
