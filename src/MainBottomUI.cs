/*
 * Bottom bar of the main screens, with a title, a left button, a rolling broadcast line, a notice
 * banner and a friend-invite button. The static Active call sets its mode, title, left-button
 * action and depth. Update polls three message managers every frame and plays at most one
 * broadcast and one notice at a time. The friend button opens an accept popup whose answer is sent
 * to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainBottomUI : UIBase {
	public enum Type {
		Default,
		Main,
	}

	#region Member Variable
	public UILabel			label_Title;
	public UILabel			label_Broadcast;
	public UILabel			label_MissionNotice;
	public UILabel			label_mission;
	public UILabel			label_friend;
	public UISprite			sprite_Tutorial;
	public GameObject		MissionNotice;
	public UIButtonEx		btn_Left;
	public UIButtonEx		btn_Friend;

	bool					m_bPlayBroadCast	= false;
	bool					m_bPlayMissionNotice = false;

	/// <summary>
	/// Panel depth captured in Start; -1 means it has not been captured yet. Active restores this
	/// depth whenever no explicit depth is passed, so an override lasts only until the next Active
	/// call without one.
	/// </summary>
	int defalutDepth = -1;
	#endregion

	void Start() {
		this.defalutDepth = this.GetComponent<UIPanel>().depth;
		UIUtil.SetLabel(label_mission, 936010);
		UIUtil.SetActive(MissionNotice, false);
	}

	#region Static Function
	/// <summary>
	/// Assumes main was set by MainUI.Initialize. The Type picks the left-button icon, and a null
	/// leftBtnAction makes the button fall back to AppMaster.OnBack.
	/// </summary>
	static public void Active(Type type = Type.Default, string title = "", Action leftBtnAction = null, int depth = -1) {
		switch (type) {
			case Type.Default:
				main.btn_Left.ChangeSprite("ICON_002");
				break;
			case Type.Main:
				main.btn_Left.ChangeSprite("MAIN_ICON_006");
				break;
		}

		main.label_Title.text	= title;
		main.SetActive(true);
		main.LeftBtnAction		= leftBtnAction;
		main.type				= type;

		//키패드활성화 상황에서 btn_Friend 활성화시 depth를 1단계높여야함.
		//아래로직에서 defaultDepth로 바꿔버리기때문에 여기서 체크해줌. 
		if(depth != -1 ) {
			main.GetComponent<UIPanel>().depth = depth;	
		} else if( main.defalutDepth != -1 ) {
			main.GetComponent<UIPanel>().depth = main.defalutDepth;
		}
	}
	static public void InActive() {
		if (main != null)
			main.SetActive(false);
	}

	static public void OnActiveFriendButton(bool bActive) {
		UIUtil.SetLabel(main.label_friend, 912239);
		main.btn_Friend.gameObject.SetActive(bActive);
	}
	#endregion

	#region Member Property
	static public			MainBottomUI		main			{ get; set; }

	public					Action				LeftBtnAction	{ get; private set; }
	public					Type				type			{ get; private set; }
	#endregion

	#region Life-Cycle
	void Update() {
		if (!m_bPlayBroadCast) {
			string broadCast = null;
			if( (broadCast = Singleton<BroadCastManager>.Inst.GetBroadCast()) != null ) {
				SetBroadCast( broadCast );
			}
		}

		// Mission and club notices share one flag and one banner. A mission notice started this
		// frame blocks the club check below until OnFinishMissionNotice clears the flag.
		if (!m_bPlayMissionNotice) {
			string broadCast = null;
			if ((broadCast = Singleton<MissionNoticeManager>.Inst.Get()) != null)
			{
				SetNotice(broadCast);
			}
		}

		if (!m_bPlayMissionNotice) {
			string broadCast = null;
			if ((broadCast = Singleton<ClubNoticeManager>.Inst.Get()) != null)
			{
				SetClubNotice(broadCast);
			}
		}

		if (this.type == Type.Main) {
            UIUtil.SetActive(this.sprite_Tutorial, !Singleton<TutorialManager>.Inst.IsComplete());
        }
		else
			UIUtil.SetActive(this.sprite_Tutorial, false);

    }
	
	void SetClubNotice(string text) {
        UIUtil.SetLabel( label_mission, 970001 );
        // Text that is empty but not null only clears the label and leaves the flag false, so
        // polling continues on the next frame.
        if (string.IsNullOrEmpty(text))
        {
            UIUtil.SetLabel(label_MissionNotice, string.Empty);
        }
        else
        {
            MissionNotice.gameObject.SetActive(true);
            UIUtil.SetLabel(label_MissionNotice, text);
            m_bPlayMissionNotice = true;
            MissionNotice.GetComponent<TweenPosition>().enabled = true;
            MissionNotice.GetComponent<TweenPosition>().ResetToBeginning();
        }
    }
	
	void SetNotice(string text) {
        UIUtil.SetLabel( label_mission, 936010 );
        if (string.IsNullOrEmpty(text))
        {
            UIUtil.SetLabel(label_MissionNotice, string.Empty);
        }
        else
        {
            MissionNotice.gameObject.SetActive(true);
            // Mission text is wrapped in localized format 936034, whereas club text is shown as it
            // is.
            UIUtil.SetLabel(label_MissionNotice, Manage.Utility.GetStringFormat(936034, new object[] { text }));
            m_bPlayMissionNotice = true;
            MissionNotice.GetComponent<TweenPosition>().enabled = true;
            MissionNotice.GetComponent<TweenPosition>().ResetToBeginning();
        }
    }

	void SetBroadCast(string text) {
		if (string.IsNullOrEmpty(text)) {
			UIUtil.SetLabel(label_Broadcast, string.Empty);
			return;
		}

		UIUtil.SetLabel(label_Broadcast, text);
		// The flag stops Update from fetching another broadcast until OnFinishBroadCast resets it;
		// the alpha tween restarts from its beginning for each message.
		m_bPlayBroadCast	= true;
		label_Broadcast.GetComponent<TweenAlpha>().enabled			= true;
		label_Broadcast.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	public void OnFinishBroadCast() {
		m_bPlayBroadCast	= false;
		UIUtil.SetLabel(label_Broadcast, string.Empty);
	}
	public void OnFinishMissionNotice() {
		m_bPlayMissionNotice = false;
		MissionNotice.gameObject.SetActive(false);
	}
	#endregion
	#region UI Event
	public void OnLeftClick() {
		if (LeftBtnAction != null)
			LeftBtnAction();
		else
			AppMaster.OnBack();
	}
	public void OnRightClick() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		GuideViewUI.Open();
	}

	public void OnClick_Friend() {
		var popup = FriendMatchAcceptBoxUI.Open(Singleton<VersusManager>.Inst.vsInvitation.userName, Singleton<VersusManager>.Inst.vsInvitation.TeamNo);
		popup.onConfirm = OnFriendInvite;
	}

	/// <summary>
	/// The recharter callback is cached in a static field, so the same delegate instance is reused
	/// on every open.
	/// </summary>
	static PlayerRecharterBoxUI.dgOnRecharterOK nd;
	public void OnFriendInvite(bool bInvite) {
		if (bInvite) {
			int count = 0;
			List<PlayerBase> list = null;
			// When this returns true, the invite stops here. A positive count shows a message;
			// otherwise the recharter box opens for the returned list. In both cases the friend
			// button stays visible.
			if (Manage.Utility.GetRecharterAllLineupPlayerList(5,out list, out count)) {
				if (0 < count) {
					// 계약만료한 선수가 출전선수에 편성되어있습니다.
					MessageUI.Active(912032, 3.0f);
					return;
				}
				PlayerRecharterBoxUI box = PlayerRecharterBoxUI.Open(list);
				if (null != box) {
					box.onRecharterOK = nd ?? (nd = DataGlobalProtocol.OnSend_R_TEAMCARD_RECHARTER);
				}
				return;
			}

			if (AppScene.sceneType == SceneType.VersusScene) {
				VersusScene scene = AppScene.scene as VersusScene;
				if (scene == null)
					return;

				// Joining is refused while a match result is showing. Otherwise the main menu
				// scene is loaded, and the join request below is still sent.
				if (scene.versusMgr.status == Versus.eStatus.FriendlyResult || scene.versusMgr.status == Versus.eStatus.MatchResult) {
					MessageUI.Active(911029, 3.0f);
					return;
				}

				AppScene.Load(SceneType.MainMenuScene);
			} else if (AppScene.sceneType == SceneType.SeasonScene) {
				SeasonScene scene = AppScene.scene as SeasonScene;
				if (scene == null)
					return;

				if(scene.seasonMgr.status == SeasonStatus.MatchResult) {
					MessageUI.Active(911029, 3.0f);
					return;
				}
			}

			// Reached after the scene checks pass, or from any other scene; the current friendly
			// roster is sent with the join request.
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_JOIN(Singleton<VersusManager>.Inst.vsFriendly.playRoster);
		} else {
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_EXERCISE_INVITE_DENY();
		}
		btn_Friend.gameObject.SetActive(false);
	}
	#endregion
}
