/*
 * Runs the item exchange tab of the mail box. On entry it shows the exchange panel, wires the
 * panel's filter and exchange callbacks back into this scene, and requests exchange info from the
 * server. Apply and Refresh are public entry points that redraw the list from ItemExchangeManager
 * using the last chosen filter.
 */
using UnityEngine;
using Manage;

public class ItemExchangeScene : MailBoxSubScene
{
    private ItemExchangeUI uiItemExchange = null;
    /// <summary>
    /// Max is the value the panel maps its All choice to, so the first Apply lists every entry
    /// before any filter is picked.
    /// </summary>
    private ITEM_FILTER_TYPE itemfilter = ITEM_FILTER_TYPE.Max;

    public ItemExchangeScene(MailBoxScene root)
        : base(root, Type.Exchange)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(981052));

        // The callbacks are assigned before the info request goes out, so filter and exchange
        // actions work once rows are drawn.
        this.uiItemExchange = sceneUI.ActiveExchangeUI();
        this.uiItemExchange.onExchangeAction = this.OnExchangeAction;
        this.uiItemExchange.onFilterAction = this.OnFilterAction;

        sceneProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
    }

    public override void Exit()
    {
        this.uiItemExchange = null;

        // The field is already null here, so a late Refresh or Apply after Exit cannot reach the
        // hidden panel through this scene.
        sceneUI.InActiveExchangeUI();

        base.Exit();
    }

    public void Apply()
    {
		uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(itemfilter));
    }

    public void Refresh()
    {
        this.uiItemExchange.Refresh();
    }

    private void OnFilterAction(ITEM_FILTER_TYPE type)
    {
        this.itemfilter = type;
        this.uiItemExchange.Apply(Singleton<ItemExchangeManager>.Inst.Get(this.itemfilter));
    }

    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        // The first argument is 1 for an event exchange and 0 for any other type, followed by the
        // entry's exchange UID, the chosen count and its inventory ID.
        sceneProtocol.OnSend_R_ITEM_EXCHANGE((data.type == ItemExchangeData.Type.Evnet) ? (byte)1:(byte)0, data.ExchangeUID, count, data.InvenID);
    }
}
