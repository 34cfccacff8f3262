/*
 * Stacks a front and a back card under one widget and flips between them. Apply instantiates each
 * face as a child prefab on first use and fills both with the same player. It then shows the
 * front, hides the back and turns off both faces' BoxColliders; OnCardClick swaps which face is
 * visible. Overall and condition go to both faces, and texture colour goes only to the front.
 */
using UnityEngine;
using Unit;
using Card;
using Match;

public class DualCardItem : CardUI
{
    /// <summary>
    /// Typed as CardUI; each face is created on the first Apply and reused afterwards.
    /// </summary>
    private CardUI frontCard;
    private CardUI backCard;

    public override void Apply(PlayerBase player = null)
    {
        this.playerBase = player;
        if(this.frontCard == null)
        {
            this.frontCard = this.gameObject.GetPrefab<FrontCardItem>(new UIResc("PlayerCard/FrontCard"));
        }
        if(this.frontCard != null)
        {
            this.frontCard.Apply(player);
            this.frontCard.SetActive(true);
            // The face's own collider is switched off so it no longer takes hits itself.
            this.SetEnbale(ref this.frontCard, false);
        }

        if(this.backCard == null)
        {
            this.backCard = this.gameObject.GetPrefab<BackCardItem>(new UIResc("PlayerCard/BackCard"));
        }
        if(this.backCard != null)
        {
            this.backCard.Apply(player);
            this.backCard.SetActive(false);
            this.SetEnbale(ref this.backCard, false);
        }
    }

    public override void Apply(Match.Player player = null)
    {
        this.playerBase = player.playerBase;
        if(this.frontCard == null)
        {
            this.frontCard = this.gameObject.GetPrefab<FrontCardItem>(new UIResc("PlayerCard/FrontCard"));
        }
        if(this.frontCard != null)
        {
            this.frontCard.Apply(player);
            this.frontCard.SetActive(true);
            this.SetEnbale(ref this.frontCard, false);
        }

        if(this.backCard == null)
        {
            this.backCard = this.gameObject.GetPrefab<BackCardItem>(new UIResc("PlayerCard/BackCard"));
        }
        if(this.backCard != null)
        {
            this.backCard.Apply(player);
            this.backCard.SetActive(false);
            this.SetEnbale(ref this.backCard, false);
        }
    }

    public override void SetTextureColor(Color inputColor)
    {
        this.frontCard.SetTextureColor(inputColor);
    }

    public override void SetConditionActive(bool isActive)
    {
        if(this.frontCard != null)
        {
            this.frontCard.SetConditionActive(isActive);
        }
        if(this.backCard != null)
        {
            this.backCard.SetConditionActive(isActive);
        }
    }

    public override void SetOverall(int overall)
    {
        if(this.frontCard != null)
        {
            this.frontCard.SetOverall(overall);
        }
        if(this.backCard != null)
        {
            this.backCard.SetOverall(overall);
        }
    }

    public void OnCardClick()
    {
        var isActive = true;
        if(this.frontCard != null)
        {
            // XOR with true flips each face. A visible front and hidden back become a hidden front
            // and visible back, and the next click flips them back.
            this.frontCard.SetActive(this.frontCard.isActive ^ isActive);
        }
        if(this.backCard != null)
        {
            this.backCard.SetActive(this.backCard.isActive ^ isActive);
        }
    }

    private void SetEnbale(ref CardUI cardUI, bool bEnable)
    {
        // Looks up the collider on the face itself; a face without one is left unchanged.
        var boxCollider = cardUI.GetComponent<BoxCollider>();
        if(boxCollider != null)
        {
            boxCollider.enabled = bEnable;
        }
    }
}
