/*
 * Holds the lobby state of a season series (type, level, round, and win, lose and draw counts).
 * SetLobbyInfo sets all of these at once and Clear resets them to zero.
 */
namespace Season
{
    public class SeasonLobbyInfo
    {
        public SeasonLobbyInfo() { }

        public byte btSeriesType { get; private set; }
        public byte btLevel { get; private set; } //Step
        public byte btRound { get; private set; }
        public byte btWin { get; private set; }
        public byte btLose { get; private set; }
        public byte btDraw { get; private set; }
        public byte isEvent { get; private set; }

        /// <summary>
        /// A public field, not set through a property: false after construction or Clear, and true
        /// only after SetLobbyInfo, so it shows whether the values were ever set.
        /// </summary>
        public bool isInitialzed;

        public void Clear() 
        {
            btSeriesType = 0;
            btLevel = 0;
            btRound = 0;
            btWin = 0;
            btLose = 0;
            btDraw = 0;
            isEvent = 0;

            isInitialzed = false;
        }

        public void SetLobbyInfo(byte btSeriesType, byte btLevel, byte btRound, byte btWin, byte btLose, byte btDraw, byte isEvent) 
        {
            this.btSeriesType = btSeriesType;
            this.btLevel = btLevel;
            this.btRound = btRound;
            this.btWin = btWin;
            this.btLose = btLose;
            this.btDraw = btDraw;
            this.isEvent = isEvent;

            isInitialzed = true;
        }
    }
}
