/*
 * Tracks piece exchanges for player slots. PieceExchangeInfo holds the required and held piece
 * counts with a gold cost, and an exchange is allowed once the held pieces reach the requirement.
 * PiecePlayerInfo pairs a slot, player, enchant and auction price with one attached
 * PieceExchangeInfo and forwards its piece properties and exchange to it, so SetExchangeInfo must
 * be called before any of them are used. Compare orders slots for List.Sort.
 */
using UnityEngine;

namespace PlayerPiece
{
    public class PieceExchangeInfo
    {
        public PieceExchangeInfo(ushort _needPiece, int _needGold, ushort _havePiece, byte _exchangeCount)
        {
            this.needPiece = _needPiece;
            this.needGold = _needGold;
            this.havePiece = _havePiece;
            this.exchangeCount = _exchangeCount;
        }

        public ushort needPiece { get; private set; }
        public int needGold { get; private set; }
        public ushort havePiece { get; private set; }
        public byte exchangeCount { get; private set; }

        //교환 활성화 여부
        public bool IsExchangeActive
        {
            get
            {
                // Equal counts already allow an exchange.
                return (needPiece <= havePiece);
            }
        }

        //교환 함수(코스트 부족건은 교환 사전에 알아서..)
        public bool UpdateExchange()
        {
            //보유 조각이 필요 조각보다 많다면 교환한다.
            if (IsExchangeActive)
            {
                // Example: needing 10 with 25 held leaves 15 and returns true; gold and
                // exchangeCount are not changed here.
                havePiece -= needPiece;
                return true;
            }

            return false;
        }
    }

    public class PiecePlayerInfo
    {
        public PiecePlayerInfo(byte _slotNo, int _playerUID, byte _enchant, long _price)
        {
            this.slotNo = _slotNo;
            this.playerUID = _playerUID;
            this.enchant = _enchant;
            auctionPrice = _price;
        }

        public byte slotNo { get; private set; }
        public int playerUID { get; private set; }
        public byte enchant { get; private set; }
        public long auctionPrice { get; private set; }

        public PieceExchangeInfo pExcInfo { get; private set; }

        public ushort needPiece
        {
            get { return pExcInfo.needPiece; }
        }

        public int needGold
        {
            get { return pExcInfo.needGold; }
        }

        public ushort havePiece
        {
            get { return pExcInfo.havePiece; }
        }

        public bool isExchangeActive
        {
            get { return pExcInfo.IsExchangeActive; }
        }

        public void SetExchangeInfo(PieceExchangeInfo _excInfo)
        {
            pExcInfo = _excInfo;
        }

        public bool UpdateExchange()
        {
            return pExcInfo.UpdateExchange();
        }

        /// <summary>
        /// More held pieces first, then the lower slot number; for example, 5 held sorts before 3,
        /// and equal counts fall back to slot 1 before slot 2.
        /// </summary>
        public static int Compare(PiecePlayerInfo left, PiecePlayerInfo right)
        {
            if (left.havePiece < right.havePiece)
                return 1;
            if (left.havePiece > right.havePiece)
                return -1;

            if (left.slotNo > right.slotNo)
                return 1;
            if (left.slotNo < right.slotNo)
                return -1;
            return 0;
        }
    }
}
