/*
 * Fills a clickable box with a player's base card info and one of two rank frames, chosen by
 * whether the player pitches. Apply sends the player to the base UI and to both rank frames, then
 * refreshes the card icon atlases under this object. Each rank frame is created from its prefab on
 * first use and kept in a field, so later calls reuse it.
 */
using UnityEngine;


//  플레이어 포지션 등급 및 캐릭터 기본 정보
//  BoxCollider가 있으며 클릭하면 보여지는 타입
//
//  팀 관리 - 우측 / 상세보기 레이어 상단
//  라인업 교체 - 현재 정보 / 상세보기 레이어 상단
public class PlayerInfoBoxUI : UIBase
{
    [SerializeField]
    private Unit.PlayerBaseUI               uiPlayerBase;
    [SerializeField]
    private GameObject                      goRootBatterPosRank;
    [SerializeField]
    private GameObject                      goRootPitchRank;


    private Unit.PlayerPositionRankUI       uiPositionRank;     // 포지션별 등급
    private Unit.PlayerPitchRankUI          uiPitchRank;        // 투수 등급



    public void     Apply(PlayerBase player)
    {
        // A null player skips every panel update, but the atlas refresh below still runs.
        if (null != player)
        {
            SetPlayerBaseUI(player);
            SetPositionRankUI(player);
            SetPitchRankUI(player);
        }

        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }


    private void    SetPlayerBaseUI(PlayerBase player)
    {
        if (null != uiPlayerBase)
            uiPlayerBase.Apply(player);
    }
    private void    SetPositionRankUI(PlayerBase player)
    {
        // Created once under its serialized root. If the prefab lookup returns null, the field
        // stays null and the lookup is tried again on the next call.
        if (null == uiPositionRank)
            uiPositionRank  = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(goRootBatterPosRank, new UIResc("Frame/BatterPosRankFrameUI"), true);

        if (null != uiPositionRank)
        {
            // Shown only for non-pitchers. The pitch frame uses the opposite test, so when both
            // frames exist exactly one of them is visible.
            uiPositionRank.SetActive(!player.isPitcher);
            uiPositionRank.Apply(player);
        }
    }
    private void    SetPitchRankUI(PlayerBase player)
    {
        if (null == uiPitchRank)
            uiPitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(goRootPitchRank, new UIResc("Frame/PitchRankFrameUI"), true);

        if (null != uiPitchRank)
        {
            uiPitchRank.SetActive(player.isPitcher);
            uiPitchRank.Apply(player);
        }
    }
}
