/*
 * Reorders a player list so that entries sharing a playerID stay together, with groups ranked by
 * the best overall inside each group. SetupList wraps each player in a Card and keeps the first
 * Card per playerID in a dictionary. CompareList gives every Card of a group that group's highest
 * overall as its order. Card.Compare then sorts by order and the tie-break keys, and Sort writes
 * the result back into the caller's list.
 */
using System.Collections.Generic;

using System;
using UnityEngine;

public class PlayerEnchantCardSort
{
    public class Card
    {
        public int order = 0;
        public PlayerBase pb;

        /// <summary>
        /// Every key sorts in descending order: order, then playerID, overall, playerEnchant and
        /// playerEnchantPoint. Entries equal on all five keys may swap places, since List.Sort is
        /// not stable.
        /// </summary>
        public static int Compare(Card left, Card right)
        {
            if (left.order < right.order) return 1;
            if (left.order > right.order) return -1;

            if (left.pb.playerID < right.pb.playerID) return 1;
            if (left.pb.playerID > right.pb.playerID) return -1;

            if (left.pb.overall < right.pb.overall) return 1;
            if (left.pb.overall > right.pb.overall) return -1;

            if (left.pb.playerEnchant < right.pb.playerEnchant) return 1;
            if (left.pb.playerEnchant > right.pb.playerEnchant) return -1;

            if (left.pb.playerEnchantPoint < right.pb.playerEnchantPoint) return 1;
            if (left.pb.playerEnchantPoint > right.pb.playerEnchantPoint) return -1;

            return 0;
        }
    }

    /// <summary>
    /// Null input returns null. Otherwise the same list instance is cleared, refilled and returned.
    /// For example, A(id 5, overall 80), B(id 5, overall 90) and C(id 7, overall 85) give groups
    /// ranked 90 and 85, so the result is B, A, C.
    /// </summary>
    public static List<PlayerBase> Sort(ref List<PlayerBase> lst)
    {
        if (null == lst)
        {
            return null;
        }

        List<Card> cardlst = new List<Card>();
        Dictionary<int, Card>  sortlst = new Dictionary<int, Card>();

        SetupList(ref cardlst, ref sortlst, lst);
        CompareList(ref cardlst, ref sortlst);
        // 1. 선수별 순서 분류
        cardlst.Sort(Card.Compare);
        lst.Clear();

        foreach (Card item in cardlst)
        {
            lst.Add(item.pb);
        }

        return lst;
    }

    /// <summary>
    /// A duplicate playerID still adds its Card to cardlst, but only the first Card is kept as the
    /// group's entry in sortlst.
    /// </summary>
    private static void SetupList(ref List<Card> cardlst, ref Dictionary<int, Card> sortlst, List<PlayerBase> lst)
    {
        foreach (PlayerBase item in lst)
        {
            Card add = new Card();
            add.order = 0;
            add.pb = item;
            cardlst.Add(add);

            if (sortlst.ContainsKey(add.pb.playerID) == true)
                continue;

            sortlst.Add(add.pb.playerID, add); //sort list add
        }
    }

    /// <summary>
    /// Takes two passes: the first finds each group's maximum, and the second copies it to every
    /// member. Because order starts at 0, a group whose overalls are all negative ends up with
    /// order 0.
    /// </summary>
    private static void CompareList(ref List<Card> cardlst, ref Dictionary<int, Card> sortlst)
    {
        foreach (KeyValuePair<int, Card> item in sortlst) //온새미로 아이템
        {
            foreach (Card comp in cardlst) //정렬되지 않은 아이템
            {
                if (item.Key == comp.pb.playerID) // 다음에 이 아이템이랑 같은 종류라면
                {
                    item.Value.order = item.Value.order >= comp.pb.overall ? item.Value.order : comp.pb.overall; //이 아이템 오더가 그 전보다 크다면..대입
                }
            }
        }

        foreach (KeyValuePair<int, Card> item in sortlst) //온새미로 아이템
        {
            foreach (Card comp in cardlst) //정렬되지 않은 아이템
            {
                if (item.Key == comp.pb.playerID) // 다음에 이 아이템이랑 같은 종류라면
                {
                    comp.order = item.Value.order;
                }
            }
        }
    }

}
