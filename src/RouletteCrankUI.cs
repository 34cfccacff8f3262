/*
 * Draws the roulette wheel (the title, the prize in each slot, the idle and spin effects) and
 * times one spin. Apply fills the slots in stored order with the wheel idle. Action starts a 10
 * second countdown, plays the spin animation and rotates the slot contents by the winning slot
 * index. The spin ends in OnFinished, reached either from an animation event on the spin effect's
 * Roulette_UI child or from Update when the countdown runs out, and onFinished then tells the
 * owner. isPlaying is derived from the remaining time, so zeroing playTime is what ends a spin.
 */
using System;
using UnityEngine;

public class RouletteCrankUI : UIBase
{
    /// <summary>
    /// One visual slot: the icon, the name-and-count label, and an event badge that only the main
    /// slot can show.
    /// </summary>
    [System.Serializable]
    public class RouletteItemInfo
    {
        [SerializeField] private Unit.ItemUnitUI uint_Item;
        [SerializeField] private UILabel label_ItemValue;
        [SerializeField] private GameObject root_Event;
        [SerializeField] private UILabel label_EventDesc;

        /// <summary>
        /// The badge shows only when isMainSlot is set and GetEventInfoByType returns text.
        /// Otherwise root_Event is hidden, which also removes a badge left by an earlier fill.
        /// </summary>
        public void SetItemInfo(Roulette.eType type, ItemUnitEx itemInfo, bool isMainSlot)
        {
            if (null != this.uint_Item)
            {
                this.uint_Item.SetToolTip(null, false);
                this.uint_Item.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon42), false);
                this.uint_Item.Apply(new ItemUnit(itemInfo.itemID, 0), false);
            }

            UIUtil.SetLabel(this.label_ItemValue, Manage.Utility.GetItemName(itemInfo.itemID, itemInfo.itemCount, false));

            bool isEvent = false;
            if(isMainSlot)
            {
                string msgEventTime = GetEventInfoByType(type);
                if (false == string.IsNullOrEmpty(msgEventTime))
                {
                    isEvent = true;
                    UIUtil.SetLabel(this.label_EventDesc, msgEventTime);
                }
            }
            UIUtil.SetActive(this.root_Event, isEvent);
        }

        /// <summary>
        /// Returns null unless the manager's current event type is PROBABILITY and the rate for
        /// this roulette type is above zero.
        /// </summary>
        private string GetEventInfoByType(Roulette.eType type)
        {
            if (Roulette.eEventType.PROBABILITY != Singleton<RouletteManager>.Inst.GetRouletteEventType())
            {
                return null;
            }

            float rouletteEventRate = Singleton<RouletteManager>.Inst.GetRouletteEventRate(type);
            if (rouletteEventRate <= 0f)
            {
                return null;
            }

            // A rate that comes out whole after scaling by 100 prints in default format, otherwise
            // with one decimal. For example, 2 gives 200 % 100 = 0 and prints 2, while 1.5 gives
            // 150 % 100 = 50 and prints as F1.
            string pct = ((rouletteEventRate * 100f) % 100 == 0.0f) ? rouletteEventRate.ToString() : rouletteEventRate.ToString("F1");
            return Manage.Utility.GetStringFormat(936130, new object[] { pct });
        }
    }

    //----------------------------------------------------------------------------------------------------------------//

    // UI.
    [Separator("TitleTip")]
    [SerializeField] private UILabel label_Title;               // 소형박스의 제목.

    [Separator("Gamble Crank")]
    [SerializeField] private RouletteItemInfo[] group_ItemList; // 슬롯5, 8개.
    [SerializeField] private GameObject ui_Eff_RouletteIdle;
    [SerializeField] private GameObject ui_Eff_RoulettePlay;
    [SerializeField] private GameObject ui_Eff_RouletteSpin;

    //----------------------------------------------------------------------------------------------------------------//

    public float playTime
    {
        get;
        private set;
    }

    public bool isPlaying
    {
        get { return 0 < this.playTime ? true : false; }
    }

    //----------------------------------------------------------------------------------------------------------------//

    private Roulette.eType rouletteType
    {
        get;
        set;
    }

    private RouletteManager rouletteMgr
    {
        get { return Singleton<RouletteManager>.Inst; }
    }

    //----------------------------------------------------------------------------------------------------------------//

    public Action onFinished = null;

    //----------------------------------------------------------------------------------------------------------------//

    public override void Init()
    {
        base.Init();

        // Effect.
        EffectAniCheck check = GameObjectUtil.FindChildComponentByName<EffectAniCheck>(this.ui_Eff_RouletteSpin.transform, "Roulette_UI");
        // When present, the spin effect's animation event ends the spin through OnFinished.
        // Existing handlers are cleared first, so a repeated Init does not stack calls.
        if (null != check)
        {
            check.onEvent.Clear();
            check.AddEvent(new EventDelegate(OnFinished));
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns true while a spin is running.
    /// </summary>
    public override bool Shuts()
    {
        return this.isPlaying;
    }

    private void Update()
    {
        // Counts playTime down each frame. Reaching zero ends the spin even if the animation event
        // never fires.
        if (this.isPlaying)
        {
            this.playTime -= Time.deltaTime;

            if (this.playTime <= 0.0f)
            {
                this.OnFinished();
            }
        }
    }

    public void Apply(Roulette.eType type)
    {
        this.rouletteType = type;

        this.SetTitle();
        this.SetItemList(false);
        this.SetAnimation(false);
    }

    public void Refresh()
    {
        this.SetTitle();
    }

    private void SetTitle()
    {
        int stringKey = 936123;
        // The default key applies to any type not handled below. Gold switches title while free
        // spins remain.
        switch (this.rouletteType)
        {
            // 골드.
            case Roulette.eType.GOLD:
                {
                    if (0 < this.rouletteMgr.freeRouletteCount)
                    {
                        stringKey = 936121;
                    }
                    else
                    {
                        stringKey = 936123;
                    }
                }
                break;

            // 다이아.
            case Roulette.eType.CASH:
                {
                    stringKey = 936122;
                }
                break;
        }

        UIUtil.SetLabel(this.label_Title, stringKey);
    }


    /// <summary>
    /// With bResultShuffle set, each visual slot shows a shifted data item. The event badge follows
    /// data item 0 wherever it lands, because the main-slot test uses the data index.
    /// </summary>
    private void SetItemList(bool bResultShuffle, int slotIndex = 0)
    {
        // 돌림판 모든 아이템.
        Roulette.RouletteData data = rouletteMgr.GetRouletteData(this.rouletteType);
        if (data == null)
        {
            return;
        }

        var iCount = data.items.Length;
        for (var i = 0; i < iCount; i++)
        {
            var index = i;

            // 돌림판 섞기.
            if (bResultShuffle)
            {
                index += slotIndex;
                index += 5;
                // Visual slot i shows item (i + slotIndex + 5) % 8. For slotIndex 3, slot 0 shows
                // item 0; for slotIndex 0, slot 0 shows item 5. The formula assumes 8 data items
                // and at least items.Length entries in group_ItemList.
                index = index % 8;
            }

            if (null != data.items[index])
            {
                RouletteCrankUI.RouletteItemInfo itemInfo = this.group_ItemList[i];
                if (itemInfo != null)
                {
                    itemInfo.SetItemInfo(this.rouletteType, data.items[index], (index == 0)? true : false);
                }
            }
        }
    }

    private void SetAnimation(bool bPlay)
    {
        // Playing starts the animation with the start sound; stopping only turns off autoplay. The
        // idle and play effect objects swap in either case.
        Animation animation = this.ui_Eff_RouletteSpin.GetComponent<Animation>();
        if(null != animation)
        {
            if(bPlay)
            {
                AppSound.PlayUISound(UIEffectSound.Roulette_Start, true);
                animation.playAutomatically = true;
                animation.Play();
            }
            else
            {
                animation.playAutomatically = false;
            }
        }

        this.ui_Eff_RouletteIdle.SetActive(!bPlay);
        this.ui_Eff_RoulettePlay.SetActive(bPlay);
    }

    public void Action(int slotIndex)
    {
        // 이펙트 실행.
        this.playTime = 10.0f;
        // playTime is set to 10 seconds just above, so Update ends the spin by then at the latest.
        // The animation then starts and the slots are shifted for the result.
        this.SetAnimation(true);
        this.SetItemList(true, slotIndex);
    }

    private void OnFinished()
    {
        // Zeroing playTime first makes isPlaying false, so Update cannot call this again for the
        // same spin.
        this.playTime = 0.0f;
        this.SetAnimation(false);


        if (this.onFinished != null)
            this.onFinished();
    }
}
