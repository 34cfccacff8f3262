/*
 * Test hook that resets the player in the batter slot, if one exists, and sets up a runner
 * situation for its role with fixed zero arguments.
 */
using UnityEngine;

public class PlayerBatterTest : MonoBehaviour
{
    public bool bSituation = false;
    public int nSituationType = 0;
    public int nSituationDetailType = 0;

    public void PlaySituation()
    {
        Match.Player Batter = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);

        if (Batter != null)
        {

            Batter.Reset();

            Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetSituation(Batter.playerRole, 0, 0, false);
        }
        
    }

}
