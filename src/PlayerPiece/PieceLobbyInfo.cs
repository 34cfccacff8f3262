/*
 * Groups three piece values that are set once in the constructor; the property setters are
 * private, so no outside code can change them later.
 */
namespace PlayerPiece
{
    public class PieceLobbyInfo
    {
        public PieceLobbyInfo(byte isEvent, int expireSecond, ushort exchangeCount)
        {
            this.isEvent = isEvent;
            this.expireSecond = expireSecond;
            this.exchangeCount = exchangeCount;
        }
        
        public byte isEvent { get; private set; }
        public int expireSecond { get; private set; }
        public ushort exchangeCount { get; private set; }
    }
}
