using System;
using UnityEngine;

/// <summary>선수 장비 장착</summary>
public class EquipmentEquipSelectStepUI : UIBase, IState
{
	public dgOnUIEvent onOnEquip;
	public dgOnUIEvent onUnEquip;
	public dgOnUIEvent onEquipDelete;

	public Action<PlayerEquipManage.StepType> onChangeStep;
	public Action<EquipBase> onSelectEquip; //EquipBase
	public Action<int> onSelectPlayerEquip; //int
	public Action onEquipExpUp;     //강화 버튼 클릭
	public Action onEquipTranscend; //초월 버튼 클릭
	public Action onEquipDetail;    //상세 버튼 클릭

    public Action onEquipCancel;

    public EquipmentEquipSelectPlayerInfoUI uiPlayerInfo;   //선수정보 ui
	public EquipmentEquipSelectEquipListUI  uiEquipList;    //장비리스트 ui

    public EquipSetOnOffUI uiSetOnOff;

    private bool isSetEquip;
    private bool isSetOn;
    
    [SerializeField] UIButtonEx buttonEx_OnShopMove;

    [SerializeField] private UIButtonEx buttonEx_UnEquip;
	[SerializeField] private UIButtonEx buttonEx_EquipDelete;
	[SerializeField] private UIButtonEx buttonEx_OnEquip;

    public dgOnUIEvent onEnterEvent;
    public EquipmentEquipSelectStepUI() { }

    /// <summary>
    /// Child panels are initialised before their callbacks are wired, and the set toggle starts off
    /// on every Init.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiPlayerInfo) {
            uiPlayerInfo.Init();
            uiPlayerInfo.onPlayerEquip   = OnSelectPlayerEquip;
            uiPlayerInfo.onEquipExpUp    = OnEquipExpUp;
            uiPlayerInfo.onEquipTranscend= OnEquipTranscend;
            uiPlayerInfo.onEquipDetail   = OnEquipDetail;
            uiPlayerInfo.onUnEquip       = UnEquip;
            uiPlayerInfo.onEquipCancel   = OnEquipCancel;

        }

        if (null != uiEquipList) {
            uiEquipList.Init();
            uiEquipList.onEquipSelect = OnSelectEquip;
        }
        
        if (uiSetOnOff != null) {
            uiSetOnOff.Init();
            // Only the toggle flag is reset here; the set panel itself is first filled in
            // ApplySetOnOff.
            OnSetOnOff(false);
        }
        
        SetStaticUI();
    }

    private void SetStaticUI() {
        UIUtil.SetLabel(transform, "Label_EquipDelete", 929132);
        UIUtil.SetLabel(transform, "Label_PlayerChange", 929133);
        UIUtil.SetLabel(transform, "Label_UnEquipName", 929134);
        UIUtil.SetLabel(transform, "Label_OnEquip", 929135);
        
        UIUtil.SetButton(buttonEx_OnShopMove, true, 925257);
    }

    /// <summary>
    /// Unequip is offered only while a slot item is selected, and delete and equip only when
    /// isEQData is set.
    /// </summary>
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerInfo.SetSelected(setInfo);
        uiEquipList.SetSelected(setInfo);

        UIUtil.SetButton(buttonEx_UnEquip, setInfo.isEquipModeItem);
        UIUtil.SetButton(buttonEx_EquipDelete, setInfo.isEQData);
        UIUtil.SetButton(buttonEx_OnEquip, setInfo.isEQData);
        
        ApplySetOnOff(setInfo);
    }

    /// <summary>
    /// Order matters: any open list box is closed before the list is rebuilt, and selection is
    /// applied only after both panels hold the new data.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, System.Collections.Generic.List<EquipBase> lstData)
    {
        uiEquipList.OnCloseBox();

        ApplyPlayerInfo(setInfo);
        ApplyEquipList(setInfo, lstData);
        SetSelected(setInfo);
        
        // SetSelected already calls ApplySetOnOff, so this second call repeats it with the same
        // setInfo.
        ApplySetOnOff(setInfo);
    }

    public void ApplyPlayerInfo(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiPlayerInfo) {
            uiPlayerInfo.Apply(setInfo);
        }
    }

    public void ApplyEquipList(PlayerEquipManage.SetInfo setInfo, System.Collections.Generic.List<EquipBase> lstData)
    {
        UIUtil.SetActive(buttonEx_OnShopMove, true);
        
        if (null != uiEquipList) {
            uiEquipList.Apply(setInfo, lstData);
        }
    }
    
    /// <summary>
    /// The toggle stays on only while the player has a set (isSetEquip) and the user had it on, so
    /// losing the set turns it off.
    /// </summary>
    public void ApplySetOnOff(PlayerEquipManage.SetInfo setInfo) {
        isSetEquip = setInfo.isSetEquip;
        // uiSetOnOff is used without a null check here, unlike Init and the detail methods.
        uiSetOnOff.Apply(setInfo.selPlayer);
        OnSetOnOff(isSetEquip && isSetOn);
    }
    
    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        ApplyPlayerInfo(setInfo);
        uiEquipList.RefreshSort(setInfo);
    }

    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        ApplyPlayerInfo(setInfo);
        uiEquipList.RefreshFilter(setInfo);
    }

    private void OnSelectEquip(EquipBase eqListData)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
        onSelectEquip?.Invoke(eqListData);
    }

	/// <summary>
	/// No sound here, unlike the other handlers.
	/// </summary>
	private void OnSelectPlayerEquip(int itemID)
    {
		onSelectPlayerEquip?.Invoke(itemID);
	}

	private void OnEquipExpUp()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onEquipExpUp?.Invoke();
	}

	private void OnEquipTranscend()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onEquipTranscend?.Invoke();
	}

	private void OnEquipDetail()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onEquipDetail?.Invoke();
	}

	private void OnEquipCancel()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onEquipCancel?.Invoke();
	}

	public void OnShopMove()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ShopPopUp.Open(3, 1);
	}

	public void OnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onOnEquip?.Invoke();
	}

	public void UnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onUnEquip?.Invoke();
	}

	public void OnClickDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onEquipDelete?.Invoke();
	}

	public void OnClickChangeStep()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
        onChangeStep?.Invoke(PlayerEquipManage.StepType.PlayerSelect);
    }
    
    public void OnClickSetOnOff() {

        // With no set equipped a message is shown instead of toggling, so isSetOn cannot become
        // true.
        if (!isSetEquip) {
            MessageUI.Active(932126, 1.5f, true, false, null, true);
            return;
        }
        
        OnSetOnOff(!isSetOn);
    }
    
    public void OnSetDetailOn() {
        if(uiSetOnOff != null)
            uiSetOnOff.OnSetDetailOn();
    }
        

    public void OnSetDetailOff() {
        if (uiSetOnOff != null)
            uiSetOnOff.OnSetDetailOff();
    }

    private void OnSetOnOff(bool bActive)
    {
        isSetOn = bActive;
    }

    /// <summary>
    /// IState entry: the step becomes visible before listeners of onEnterEvent run.
    /// </summary>
    public void Enter()
    {
        SetActive(true);

        onEnterEvent?.Invoke();
    }

    public void Execute() { }

    public void Exit()
    {
        SetActive(false);
    }
}
