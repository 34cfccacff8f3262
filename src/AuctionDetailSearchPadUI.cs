/// <summary>
/// Drives the position pad. Each key is stored at the index equal to its KeyType value, and every
/// press goes through OnClickPadKey before reaching onClickPad. The group keys All, All_P and All_B
/// exclude each other and light only themselves. The first single key pressed after a group key
/// clears the group toggles and reports (All, false) to the listener, then the key itself.
/// Deselecting a key when no key is left selected is turned into a press of All.
/// </summary>
public class AuctionDetailSearchPadUI : UIBase
{
	public PlayerPositionPadKeyUI[] padKeyUIs;

	public dgOnClickPadKey onClickPad;

	private bool isGroupKey;

	public override void Init()
	{
		base.Init();
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.All);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.All_P);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.All_B);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.FB);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.SB);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.TB);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.SS);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.C);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.DH);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.LF);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.CF);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.RF);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.SP);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.RP);
		this.InitPadKey(PlayerPositionPadKeyUI.KeyType.CP);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(dgOnClickPadKey onAction)
	{
		this.onClickPad = onAction;
		// This highlights only All and does not call onClickPad, so the listener has to set its
		// own initial selection.
		this.OnValuePadKey(PlayerPositionPadKeyUI.KeyType.All);
	}

	private void InitPadKey(PlayerPositionPadKeyUI.KeyType keyType)
	{
		App.Utility.Assert(null != this.padKeyUIs);
		App.Utility.Assert((int)keyType < this.padKeyUIs.Length);
		this.padKeyUIs[(int)keyType].Setting(keyType, new dgOnClickPadKey(this.OnClickPadKey));
	}

	private void OnClickPadKey(PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		// If no key reports isSelected when a key is switched off, the listener receives (All,
		// true) instead of (key, false).
		if (!value && this.IsNonSelected())
		{
			value = true;
			keyType = PlayerPositionPadKeyUI.KeyType.All;
		}
		if (value)
		{
			this.OnValuePadKey(keyType);
		}
		if (this.onClickPad != null)
		{
			this.onClickPad(keyType, value);
		}
	}

	private void OnValuePadKey(PlayerPositionPadKeyUI.KeyType keyType)
	{
		PlayerPositionPadKeyUI.KeyType keyType2 = keyType;
		switch (keyType2)
		{
		case PlayerPositionPadKeyUI.KeyType.All:
		case PlayerPositionPadKeyUI.KeyType.All_P:
		case PlayerPositionPadKeyUI.KeyType.All_B:
			this.isGroupKey = true;
			// Each key is switched on only if it is the pressed group key, so every other group
			// key and single key is switched off.
			foreach (PlayerPositionPadKeyUI current in this.padKeyUIs)
			{
				current.OnValuePad(current.keyType == keyType);
			}
			break;
		default:
			if (this.isGroupKey)
			{
				this.isGroupKey = false;
				this.SetToggleValue(PlayerPositionPadKeyUI.KeyType.All, false);
				this.SetToggleValue(PlayerPositionPadKeyUI.KeyType.All_P, false);
				this.SetToggleValue(PlayerPositionPadKeyUI.KeyType.All_B, false);
				if (this.onClickPad != null)
				{
					this.onClickPad(PlayerPositionPadKeyUI.KeyType.All, false);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Null entries count as unselected, and an empty array returns true.
	/// </summary>
	private bool IsNonSelected()
	{
		PlayerPositionPadKeyUI[] array = this.padKeyUIs;
		for (int i = 0; i < array.Length; i++)
		{
			PlayerPositionPadKeyUI playerPositionPadKeyUI = array[i];
			if (null != playerPositionPadKeyUI && playerPositionPadKeyUI.isSelected)
			{
				return false;
			}
		}
		return true;
	}

	private void SetToggleValue(PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		App.Utility.Assert(null != this.padKeyUIs);
		App.Utility.Assert((int)keyType < this.padKeyUIs.Length);
		this.padKeyUIs[(int)keyType].OnValuePad(value);
	}
}
