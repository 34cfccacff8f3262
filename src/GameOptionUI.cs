/*
 * Runs the in-game options panel, which has game-setting, sound-setting and pitching-guide tabs.
 * Each ConfigItem pairs a toggle, an optional slider and a thumb button. The private properties
 * read from and write to GameSetting, so every change is stored as soon as it is made. Init shows
 * the cheer-song row or the logo row depending on Config.isMLB and hooks slider drag-finished
 * events to a preview sound. OnOpen makes the panel visible and calls Apply, which opens the game
 * tab and copies the current settings into the controls. Toggle and slider handlers write the new
 * value, call AppSound.ApplySound, and then bring the other control of the same row back into
 * step.
 */
using UnityEngine;
using System.Collections;
using Bit32 = System.Int32;
using Manage;
using Match;
using Coroutine = System.Collections.IEnumerator;
using Unit;

public class GameOptionUI : UIBase
	, IGameStateUI
{
	[System.Serializable]
	public class ConfigItem {
		public GameObject	gameObject		= null;
		public UIToggleEx	toggle_Object	= null;
		public UISlider		slider_Object	= null;
		public UIButton		button_Thumbs	= null;

		public void Apply(bool bToggleValue, float sliderValue) {
			RefreshToggle (bToggleValue);
			RefreshSlide (sliderValue);
		}

		/// <summary>
		/// Sets the toggle, picks one of two label string IDs depending on on or off, and enables
		/// the thumb button only while the value is true.
		/// </summary>
		public void RefreshToggle(bool value)
		{
			if ( toggle_Object != null ) {
				toggle_Object.value = value;
				toggle_Object.textLabel.text = Manage.Utility.GetString( (value) ? 910061 : 910062 );
			}
			if (button_Thumbs != null) {
				button_Thumbs.isEnabled	= value;
			}
		}

		public void RefreshSlide(float value)
		{
			if (slider_Object != null) {
				slider_Object.value = value;
			}
		}

		public void SetActive(bool bActive)
		{
			if (gameObject != null) {
				UIUtil.SetActive (gameObject, bActive);
			}
		}
	}

	[SerializeField]	private GameFailTutorialUI			failTutorialUI		= null;

	[SerializeField]	private UIToggle					toggle_GameConfig		= null;
	[SerializeField]	private GameObject					group_GameConfig		= null;
	[SerializeField]	private GameObject					group_SoundConfig		= null;
	[SerializeField]	private GameObject                  group_PitchingGuide      = null;


    [SerializeField]	private UIGrid						grid_Games			= null;
	[SerializeField]	private ConfigItem					item_Vibrate		= null;
	[SerializeField]	private ConfigItem					item_AutoThrow		= null;
	[SerializeField]	private ConfigItem					item_AutoRun		= null;


	[SerializeField]	private UIGrid						grid_Sounds			= null;
	[SerializeField]	private ConfigItem					item_BGM			= null;
	[SerializeField]	private ConfigItem					item_Effect			= null;
	[SerializeField]	private ConfigItem					item_Commantary		= null;
	[SerializeField]	private ConfigItem					item_CheerSong		= null;
	[SerializeField]	private ConfigItem					item_Logo			= null;

	[SerializeField]	private SmallBoxBaseFrameUI frame_Box		= null;
	[SerializeField]	private StringUIs					unit_strings		= null;

	private GameManager				gameMgr				{ get { return Instance.gameMgr;			} }

	/// <summary>
	/// The setter goes through GameSetting.UpdateSetting, so assigning this property saves the
	/// choice and does not only change the UI.
	/// </summary>
	private bool					isVibrate
	{
		get {			return GameSetting.IsVibrate;						}
		set {			GameSetting.UpdateSetting( SettingType.Vivrate, value );	}
	}

	private bool					isAutoThrow
	{
		get {			return GameSetting.IsPlayOptionAutoThrow;						}
		set {			GameSetting.UpdateSetting( SettingType.PlayOptionAutoThrow, value );	}
	}

	private bool					isAutoRun
	{
		get {			return GameSetting.IsPlayOptionAutoRunning;						}
		set {			GameSetting.UpdateSetting( SettingType.PlayOptionAutoRunning, value );	}
	}


	private float					BGMVolume
	{
		get {			return GameSetting.fVolume_BGM;							}
		set {			GameSetting.UpdateSetting( SettingType.Volume_BGM, value );	}
	}

	/// <summary>
	/// A sound counts as on whenever its volume is above zero. For example, 0.3 gives true and 0
	/// gives false, and this drives the toggle state in Apply.
	/// </summary>
	private bool					isBGM
	{
		get {			return ( 0f < BGMVolume ) ? true : false;			}
	}


	private float					EffectVolume
	{
		get {			return GameSetting.fVolume_EFFECT;							}
		set {			GameSetting.UpdateSetting( SettingType.Volume_EFFECT, value );	}
	}

	private bool					isEffect
	{
		get {			return ( 0f < EffectVolume ) ? true : false;			}
	}


	private float					CommantVolume
	{
		get {			return GameSetting.fVolume_COMMENTARY;							}
		set {			GameSetting.UpdateSetting( SettingType.Volume_COMMENTARY, value );	}
	}

	private bool					isCommant
	{
		get {			return ( 0f < CommantVolume ) ? true : false;			}
	}


	private float					CheerVolume
	{
		get {			return GameSetting.fVolume_CHEERSONG;							}
		set {			GameSetting.UpdateSetting( SettingType.Volume_CHEERSONG, value );	}
	}

	private bool					isCheer
	{
		get {			return ( 0f < CheerVolume ) ? true : false;			}
	}


	private Bit32Flag				soundFlag			= new Bit32Flag();
		
	#region Create / Destroy

	/// <summary>
	/// The cheer-song and logo rows never show together, since each one follows Config.isMLB the
	/// opposite way. The sound grid is repositioned afterwards so the remaining rows are laid out
	/// again.
	/// </summary>
	public override void Init()
	{
		base.Init ();

		if (item_CheerSong != null) {
			item_CheerSong.SetActive (!Config.isMLB);
		}
        if (item_Logo != null)
        {
            item_Logo.SetActive(Config.isMLB);
        }

        if (grid_Sounds != null) {
			grid_Sounds.Reposition ();
		}

		// ApplySound adds drag-finished handlers and reads each sound item's slider without null
		// checks.
		ApplySound ();
		ApplyStrings ();
	}

	/// <summary>
	/// Closing through Shuts only hides the panel, and it always reports true.
	/// </summary>
	public override bool Shuts ()
	{
		OnClose ();
		return true;
	}

	#endregion

	#region GameOptionUI

	/// <summary>
	/// Forces the game-config tab on before filling the rows, so the panel always opens on that
	/// tab. The game rows have no volume and pass 0 for the slider.
	/// </summary>
	public void Apply()
	{
		toggle_GameConfig.value = true;
		OnClickGameConfigToggle ();

		if (item_Vibrate != null) {
			item_Vibrate.Apply(isVibrate, 0);
		}

		if (item_AutoThrow != null) {
			item_AutoThrow.Apply(isAutoThrow, 0);
		}

		if (item_AutoRun != null) {
			item_AutoRun.Apply(isAutoRun, 0);
		}

		if (item_BGM != null) {
			item_BGM.Apply(isBGM, BGMVolume);
		}

		if (item_Effect != null) {
			item_Effect.Apply(isEffect, EffectVolume);
		}

		if (item_Commantary != null) {
			item_Commantary.Apply(isCommant, CommantVolume);
		}

		if (item_CheerSong != null) {
			item_CheerSong.Apply(isCheer, CheerVolume);
		}
	}

	/// <summary>
	/// Each handler plays a preview at the matching volume once the user releases that slider.
	/// </summary>
	private void ApplySound()
	{
		item_BGM.slider_Object.onDragFinished		+= OnSlideSoundBGM;
		item_Effect.slider_Object.onDragFinished	+= OnSlideSoundEffect;
		item_Commantary.slider_Object.onDragFinished += OnSlideSoundCommant;
		item_CheerSong.slider_Object.onDragFinished	+= OnSlideSoundCheer;
	}

	#endregion

	/// <summary>
	/// Fills the static labels by index from string IDs. The index order must match the entries set
	/// up on unit_strings.
	/// </summary>
	private void ApplyStrings()
	{
        //ゲーム設定
        StringUIs.SetLabel(unit_strings,  0, 910054);
        StringUIs.SetLabel(unit_strings,  1, 910055);
        StringUIs.SetLabel(unit_strings,  2, 910346);
        StringUIs.SetLabel(unit_strings,  3, 910051);
        StringUIs.SetLabel(unit_strings,  4, 910321);

        //音響設定
        StringUIs.SetLabel(unit_strings,  5, 910052);
        StringUIs.SetLabel(unit_strings,  6, 910307);
        StringUIs.SetLabel(unit_strings,  7, 910053);
        StringUIs.SetLabel(unit_strings,  8, 910308);

        //　チアソング
        StringUIs.SetLabel(unit_strings,  9, 910056);
        StringUIs.SetLabel(unit_strings, 10, 910057);
        StringUIs.SetLabel(unit_strings, 11, 910058);
        StringUIs.SetLabel(unit_strings, 12, 910059);

        StringUIs.SetLabel(unit_strings, 13, 910038);
        StringUIs.SetLabel(unit_strings, 14, 910309);
	}

	#region OnClick Open / Close

	/// <summary>
	/// SetActive runs before Apply so the controls are filled while the panel is visible.
	/// </summary>
	public void OnOpen()
	{
		SetActive (true);

		Apply ();
	}

	public void OnClose()
	{
		//終了
		SetActive (false);
	}

	#endregion

	#region OnClick ValueChanged

	/// <summary>
	/// Copies the toggle into the stored setting, then redraws the row. When vibration ends up on,
	/// the device vibrates once as feedback.
	/// </summary>
	public void OnClickVibration()
	{
		if (item_Vibrate != null && item_Vibrate.toggle_Object != null) {
			isVibrate = item_Vibrate.toggle_Object.value;
			item_Vibrate.RefreshToggle( isVibrate );
		}

		if (isVibrate) {
			GameSetting.PlayVibrate ();
		}
	}

	public void OnClickAutoThrow()
	{
		if (item_AutoThrow != null && item_AutoThrow.toggle_Object != null) {
			isAutoThrow = item_AutoThrow.toggle_Object.value;
			item_AutoThrow.RefreshToggle( isAutoThrow );
		}
	}


	public void OnClickAutoRun()
	{
		if (item_AutoRun != null && item_AutoRun.toggle_Object != null) {
			isAutoRun = item_AutoRun.toggle_Object.value;
			item_AutoRun.RefreshToggle( isAutoRun );
		}
	}


	/// <summary>
	/// Turning the toggle on sets the volume to 0.5, and turning it off sets 0. AppSound.ApplySound
	/// runs after the stored value changes, and the slider is then moved to match. The effect,
	/// commentary and cheer-song handlers below follow the same pattern.
	/// </summary>
	public void OnClickBGM()
	{
		if (item_BGM == null) {
			return;
		}
		if (item_BGM.toggle_Object != null) {
			BGMVolume = (item_BGM.toggle_Object.value) ? 0.5f : 0.0f;
			AppSound.ApplySound ();
			item_BGM.RefreshToggle (item_BGM.toggle_Object.value);
			item_BGM.RefreshSlide (BGMVolume);
		}
	}

	public void OnClickEffect()
	{
		if (item_Effect == null) {
			return;
		}
		if (item_Effect.toggle_Object != null) {
			EffectVolume = (item_Effect.toggle_Object.value) ? 0.5f : 0.0f;
			AppSound.ApplySound ();
			item_Effect.RefreshToggle(item_Effect.toggle_Object.value);
			item_Effect.RefreshSlide( EffectVolume );
		}
	}

	public void OnClickCommantary()
	{
		if (item_Commantary == null) {
			return;
		}
		if (item_Commantary.toggle_Object != null) {
			CommantVolume = (item_Commantary.toggle_Object.value) ? 0.5f : 0.0f;
			AppSound.ApplySound ();
			item_Commantary.RefreshToggle(item_Commantary.toggle_Object.value);
			item_Commantary.RefreshSlide( CommantVolume );
		}
	}

	public void OnClickCheerSong()
	{
		if (item_CheerSong == null) {
			return;
		}
		if (item_CheerSong.toggle_Object != null) {
			CheerVolume = (item_CheerSong.toggle_Object.value) ? 0.5f : 0.0f;
			AppSound.ApplySound ();
			item_CheerSong.RefreshToggle(item_CheerSong.toggle_Object.value);
			item_CheerSong.RefreshSlide( CheerVolume );
		}
	}

	#endregion

	#region OnLide

	/// <summary>
	/// Stores the slider position as the volume and sets the toggle on when that value is above
	/// zero, so dragging to zero shows the sound as off.
	/// </summary>
	public void OnSlideBGM()
	{
		if (item_BGM == null) {
			return;
		}
		if (item_BGM.slider_Object != null) {
			BGMVolume = item_BGM.slider_Object.value;
			AppSound.ApplySound ();
			item_BGM.RefreshToggle( (0f < item_BGM.slider_Object.value) ? true : false);
		}
	}

	public void OnSlideEffect()
	{
		if (item_Effect == null) {
			return;
		}
		if (item_Effect.slider_Object != null) {
			EffectVolume = item_Effect.slider_Object.value;
			AppSound.ApplySound ();
			item_Effect.RefreshToggle( (0f < item_Effect.slider_Object.value) ? true : false);
		}
	}

	public void OnSlideCommantary()
	{
		if (item_Commantary == null) {
			return;
		}
		if (item_Commantary.slider_Object != null) {
			CommantVolume = item_Commantary.slider_Object.value;
			AppSound.ApplySound ();
			item_Commantary.RefreshToggle( (0f < item_Commantary.slider_Object.value) ? true : false);
		}
	}

	public void OnSlideCheerSong()
	{
		if (item_CheerSong == null) {
			return;
		}
		if (item_CheerSong.slider_Object != null) {
			CheerVolume = item_CheerSong.slider_Object.value;
			AppSound.ApplySound ();
			item_CheerSong.RefreshToggle( (0f < item_CheerSong.slider_Object.value) ? true : false);
		}
	}

	public void OnSlideSoundBGM()			{				OnSlideSound( BGMVolume );			}
	public void OnSlideSoundEffect()		{				OnSlideSound( EffectVolume );		}
	public void OnSlideSoundCommant()		{				OnSlideSound( CommantVolume );		}
	public void OnSlideSoundCheer()			{				OnSlideSound( CheerVolume );		}

	/// <summary>
	/// Plays the UI Ok sound at the given volume so the user hears the level just chosen.
	/// </summary>
	private void OnSlideSound( float volume )
	{
		AppSound.PlayUISound (UIEffectSound.Ok, volume, true, 0f, 0f);
	}

	#endregion

	/// <summary>
	/// Shows the game-config group and hides the sound and pitching-guide groups.
	/// </summary>
	public void OnClickGameConfigToggle()
	{
		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_GameConfig, true);
		}

		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_SoundConfig, false);
        }
		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_PitchingGuide, false);
		}
	}

	public void OnClickSoundConfigToggle()
	{
		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_GameConfig, false);
		}

		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_SoundConfig, true);
		}

		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_PitchingGuide, false);
		}
	}

	/// <summary>
	/// Along with switching tabs, this asks failTutorialUI to fill its content whenever the
	/// pitching-guide tab is chosen.
	/// </summary>
	public void OnClickPitchingGuideToggle()
	{
		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_GameConfig, false);
		}

		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_SoundConfig, false);
		}

		if( null != group_GameConfig )
        {
			UIUtil.SetActive(group_PitchingGuide, true);
		}

		if( null != failTutorialUI)
		{
			failTutorialUI.Apply();
		}
	}

    #region

    public void OnEnter(StateType state)
	{
		SetActive (state);

		if( !isActive ){
			return;
		}
	}

	public void OnUpdate(StateType state)
	{
	}

	public void OnExit(StateType state)
	{
	}

	/// <summary>
	/// Every state passes false, so game state changes only ever hide this panel. It is shown
	/// through OnOpen.
	/// </summary>
	public void SetActive(StateType state)
	{
		bool bActive = false;
		SetActive (bActive);
	}
	#endregion
}
