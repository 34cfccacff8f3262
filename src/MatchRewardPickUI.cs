/*
 * Runs the after-match reward pick: the player chooses one of several hidden slots, the chosen
 * slot reveals the real reward and the others show filler items. Init builds one slot per
 * configured root. Apply stores the reward and filler items and starts a timed Invoke sequence: a
 * preview opens a random slot, then all slots are hidden, then picking and the hint label are
 * enabled. isPicking and isPicked gate OnPickSlot, so one pick is accepted and only after the pick
 * step or OnPickAuto turns picking on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class MatchRewardPickUI : UIBase
{
    //===================================================================
    //===================================================================
    //===================================================================
    #region Custom Variables

    public bool isPicking { get; private set; }
    /// <summary>
    /// isPicking turns on at OnPickStep or OnPickAuto. isPicked is set by the first accepted pick,
    /// and Apply clears both.
    /// </summary>
    public bool isPicked { get; private set; }

    ItemUnit pickItem;
    ItemUnits decoItems;
    dgOnUIEvent onPicked;

    #endregion
    //===================================================================
    //===================================================================
    //===================================================================
    // Inspector variables
    //===================================================================
    [SerializeField] GameObject[] slotRoots = new GameObject[4];
    [SerializeField] UILabel labelTitle;
    [SerializeField] UILabel labelInfo;

    [SerializeField] GameObject slotPrefab;

    List<MatchRewardPickSlotUI> lstSlotUI;

    //===================================================================
    //===================================================================
    //===================================================================
    #region UIBase override

    public override void Init()
    {
        base.Init();
        StaticUIs();

        this.lstSlotUI = new List<MatchRewardPickSlotUI>(this.slotRoots.Length);
        int slotIndex = 0;
        UIResc resc = new UIResc("Match/MatchRewardPickSlot", this.slotPrefab);
        foreach (GameObject goRoot in this.slotRoots)
        {
            if (null == goRoot)
            {
                // Debug.Break pauses play in the editor, and the loop then moves on to the next
                // root.
                Debug.LogError("[REWARD] pick slot(GO) is null error!");
                Debug.Break();
                continue;
            }

            MatchRewardPickSlotUI ui = null;

            GameObject goInstance = UIManager.MakeOBJ(resc);
            if (null != goInstance)
            {
                ui = goInstance.GetComponent<MatchRewardPickSlotUI>();
            }

            if (null == ui)
            {
                Debug.LogError("[REWARD] pick slot(UI) is null error!");
                Debug.Break();
                continue;
            }

            if (false == GameObjectUtil.AttachObjectEx(goRoot, ui.gameObject))
            {
                continue;
            }

            // slotIndex advances only for attached slots, so indices stay contiguous from 0 even
            // when roots are skipped. Each slot reports its clicks back through OnPickSlot with
            // that index.
            ui.Init(slotIndex++, this.OnPickSlot);
            ui.SetActive(true);

            this.lstSlotUI.Add(ui);
        }

        this.isPicking = false;
        this.isPicked = false;
        UIUtil.SetActive(this.labelInfo, false);
    }

    public override void Clear()
    {
        if (null != this.lstSlotUI)
        {
            this.lstSlotUI.Clear();
            this.lstSlotUI = null;
        }
        base.Clear();
    }
    
    #endregion
    //===================================================================
    //===================================================================
    //===================================================================
    #region Self Methods

    private void StaticUIs()
    {
        UIUtil.SetLabel(label: this.labelTitle, stringID: 912059);
        UIUtil.SetLabel(label: this.labelInfo, stringID: 910911);
    }

    public bool Apply(ItemUnit pickItem, ItemUnits decoItems, dgOnUIEvent onPicked, bool isQuick = false)
    {
        // Cancels steps still pending from an earlier Apply, so an old sequence does not keep
        // running alongside the new one.
        CancelInvoke();

        this.isPicking = false;
        this.isPicked = false;

        this.onPicked = onPicked;

        this.pickItem = pickItem;
        this.decoItems = decoItems;

        // State and items are replaced before these checks. A false return therefore still leaves
        // the panel reset, with isPicking off, which blocks picks.
        if (false == pickItem.isValid)
        {
            Debug.LogError("[RewardPickUI] pickItem error");
            return false;
        }

        if (null == decoItems || 0 == decoItems.count)
        {
            Debug.LogError("[RewardPickUI] decoItems error");
            return false;
        }

        UIUtil.SetActive(this.labelInfo, false);


        // The quick path skips the preview and goes straight to hiding. Picking then opens about
        // one second after Apply instead of about 2.3 seconds (0.3 + 1 + 1).
        if (false == isQuick)
        {
            // Invoke finds each step by its method name, so renaming OnOpenStep, OnHideStep or
            // OnPickStep breaks the sequence.
            Invoke("OnOpenStep", 0.3f);
        }
        else
        {
            OnHideStep();
        }

        return true;
    }

    void OnOpenStep()
    {
        // Preview: a random slot briefly shows the real reward, not marked as picked, while the
        // other slots show filler items.
        MatchRewardPickSlotUI select = this.lstSlotUI[UnityEngine.Random.Range(0, this.lstSlotUI.Count)];

        if (null != select)
        {
            OpenItems(select.slotIndex, false);
        }

        Invoke("OnHideStep", 1f);
    }

    void OnHideStep()
    {
        foreach (MatchRewardPickSlotUI slot in this.lstSlotUI)
        {
            slot.Hide();
        }


        Invoke("OnPickStep", 1f);
    }

    void OnPickStep()
    {
        this.isPicking = true;

        // If OnPickAuto already made the pick during the sequence, the hint label stays hidden.
        if (false == this.isPicked)
        {
            UIUtil.SetActive(this.labelInfo, true);
        }
    }

    //===================================================================
    //===================================================================
    //===================================================================
    public void OnPickAuto()
    {
        // Forces picking on so the auto pick works before the timed sequence ends. If a pick
        // already happened, OnPickSlot returns at its isPicked check.
        MatchRewardPickSlotUI select = this.lstSlotUI[UnityEngine.Random.Range(0, this.lstSlotUI.Count)];

        if (null != select)
        {
            this.isPicking = true;
            OnPickSlot(select.slotIndex);
        }
    }

    #endregion
    //===================================================================
    //===================================================================
    //===================================================================
    #region Event Handlers

    public void OnPickSlot(int pickIndex)
    {
        if (false == this.isPicking)
            return;

        if (this.isPicked)
            return;

        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        this.isPicked = true;
        UIUtil.SetActive(this.labelInfo, false);

        // The callback runs before the slots are opened.
        if (null != this.onPicked)
        {
            this.onPicked();
        }

        OpenItems(pickIndex, true);
    }

    void OpenItems(int pickIndex, bool isPicked)
    {
        // Filler items are handed out in slot order, skipping the picked slot. With four slots and
        // a pick at index 2, slots 0, 1 and 3 receive filler items 0, 1 and 2.
        int decoItemIndex = 0;

        foreach (MatchRewardPickSlotUI slot in this.lstSlotUI)
        {
            if (null == slot)
                continue;

            if (slot.slotIndex == pickIndex)
            {
                slot.Open(this.pickItem, isPicked);
            }
            else
            {
                ItemUnit item = GetDecoRewardItem(decoItemIndex++);
                // Past the end of decoItems, GetDecoRewardItem returns default(ItemUnit), and a
                // slot is opened only when its item reports itself valid.
                if (item.isValid)
                    slot.Open(item, false);
            }
        }
    }

    ItemUnit GetDecoRewardItem(int index)
    {
        if (null != this.decoItems && index < this.decoItems.count)
        {
            return this.decoItems.At(index % this.decoItems.count);
        }

        return default(ItemUnit);
    }
    #endregion
}
