/*
 * Wraps a PlayerBase for term checks, reading team, kind, year, enchant and foreigner from the
 * player on each access. The position code is 2 for P, SP, RP or CP and 1 otherwise. The two joker
 * flags come from the kind table and are false when the kind has no row. These three values are
 * computed once in the constructor and can be overwritten afterwards.
 */
using UnityEngine;

namespace TeamDeck
{
    public class PlayerInfo : ITermsInfo
    {
        public PlayerBase player { get; private set; }
        public int team { get { return player.teamNo; } }
        public int kind { get { return player.cardKind; } }
        public int year { get { return player.year; } }
        public int enchant { get { return player.playerEnchant; } }
        public int position { get; set; }
        public int foreigner { get { return player.playerData.foreigner; } }
        public bool isYearJoker { get; set; }
        public bool isTeamJoker { get; set; }

        public PlayerInfo(PlayerBase pBase)
        {
            player = pBase;
            // Only the four pitching positions count as pitchers; every other position gives 1.
            position = (IsPitcher(player.mainPosition)) ? 2 : 1;
            isYearJoker = IsYearJoker(player.cardKind);
            isTeamJoker = IsTeamJoker(player.cardKind);
        }

        private bool IsPitcher(PlayerPosition pos)
        {
            if (pos == PlayerPosition.P) { return true; }
            if (pos == PlayerPosition.SP) { return true; }
            if (pos == PlayerPosition.RP) { return true; }
            if (pos == PlayerPosition.CP) { return true; }
            return false;
        }

        private bool IsYearJoker(int kind)
        {
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(kind);
            if (kindData != null && kindData.isYearJoker)
            {
                return true;
            }
            return false;
        }

        private bool IsTeamJoker(int kind)
        {
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(kind);
            if (kindData != null && kindData.isTeamJoker)
            {
                return true;
            }
            return false;
        }
    }
}
