/*
 * Draws one home run derby match slot: two player panels and a winner panel for the round picked
 * by the serialized round and match numbers. ApplyRound stores the round, RefreshRound resets the
 * panels to their pre-result look, and RefreshResult shows home run counts. When RefreshResult
 * gets a positive time, the player lines animate and the winner panel waits until Update has
 * counted that time down. isAnim stays true during the wait, so other code can tell that this slot
 * has not finished.
 */
using UnityEngine;

using Manage;
using Unit;
using Match;

public class HRDerbyRoundUI : UIBase
{
    // static data Field(s)
    public Match.HRDerbyRound hrRound { get; private set; }
    /// <summary>
    /// Both numbers come from the serialized roundNo and matchNo, so each slot is bound to a fixed
    /// round and match position set in the inspector.
    /// </summary>
    public int noRound { get { return roundNo; }}
    public int noMatch { get { return matchNo; }}
    /// <summary>
    /// Seconds left before the winner panel appears; only counted down while isAnim is true.
    /// </summary>
    public float aniTime { get; private set; }
    public bool isAnim { get; private set; }

    // ui data Field(s)
    [SerializeField] private int roundNo = 0;
    [SerializeField] private int matchNo = 0;
    [SerializeField] private RoundPlayerUI awayPlayerInfo;
    [SerializeField] private RoundPlayerUI homePlayerInfo;
    [SerializeField] private RoundResultUI resultUI;

    // ui serializable class
    [System.Serializable]
    public class RoundPlayerUI
    {
        public GameObject root_Card;
        public GameObject root_MyMark;
        public GameObject card_Prefab;
        public GameObject line_Deco;
        public GameObject line_Active;
        public UILabel label_HRCount;
        
        public void ApplyPlayerInfo(Match.HRDerbyPlayerEx player)
        {
            // Every widget except the decoration line is hidden first, so a slot with no player
            // shows only the decoration and no card or count from an earlier round stays visible.
            UIUtil.SetActive(line_Deco, true);
            UIUtil.SetActive(line_Active, false);
            UIUtil.SetActive(label_HRCount, false);
            UIUtil.SetActive(root_Card, false);
            UIUtil.SetActive(root_MyMark, false);

            if (player != null)
            {
                SetPlayerUIs(player.player);
            }
        }

        private void SetPlayerUIs(Match.HRDerbyPlayer player)
        {
            UIUtil.SetActive(root_Card, true);
            // The my-mark shows only for a player flagged as user controlled.
            UIUtil.SetActive(root_MyMark, player.isUserCtrl);

            if (null != root_Card)
            {
                // CardUI is obtained through UIUtil.GetPrefab from root_Card and card_Prefab, and
                // it receives player.player, the unit held inside the derby player.
                CardUI cardUI = UIUtil.GetPrefab<CardUI>(root_Card, card_Prefab, false);
                if (cardUI != null)
                {
                    cardUI.Apply(player.player);
                }
            }
        }

        public void ApplyRoundResult(Match.HRDerbyPlayerEx player, bool isAnim)
        {
            if (player != null)
            {
                // The animation mode is set before line_Active is switched on, so its Animation
                // already has the chosen autoplay setting when the line becomes active.
                SetAnimationLine(isAnim);
                
                // A positive result turns on the active line and colours the total with Color_15;
                // a zero or negative result leaves the line off and uses Color_10.
                UIUtil.SetActive(line_Active, 0 < player.result);
                UIUtil.SetActive(label_HRCount, true);
                UIUtil.SetLabel(label_HRCount, player.totalCount.ToString(), (0 < player.result) ? CustomColor.Color_15 : CustomColor.Color_10);
            }
        }

        private void SetAnimationLine(bool isAnim)
        {
            if (null != line_Active)
            {
                Animation lineAni = line_Active.GetComponent<Animation>();
                if (null != lineAni)
                {
                    // Without animation, autoplay is only switched off and nothing is played; with
                    // animation, the clip starts at once and autoplay stays on for later
                    // activations.
                    if (false == isAnim)
                    {
                        lineAni.playAutomatically = false;
                    }
                    else
                    {
                        lineAni.playAutomatically = true;
                        lineAni.Play();
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class RoundResultUI
    {
        public GameObject root_deco;
        public GameObject root_result;
        public GameObject card_Prefab;
        public GameObject root_UserVictory;

        public void ApplyResult(Match.HRDerbyPlayerEx winner)
        {
            // A null winner puts the panel in its waiting state with only the decoration showing;
            // a winner hides the decoration and shows the winner's card.
            if (winner == null)
            {
                UIUtil.SetActive(root_deco, true);
                UIUtil.SetActive(root_result, false);
                UIUtil.SetActive(root_UserVictory, false);
            }
            else
            {
                UIUtil.SetActive(root_deco, false);
                UIUtil.SetActive(root_result, true);
                UIUtil.SetActive(root_UserVictory, false);
                
                if (null != root_result && null != card_Prefab)
                {
                    CardUI cardUI = UIUtil.GetPrefab<CardUI>(root_result, card_Prefab, false);
                    if (cardUI != null)
                    {
                        cardUI.Apply(winner.player.player);

                        // The user victory mark is shown only when a card was found and the winner
                        // is user controlled.
                        if (null != root_UserVictory && winner.isUserCtrl)
                        {
                            UIUtil.SetActive(root_UserVictory, true);
                        }
                    }
                }
            }
        }
    }

    private void Update()
    {
        // Counts down only while animating a round that has a result. When the time runs out, it
        // clears isAnim and shows the winner that RefreshResult held back. Example: with aniTime 1
        // at 60 frames per second, the winner appears after about 60 frames.
        if (isAnim && hrRound != null && hrRound.isResult)
        {
            aniTime -= Time.deltaTime;
            if (aniTime <= 0f)
            {
                isAnim = false;
                aniTime = 0f;

                if (resultUI != null)
                {
                    resultUI.ApplyResult(hrRound.GetWinner());
                }
            }
        }
    }

    public void ApplyRound(Match.HRDerbyRound round, bool isResult = false)
    {
        // Any countdown left from the previous round is dropped before the new round is stored, so
        // Update cannot show that round's winner over this one.
        isAnim = false;
        aniTime = 0f;

        hrRound = round;

        RefreshRound();

        // Results are drawn only on request, after RefreshRound has reset the slot to its
        // pre-result look.
        if (isResult)
        {
            RefreshResult();
        }
    }

    public bool RefreshRound()
    {
        // Returns false and changes nothing when no round is set. Otherwise it rebuilds both
        // player panels and puts the winner panel back to its decoration.
        if (hrRound != null)
        {
            if (awayPlayerInfo != null)
            {
                awayPlayerInfo.ApplyPlayerInfo(hrRound.awayPlayer);
            }

            if (homePlayerInfo != null)
            {
                homePlayerInfo.ApplyPlayerInfo(hrRound.homePlayer);
            }            
            
            if (resultUI != null)
            {
                resultUI.ApplyResult(null);
            }
            
            return true;
        }

        return false;
    }

    public bool RefreshResult(float aniTime = 0f)
    {
        // Does nothing and returns false until the round has a result.
        if (hrRound != null && hrRound.isResult)
        {
            this.aniTime = aniTime;
            // A positive aniTime starts the delayed reveal; zero or less shows everything at once.
            // Example: RefreshResult(1f) animates the lines and leaves the winner panel for Update
            // about one second later, while RefreshResult() shows the winner now.
            isAnim = (0f < aniTime) ? true : false;

            if (awayPlayerInfo != null)
            {
                awayPlayerInfo.ApplyRoundResult(hrRound.awayPlayer, isAnim);
            }

            if (homePlayerInfo != null)
            {
                homePlayerInfo.ApplyRoundResult(hrRound.homePlayer, isAnim);
            }

            // While animating, the winner panel keeps the state RefreshRound gave it until
            // Update's countdown ends.
            if (resultUI != null && false == isAnim)
            {
                resultUI.ApplyResult(hrRound.GetWinner());
            }
            
            return true;
        }

        return false;
    }
}
