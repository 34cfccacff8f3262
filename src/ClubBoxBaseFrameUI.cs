/*
 * Wraps a dialog frame whose visual parts live in prefabs loaded from Resources at runtime. On
 * Awake it instantiates the box frame and attaches it under this object. It hands the frame the
 * serialized close, OK and cancel delegates, then applies the title and the button mode. When
 * isUseTab is set it also builds a tab strip and registers each tab's event and name by index.
 * Every public setter forwards to the instantiated frames and does nothing while a frame is
 * missing, so calls made before Awake have no effect.
 */
using UnityEngine;

public class ClubBoxBaseFrameUI : MonoBehaviour
{ 
	#region Member Variables
	/// <summary>
	/// Both frame references are created once by Load and cleared in OnDestroy; every setter tests
	/// them for null before use.
	/// </summary>
	ClubBoxBaseFrameRC boxRC;                       // 컴포넌트(RC) 모음 클래스.
	ClubBoxTabFrameRC  tabRC;
	
	#region BoxUI						// 기본 UI
	[Header("BoxUI")]
	[SerializeField] int titleStringID;
	[SerializeField] EventDelegate onClose;
	[SerializeField] EventDelegate onOk;
	[SerializeField] EventDelegate onCancel;
	
	/// <summary>
	/// Applied once in Load through ChangeMode; call ChangeMode later to switch the visible button
	/// group.
	/// </summary>
	[SerializeField] Mode boxMode = Mode.TwoButton;	// UI 종류 선택.	
	#endregion
	
	#region TabUI						// Tab UI
	[Header("TabUI")]	
	[SerializeField] bool     isUseTab;	
	/// <summary>
	/// Passed to the tab frame, which shows only its first tabCount tab items and hides the rest.
	/// </summary>
	[SerializeField] int      tabCount;
	
	/// <summary>
	/// Entry i goes to tab i; entries at or beyond the number of tab items found in the prefab are
	/// ignored by the tab frame's range check.
	/// </summary>
	[SerializeField] EventDelegate[] onTabs; 
	[SerializeField] int[]           tabNameIDs;
	#endregion
	
	public enum Mode
	{
		OneButton,	// 닫기 버튼
		TwoButton,	// 확인, 취소 버튼
		NotButton	// 버튼 없음
	};
	#endregion
	
	#region Member Function
	void Awake()
	{
		Load();
	}
	
	// 초기화.
	void Load()
	{
		// The null guards mean each prefab is instantiated at most once per component, even if
		// Load runs again.
		if(this.boxRC == null)
		{
			GameObject prefab = (GameObject)Resources.Load("BoxUI/ClubBoxBaseFrameRC");					// 박스 프리팹 가져옴.
			this.boxRC = Instantiate(prefab).GetComponent<ClubBoxBaseFrameRC>();	// Instantiate.
			GameObjectUtil.AttachObject(this.gameObject, this.boxRC.gameObject);										// 오브젝트 붙이기.
			
			this.boxRC.Load();
			// The frame holds these delegate references itself, so reassigning the fields here
			// after Load does not update it.
			this.boxRC.onClose  = this.onClose;
			this.boxRC.onOk     = this.onOk;
			this.boxRC.onCancel = this.onCancel;
			
			// Setting.
			SetTitle(this.titleStringID);	
			ChangeMode(this.boxMode);
		}
		// The tab frame is built only when isUseTab is on; with it off, tabRC stays null and every
		// tab method returns without effect.
		if(isUseTab && this.tabRC == null)
		{
			GameObject prefab = (GameObject)Resources.Load("BoxUI/ClubBoxTabFrameRC");				  // 탭 박스 프리팹 가져옴.
			this.tabRC = Instantiate(prefab).GetComponent<ClubBoxTabFrameRC>();	// Instantiate.
			GameObjectUtil.AttachObject(this.gameObject, this.tabRC.gameObject);										// 오브젝트 붙이기.
			
			// Must run before the loops below: it fills the tab list that RegistTabEvent and
			// SetTabName index into, and shows only tabCount items.
			this.tabRC.Load(this.tabCount);
			
			// Register Event.
			if(this.onTabs != null)
			{
				for (int i=0; i<this.onTabs.Length; ++i)
				{
					RegistTabEvent(i, this.onTabs[i]);
				}
			}
			
			// Name Set.
			if(this.tabNameIDs != null)
			{
				for (int i=0; i<this.tabNameIDs.Length; ++i)
				{
					SetTabName(i, this.tabNameIDs[i]);
				}
			}		
		}
	}
	
	// 소멸자.
	void OnDestroy() 
	{
		this.boxRC = null; 
		this.tabRC = null; 
	}
	
	// Mode 변경.
	public void ChangeMode(Mode mode)
	{
		if(this.boxRC == null)
			return;
		
		// Each mode sets both groups explicitly, so switching modes never leaves the previous
		// group visible; a missing group object is skipped.
		switch(mode)
		{
		case Mode.OneButton:	// 닫기만 있는 경우.
			{
				if(this.boxRC.go_OneBtnGroup != null) this.boxRC.go_OneBtnGroup.SetActive(true);
				if(this.boxRC.go_TwoBtnGroup != null) this.boxRC.go_TwoBtnGroup.SetActive(false);						
			}	break;
		case Mode.TwoButton:	// 취소, 확인 있는 경우.
			{
				if(this.boxRC.go_OneBtnGroup != null) this.boxRC.go_OneBtnGroup.SetActive(false);
				if(this.boxRC.go_TwoBtnGroup != null) this.boxRC.go_TwoBtnGroup.SetActive(true);					
			}	break;				
		case Mode.NotButton:	// 버튼 없는 경우.
			{
				if(this.boxRC.go_OneBtnGroup != null) this.boxRC.go_OneBtnGroup.SetActive(false);
				if(this.boxRC.go_TwoBtnGroup != null) this.boxRC.go_TwoBtnGroup.SetActive(false);					
			}	break;				
		};
	}		
	#endregion

	#region Set BoxUI
	// 제목 설정.
	public void SetTitle(int titleNo)
	{
		SetTitle(Manage.Utility.GetString(titleNo));
	}
	
	// 제목 설정.
	public void SetTitle(string title)
	{
		if(this.boxRC != null && this.boxRC.label_Title != null)
		{
			UIUtil.SetLabel(this.boxRC.label_Title, title);
		}	
	}
	
	// 확인 버튼 이름 설정.
	public void SetOKButtonName(int nameNO)
	{
		SetOKButtonName(Manage.Utility.GetString(nameNO));	
	}
	
	// 확인 버튼 이름 설정.
	public void SetOKButtonName(string name)
	{
		if(this.boxRC != null)
		{
			// Both OK labels receive the same text, and either one may be absent.
			if(this.boxRC.label_OKName_1 != null)
			{
				UIUtil.SetLabel(this.boxRC.label_OKName_1, name);	
			}	
			if(this.boxRC.label_OKName_2 != null)
			{
				UIUtil.SetLabel(this.boxRC.label_OKName_2, name);	
			}				
		}
	}
	
	// 취소 버튼 이름 설정.
	public void SetCancelButtonName(int nameNO)
	{
		SetCancelButtonName(Manage.Utility.GetString(nameNO));	
	}
	
	// 취소 버튼 이름 설정.
	public void SetCancelButtonName(string name)
	{
		if(this.boxRC != null && this.boxRC.label_CancelName != null)
		{
			UIUtil.SetLabel(this.boxRC.label_CancelName, name);	
		}
	}
	#endregion
	
	#region Set TabUI
	public void SetTabName(int tabNo, int nameNo)
	{
		SetTabName(tabNo, Manage.Utility.GetString(nameNo));	
	}
	
	public void SetTabName(int tabNo, string name)
	{
		if(this.tabRC != null)
		{
			this.tabRC.SetTabName(tabNo, name);
 		}
	}
	
	public void RegistTabEvent(int tabNo, EventDelegate onTab)
	{
		if(this.tabRC != null)
		{
			this.tabRC.RegistEvent(tabNo, onTab);
		}
	}
	
	public void OnSelectTab(int tabNo, bool bSelect = true)
	{
		if(this.tabRC != null)
		{
			this.tabRC.OnSelectTab(tabNo, bSelect);
		}
	}
	#endregion
}
