/*
 * Emoticon panel for versus play. Init fills a pooled grid with one GameEmoticonItem per table
 * entry and wires each click to OnSendEmoticon, which forwards the ID to the game interface.
 * Incoming emoticons arrive through the "OnShowEmoticon" delegate registered in Init and appear on
 * the offence or defence bubble texture. The isOn flag, read from the toggle in OnOpen, gates both
 * sending and showing. isShowing blocks sending while the local side's bubble is still visible.
 * Visibility follows game state through SetActive(StateType).
 */
using System.Collections.Generic;
using Manage;
using Unit;
using UnityEngine;
using Match;

public class GameEmoticonUI : UIBase, IGameStateUI {
	#region SerializeField
	[SerializeField] private GameObject prefab_Item;
	[SerializeField] private GameObject group_UnUsed;
	[SerializeField] private GameObject group_Emoticons;
	[SerializeField] private UIGrid grid_Object;
	[SerializeField] private UIToggle toggle_Button;
	[SerializeField] private UITexture texture_offence;
	[SerializeField] private UITexture texture_defence;

	[SerializeField] private StringUIs unit_Strings;
	#endregion

	#region DataMember
	private GameObjectPool goPool { get; set; }
	private List<GameEmoticonItem> lstItems { get; set; }
	private bool isOn { get; set; }

	private GameManager gameMgr {
		get { return Match.Instance.gameMgr; }
	}

	/// <summary>
	/// Checks the bubble of the side the local team plays: the offence texture when the attacking
	/// team is mine, otherwise the defence texture. A missing texture counts as not showing.
	/// </summary>
	private bool isShowing {
		get { return gameMgr.attackTeam.isMyTeam ? 
					(texture_offence != null && 
					 texture_offence.gameObject.activeSelf) : 
					(texture_defence != null && 
					 texture_defence.gameObject.activeSelf);
		}
	}

	#endregion

	#region UIBase
	public override void Init() {
		base.Init();
		if (goPool == null) {
			goPool = GameObjectPool.MakeComponent(gameObject, prefab_Item, 4, 4);
		}

		if(lstItems == null) {
			lstItems = new List<GameEmoticonItem>();
		}

		// Items are appended to lstItems on every Init call; Clear is what empties the list.
		var lst = VersusEmoticonTBL.GetDataList();
		if(lst != null) {
			for(int i = 0; i < lst.Count; i++) {
				var item = AddChild();
				if(item != null) {
					item.Apply(lst[i]);
					item.onClickItem = OnSendEmoticon;
					lstItems.Add(item);
				}
			}

			grid_Object.Reposition();
		}

		// Starts with the toggle on and runs OnOpen, so isOn and the two groups match it before
		// any emoticon is sent or shown.
		if(toggle_Button != null) {
			toggle_Button.value = true;
			OnOpen();
		}

		if(texture_offence != null) {
			UIUtil.SetActive(texture_offence, false);
		}
		if (texture_defence != null) {
			UIUtil.SetActive(texture_defence, false);
		}

		ApplyString();

		// The registered name must match the one the game interface raises. That path passes an
		// object array, which selects the object[] overload of OnShowEmoticon.
		gameMgr.gameInterface.AddDelegate("OnShowEmoticon", OnShowEmoticon);
	}

	public override void Clear() {
		if (lstItems != null) {
			lstItems.Clear();
			lstItems = null;
		}
		if (goPool != null) {
            // Returns the pooled objects under the grid before the pool reference is dropped.
            goPool.Remove(grid_Object.gameObject);
			goPool = null;
		}
		base.Clear();
	}


	public override void SetActive(bool value) {
		// Skips base.SetActive when the value is unchanged, so repeated state entries do not redo
		// activation.
		if (isActive == value) {
			return;
		}
		base.SetActive(value);
	}
	#endregion

	#region Public
	public void Reset() {
		if(texture_offence != null) {
			UIUtil.SetActive(texture_offence, false);
		}
		if (texture_defence != null) {
			UIUtil.SetActive(texture_defence, false);
		}
	}

	public void OnOpen() {
		if(toggle_Button != null) {
			isOn = toggle_Button.value;
		}
		if(group_UnUsed != null) {
			UIUtil.SetActive(group_UnUsed, !isOn);
		}
		if(group_Emoticons != null) {
			UIUtil.SetActive(group_Emoticons, isOn);
		}
	}

	/// <summary>
	/// Sends only when the panel is toggled on and the local side has no bubble up. The bool tells
	/// the receiver which bubble to use.
	/// </summary>
	public void OnSendEmoticon(int emoticonID) {
		if (isShowing)
			return;
		if (isOn == false)
			return;
		gameMgr.gameInterface.OnSendEmoticon(emoticonID, gameMgr.attackTeam.isMyTeam);
	}

	public void OnShowEmoticon(int ID, bool bOffence) {
		if (isOn == false)
			return;

		var data = VersusEmoticonTBL.GetData(ID);
		if (data == null)
			return;

		var tex = AssetLoader.LoadAsset<Texture2D>("Texture/Emoticon", data.spriteName);
		if (tex == null)
			return;

		// 2 × Time.timeScale is passed to InactiveTimer for the chosen bubble; for example, a
		// timeScale of 1.5 gives 3.
		var time = 2f * Time.timeScale;
		if(bOffence == true) {
			if(texture_offence != null) {
				UIUtil.SetTexture(texture_offence, tex);
				InactiveTimer.SetTime(texture_offence.gameObject, time);
				UIUtil.SetActive(texture_offence, true);
			}
		} else {
			if (texture_defence != null) {
				UIUtil.SetTexture(texture_defence, tex);
				InactiveTimer.SetTime(texture_defence.gameObject, time);
				UIUtil.SetActive(texture_defence, true);
			}
		}
	}

	public void OnShowEmoticon(object[] args) {
		// Expects exactly two elements, an int then a bool. Any other count is logged and ignored,
		// while wrong element types throw InvalidCastException from the unboxing casts.
		if (args == null || args.Length != 2) {
			Debug.LogErrorFormat("[ GAME EMOTICON ] NOT Parameter !! ");
			return;
		}
		var ID = (int)args[0];
		var bOffence = (bool)args[1];
		OnShowEmoticon(ID, bOffence);
	}
	#endregion

	#region Private
	private void ApplyString() {
		StringUIs.SetLabel(unit_Strings, 0, 910338);
	}

	private GameEmoticonItem AddChild() {
		if (grid_Object.gameObject == null) {
			return null;
		}

		var child = goPool.AddChild(grid_Object.gameObject);
		if (child == null) {
			return null;
		}
		return child.GetComponent<GameEmoticonItem>();
	}
	#endregion

	#region Game State UI
	public void OnEnter(StateType state) {
		SetActive(state);

		// Bubbles are cleared on entering PitchAndSteal, even though that state leaves the panel
		// inactive.
		if (state != StateType.PitchAndSteal)
			return;

		Reset();
	}


	public void OnUpdate(StateType state) {
	}


	public void OnExit(StateType state) {
	}


	/// <summary>
	/// The panel is visible only in Hit, Hold, Control and ControlEnd. Every other state hides it,
	/// including the explicitly listed ThrowWait and ChangeInning.
	/// </summary>
	public void SetActive(StateType state) {
		var isActive = false;
		switch (state) {
			case StateType.Hit:
			case StateType.Hold:
			case StateType.Control:
			case StateType.ControlEnd:
				isActive = true;
				break;
			case StateType.ThrowWait:
		    case StateType.ChangeInning:
				break;
			default:
				break;
		}
		SetActive(isActive);
	}
	#endregion
}
