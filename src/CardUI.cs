/*
 * Base class for the card widgets. It keeps the PlayerBase being shown, derives uniqueID and
 * playerID from it, and exposes click and press delegates that subclasses invoke. Apply always
 * replaces the stored player, while Adjust replaces it only when the new data has the same
 * uniqueID and playerID, so a card can be refreshed without being rebound to another player. The
 * int overloads build a new card with PlayerFactory and route it through the virtual PlayerBase
 * overloads, so subclass overrides still run. The remaining virtual setters do nothing here and
 * are filled in by subclasses.
 */
using UnityEngine;
using Card;

public class CardUI : UIBase
{
    /// <summary>
    /// All four delegates take an int; the card subclasses pass playerID to onClick and uniqueID to
    /// the other three.
    /// </summary>
    public delegate void dgOnClickCard(int uID);
    public dgOnClickCard onClick = null;
    public dgOnClickCard onClickUID = null;
    public dgOnClickCard onPressEvent = null;
    public dgOnClickCard onReleaseEvent = null;

    ////////////////////////////////////////////////////////////////
    // Property //
    public PlayerBase playerBase { get; protected set; }

    public int uniqueID
    {
        get
        {
            return (null == this.playerBase) ? 0 : this.playerBase.uniqueID;
        }
    }

    public int playerID
    {
        get
        {
            return (null == this.playerBase) ? 0 : this.playerBase.playerID;
        }
    }

    public BoxCollider boxCollider
    {
        get
        {
            return this.gameObject.GetComponent<BoxCollider>();
        }
    }

    ////////////////////////////////////////////////////////////////

    protected PlayerBase GetPlayerBase(int _playerUID, int _enchant = 1, int exp = 0)
    {
        return PlayerFactory.BuildNewCard(_playerUID, _enchant, exp);
    }

    public virtual void Apply(int _playerUID, int _enchant = 1, int exp = 0)
    {
        PlayerBase player = GetPlayerBase(_playerUID, _enchant, exp);
        Apply(player);
    }

    public virtual void Apply(PlayerBase player = null)
    {
        this.playerBase = player;
    }

    public virtual void Apply(Match.Player player = null)
    {
        this.playerBase = (player == null) ? null : player.playerBase;
    }

    public virtual bool Adjust(int _playerUID, int enchant = 1, int exp = 0)
    {
        PlayerBase player = GetPlayerBase(_playerUID, enchant, exp);
        return Adjust(player);
    }

    public virtual bool Adjust(PlayerBase player)
    {
        if(player == null)
        {
            return false;
        }

        // Example: a card showing uniqueID 5 and playerID 100 rejects data with 5 and 101. An
        // empty card reads both ids as 0, so it only accepts data whose ids are both 0.
        if(this.uniqueID != player.uniqueID || this.playerID != player.playerID)
        {
            Debug.LogWarningFormat("[CardUI] Refresh Error : uID - {0} != {1}, playerUID - {2} != {3} )", this.uniqueID, player.uniqueID, this.playerID, player.playerID);
            return false;
        }

        this.playerBase = player;
        return true;
    }

    public virtual bool Adjust(Match.Player player)
    {
        if(player == null)
        {
            return false;
        }

        // playerID comes from the Match.Player itself, and uniqueID from its playerBase.
        if(this.uniqueID != player.playerBase.uniqueID || this.playerID != player.playerID)
        {
            Debug.LogWarningFormat("[CardUI] Refresh Error : uID - {0} != {1}, playerUID - {2} != {3} )", this.uniqueID, player.playerBase.uniqueID, this.playerID, player.playerID);
            return false;
        }

        this.playerBase = player.playerBase;
        return true;
    }

    ////////////////////////////////////////////////////////////////

    public virtual void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
    }

    public virtual void SetEnableCollider(bool bActive)
    {
        if(null != this.boxCollider)
        {
            this.boxCollider.enabled = bActive;
        }
    }

    public void SetLockActive(byte btLock)
    {
        // A byte cannot be negative, so 0 maps to false and any other value, such as 2, maps to
        // true.
        SetLockActive(!(btLock <= 0));
    }

    public virtual void SetLockActive(bool isActive)
    {
    }

    public virtual void SetCheckActive(bool isActive)
    {
    }

    public virtual void SetConditionActive(bool isActive)
    {
    }

    public virtual void SetOverall(int overall)
    {
    }

    public virtual void SetDetailActive(bool isActive)
    {
    }

    public virtual void SetSlotNo(int index)
    {
    }

    public virtual void ResetCardActive()
    {
    }

    public virtual void SetTextureColor(Color inputColor)
    {
    }

    public virtual void SetTrainingActive(bool isActive)
    {
    }
}
