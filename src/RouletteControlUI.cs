/*
 * Keeps one play session for a roulette type and keeps the ticket count label and the two play
 * buttons in step with it. Apply sets the type and resets through Break. Active starts a session
 * when a ticket or a free gold spin is available, Action counts each spin, and Break ends the
 * session. Each of these ends by redrawing the label and buttons from the current ticket count.
 * The gamble screen reads isPlaying, isContinue, curPlayCount and maxPlayCount to decide whether
 * another spin follows.
 */
using UnityEngine;

public class RouletteControlUI : UIBase
{
    private RouletteManager rouletteMgr
    {
        get { return Singleton<RouletteManager>.Inst; }
    }

    private Roulette.eType rouletteType
    {
        get;
        set;
    }

    public int maxPlayCount
    {
        get;
        private set;
    }

    public int curPlayCount
    {
        get;
        private set;
    }

    /// <summary>
    /// Zero-based result slot for the latest spin. After the first Action, curPlayCount is 1, so
    /// this gives 0; before any Action it gives -1.
    /// </summary>
    public int getPlayIndex
    {
        get { return this.curPlayCount - 1; }
    }

    public bool isPlaying
    {
        get;
        private set;
    }

    public bool isContinue
    {
        get;
        private set;
    }

    /// <summary>
    /// True only for a gold roulette while the manager still reports free spins. It changes the
    /// single button's label and keeps the multi button disabled when idle.
    /// </summary>
    public bool isFreeActive
    {
        get { return (this.rouletteType == Roulette.eType.GOLD) && (0 < this.rouletteMgr.freeRouletteCount); }
    }

    // Component.
    [Separator("Info")]
    // Info
    [SerializeField] private UILabel label_TicketAmount;
    [SerializeField] private UISprite sprite_TicketIcon;

    // Button.
    [Separator("Button")]
    [SerializeField] private UIButton btn_once;
    [SerializeField] private UIButton btn_multi;

    [Separator]
    [SerializeField] private GameObject root_block;

    //--------------------------------------------------------------------------------------------------------------//
    //--------------------------------------------------------------------------------------------------------------//

    public override void Init()
    {
        UIUtil.SetActive(this.root_block, false);

        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Roulette.eType type)
    {
        this.rouletteType = type;

        // Break runs first, so a type change never keeps an earlier session's flags or its visible
        // root_block.
        this.Break();
        this.SetTicketIcon();
    }

    /// <summary>
    /// Returns true when a session starts. With no ticket and no free spin it asserts and returns
    /// false, leaving every state untouched.
    /// </summary>
    public bool Active(bool isContinue)
    {
        int ticketCount = Roulette.App.Utility.GetTicketCount(this.rouletteType);
        // A free gold spin is enough to start, even with zero tickets.
        if (0 < ticketCount || this.isFreeActive)
        {
            this.isPlaying = true;
            this.isContinue = isContinue;
            this.curPlayCount = 0;
            // Caps a continuous series at 10 spins or the ticket count, whichever is smaller: 25
            // tickets give 10, 3 give 3, and a free spin with 0 tickets gives 0.
            this.maxPlayCount = Mathf.Min(10, ticketCount);

            UIUtil.SetActive(this.root_block, true);

            this.Apply_Ticket(ticketCount);
            this.Apply_Button(ticketCount);

            return true;
        }
        else
        {
            App.Utility.Assert(false);
        }

        return false;
    }

    public void Action()
    {
        this.curPlayCount += 1;
        this.Refresh();
    }

    public void Break()
    {
        UIUtil.SetActive(this.root_block, false);

        this.isPlaying = false;
        this.isContinue = false;

        this.Refresh();
    }

    public void Refresh()
    {
        int ticketCount = Roulette.App.Utility.GetTicketCount(this.rouletteType);
        this.Apply_Ticket(ticketCount);
        this.Apply_Button(ticketCount);
    }

    private void Apply_Ticket(int ticketAmount)
    {
        UIUtil.SetLabel(this.label_TicketAmount, ticketAmount.ToString());
    }

    private void Apply_Button(int ticketAmount)
    {
        // While playing, only the button for the running mode stays enabled. When idle, the single
        // button is enabled and the multi button needs at least two tickets and no free spin.
        if (this.isPlaying)
        {
            this.Apply_OnceBtn(!this.isContinue);
            this.Apply_MultiBtn(this.isContinue);
        }
        else
        {
            this.Apply_OnceBtn(true);
            this.Apply_MultiBtn(!this.isFreeActive && (2 <= ticketAmount));
        }
    }

    private void Apply_OnceBtn(bool enable)
    {
        // The label key depends on whether a free gold spin is available; the colour follows the
        // enabled flag.
        int stringKey = this.isFreeActive ? 936113 : 936112;

        UIUtil.SetButton(this.btn_once, enable, stringKey, !enable ? CustomColor.Color_11 : CustomColor.Color_07);
    }

    private void Apply_MultiBtn(bool enable)
    {
        // During a continuous session the multi button shows progress formatted from curPlayCount
        // and maxPlayCount, such as 3 of 10, and keeps the enabled colour.
        if (this.isContinue && this.isPlaying)
        {
            int stringKey = 936114;
            string text = Manage.Utility.GetStringFormat(stringKey, new object[] { this.curPlayCount, this.maxPlayCount });

            UIUtil.SetButton(this.btn_multi, enable, text, CustomColor.Color_07);
        }
        else
        {
            int stringKey = 936127;
            UIUtil.SetButton(this.btn_multi, enable, stringKey, !enable ? CustomColor.Color_11 : CustomColor.Color_07);
        }
    }

    private void SetTicketIcon()
    {
        UIUtil.SetSprite(this.sprite_TicketIcon, Roulette.App.Utility.GetTicketIcon(this.rouletteType), true);
    }
}
