/*
 * Holds the piece-menu state: counters for today's pieces, an expiry timer and a per-player list
 * of piece entries that is created lazily. AddPiecePlayer appends entries. They are then found by
 * slot number or by player UID, or sorted in place with the comparer from PiecePlayerInfo. Every
 * counter is fixed at construction except the expanded amount, which UpdateTodayMaxPiece replaces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerPiece
{
    public class PlayerPieceData
    {
        public PlayerPieceData(int _expireTime, string _desc, ushort _todayPiece, ushort _todayMaxPiece, ushort _todayMaxAddPiece)
        {
            this.pieceDesc = _desc;
            this.todayPiece = _todayPiece;
            this.todayMaxPiece = _todayMaxPiece;
            this.todayMaxAddPiece = _todayMaxAddPiece;

            // expireTime is activated with the constructor's expiry value; no other member of this
            // class calls into it.
            this.expireTime.Active(_expireTime);
        }
        
        public ExpireTimer expireTime;
        
        public string pieceDesc { get; private set; }               //조각 획득 방법
        public ushort todayPiece { get; private set; }              //오늘 얻은 조각 수량
        public ushort todayMaxPiece { get; private set; }           //오늘 획득 가능한 조각 최대 수량
        public ushort todayMaxAddPiece { get; private set; }        //오늘 확장한 조각 수량 (확장할 필요 없으면 ZERO)
        
        /// <summary>
        /// Stays null until the first AddPiecePlayer call, so the lookups and the clear check for
        /// null first.
        /// </summary>
        public List<PiecePlayerInfo> pPlayerList { get; private set; }

        public void AddPiecePlayer(PiecePlayerInfo info)
        {
            if (this.pPlayerList == null)
            {
                this.pPlayerList = new List<PiecePlayerInfo>();
            }
            
            this.pPlayerList.Add(info);
        }

        public void ClearPiecePlayer()
        {
            if (this.pPlayerList == null == true)
            {
                return;
            }   
            
            this.pPlayerList.Clear();
        }

        /// <summary>
        /// Returns the first entry with this slot number, or null. A byte argument binds to this
        /// overload and an int argument binds to the player-UID overload below, so cast with care.
        /// </summary>
        public PiecePlayerInfo FindPiecePlayer(byte slotNo)
        {
            if (this.pPlayerList == null)
            {
                return null;
            }
            
            foreach (var pPlayerInfo in this.pPlayerList)
            {
                if (pPlayerInfo.slotNo == slotNo)
                {
                    return pPlayerInfo;
                }
            }

            return null;
        }
        
        public PiecePlayerInfo FindPiecePlayer(int playerID)
        {
            if (this.pPlayerList == null)
            {
                return null;
            }
            
            foreach (var pPlayerInfo in this.pPlayerList)
            {
                if (pPlayerInfo.playerUID == playerID)
                {
                    return pPlayerInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets only todayMaxAddPiece; todayMaxPiece keeps its constructor value.
        /// </summary>
        public void UpdateTodayMaxPiece(ushort _todayMaxAddPiece)
        {
            this.todayMaxAddPiece = _todayMaxAddPiece;
        }

        /// <summary>
        /// Sorts in place and needs the list to exist, so call it after at least one
        /// AddPiecePlayer.
        /// </summary>
        public void SortPiecePlayerInfoList()
        {
            this.pPlayerList.Sort(PiecePlayerInfo.Compare);
        }
    }
}
