/*
 * Builds and maintains a pooled, grid-laid list of player cards, plus a single slot item that
 * holds one card and shows an active or inactive tint. PlayerInvenListUI must be given a pool root
 * through Init before Apply or Add do anything, because both return early while there is no pool.
 * Apply rebuilds the list from scratch, while Add and Remove change one card by unique ID and then
 * ask the grid to reposition. The private list lst is the shared record that Contains, SetSelected
 * and Apply_CardInfoGroup walk, so it must stay in step with what the pool has placed under the
 * grid.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Net;
using App;
using Manage;

public class PlayerInvenListItemUI : UIBase
{
    [SerializeField]
    private GameObject cardPos;
    [SerializeField]
    private UISprite sprite_Active;

    public ListTypePlayerCardUI card { get; private set; }
    public bool isActive { get; private set; }
    /// <summary>
    /// Reparents the given card under cardPos with zero local offset and unit scale, stores it, and
    /// resets the tint to inactive. Returns true when nothing was attached (a null card or no
    /// cardPos) and false on success.
    /// </summary>
    public bool Apply(ListTypePlayerCardUI lstTypeCard)
    {
        if (null == lstTypeCard || null == cardPos)
        {
            return true;
        }

        lstTypeCard.transform.parent = cardPos.transform;
        lstTypeCard.transform.localPosition = Vector3.zero;
        lstTypeCard.transform.localScale = Vector3.one;

        this.card = lstTypeCard;
        SetActiveState(false);

        return false;
    }

    /// <summary>
    /// Records the state so callers can read it back through isActive, and tints sprite_Active with
    /// one of two custom colours.
    /// </summary>
    public void SetActiveState(bool active)
    {
        isActive = active;

        if (true == active)
        {
            UIUtil.SetColor(sprite_Active, CustomColor.Color_12);
        }
        else
        {
            UIUtil.SetColor(sprite_Active, CustomColor.Color_09);
        }
    }
}

[System.Serializable]
public class PlayerInvenListUI 
{
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject prefab;

    /// <summary>
    /// Created once in Init; while it is null, Apply, Add and Remove all return without doing
    /// anything.
    /// </summary>
    private GameObjectPool pool;
    /// <summary>
    /// Holds the cards currently shown, in insertion order; each lookup by unique ID walks this
    /// list from the start.
    /// </summary>
    private List<ListTypePlayerCardUI> lst = new List<ListTypePlayerCardUI>();
    public Vector3 cardScale { get; set; }

    /// <summary>
    /// The pool is built only the first time a prefab and a root are both present, so repeated
    /// calls keep the existing pool. Each call resets cardScale to one, so set cardScale after
    /// Init.
    /// </summary>
    public void Init(GameObject poolRoot)
    {
        if (null == pool && null != prefab && null != poolRoot)
        {
            Init_ObjPool(poolRoot);
        }

        cardScale = Vector3.one;
    }

    private void Init_ObjPool(GameObject poolRoot)
    {
        pool = GameObjectPool.MakeComponent(poolRoot, prefab, 12, 12);
    }

    /// <summary>
    /// Empties the tracked list and, if a pool exists, calls pool.Remove on the grid object. Apply
    /// relies on this so that the list holds only the cards it is about to add.
    /// </summary>
    public void Clear()
    {
        lst.Clear();

        if (null != pool)
        {
            pool.Remove(grid.gameObject);
        }

    }

    /// <summary>
    /// A null list leaves the current cards untouched. Otherwise the old cards are cleared, one
    /// card is made per entry, and the grid is flagged to reposition on its next update.
    /// </summary>
    public void Apply(
        List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID = null,
        ListTypePlayerCardUI.CardInfoGroup group = ListTypePlayerCardUI.CardInfoGroup.TypeA
        )
    {
        if (null == datalst)
        {
            return;
        }

        Clear();
        Apply_RosterList(datalst, dgUID, group);

        grid.repositionNow = true;
    }

    private void Apply_RosterList(
        List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID,
        ListTypePlayerCardUI.CardInfoGroup group )
    {
        if (null == pool)
        {
            return;
        }

        foreach (PlayerBase pb in datalst)
        {
            GameObject addTarget = pool.AddChild(grid.gameObject);
            if (null != addTarget)
            {
                Apply_Card(addTarget, pb, dgUID, group);
            }

        }
    }

    /// <summary>
    /// Objects without a ListTypePlayerCardUI are skipped and never enter lst. Each card gets its
    /// data, info group, the current cardScale and the click callback, starts deselected, and is
    /// then tracked.
    /// </summary>
    private void Apply_Card(
        GameObject go, PlayerBase pb,
        CardUI.dgOnClickCard dgUID,
        ListTypePlayerCardUI.CardInfoGroup group)
    {
        if (null == go)
        {
            return;
        }

        ListTypePlayerCardUI listCard = go.GetComponent<ListTypePlayerCardUI>();
        if (null == listCard)
        {
            return;
        }

        listCard.Apply(pb);
        listCard.SetInfoGroup(group);

        listCard.transform.localScale = this.cardScale;
        listCard.onClickUID = dgUID;
        listCard.SetSelected(false, Card.SelectType.Dest);
        lst.Add(listCard);
    }

    /// <summary>
    /// Changes only cards already in lst; cards added later take the group passed to Add or Apply.
    /// </summary>
    public void Apply_CardInfoGroup(ListTypePlayerCardUI.CardInfoGroup group)
    {
        foreach (ListTypePlayerCardUI newCard in lst)
        {
            newCard.SetInfoGroup(group);
        }
    }

    /// <summary>
    /// Skips a player whose unique ID is already listed, so calling Add twice with the same player
    /// yields one card.
    /// </summary>
    public void Add(PlayerBase pb, ListTypePlayerCardUI.CardInfoGroup group, CardUI.dgOnClickCard dg = null)
    {
        if (null == pool || true == Contains(pb.uniqueID))
        {
            return;
        }

        GameObject addTarget = pool.AddChild(grid.gameObject);
        if (null != addTarget)
        {
            Apply_Card(addTarget, pb, dg, group);
        }

        grid.repositionNow = true;
    }

    /// <summary>
    /// Contains checks lst, but the card to remove is found by scanning the grid's children by
    /// playerBase.uniqueID, so both lookups must agree on the same ID.
    /// </summary>
    public void Remove(int uid)
    {
        if (null == pool || false == Contains(uid))
        {
            return;
        }

        ListTypePlayerCardUI newCard = FindListItem(uid);
        lst.Remove(newCard);
        pool.Delete(newCard.gameObject);

        grid.repositionNow = true;
    }

    private bool Contains(int uid)
    {
        foreach (ListTypePlayerCardUI listCard in lst)
        {            
            if (listCard.uniqueID == uid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first grid child whose card's player has the ID, or null when none matches.
    /// </summary>
    private ListTypePlayerCardUI FindListItem(int uID)
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Transform obj = grid.GetChild(i);
            if (null == obj)
            {
                continue;
            }
            ListTypePlayerCardUI card = obj.GetComponent<ListTypePlayerCardUI>();
            if (null != card)
            {
                if (uID == card.playerBase.uniqueID)
                {
                    return card;
                }
            }

        }

        return null;
    }

    /// <summary>
    /// Stops after the first match, so only one card per ID changes.
    /// </summary>
    public void SetSelected(int uid, bool active)
    {
        foreach (ListTypePlayerCardUI newCard in lst)
        {
            if (newCard.uniqueID == uid)
            {
                newCard.SetSelected(active, Card.SelectType.Dest);
                return;
            }
        }
    }

    public void SetSelectedAll(bool active)
    {
        foreach (ListTypePlayerCardUI newCard in lst)
        {
            newCard.SetSelected(active, Card.SelectType.Dest);
        }
    }
}
