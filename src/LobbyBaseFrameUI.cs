using UnityEngine;

public class LobbyBaseFrameUI : MonoBehaviour {

	[SerializeField]    int	titleStringID;

	LobbyBaseFrameRC	BaseFrameRC;

	/// <summary>
	/// Reading Title before Awake has run dereferences a null frame.
	/// </summary>
	public UILabel Title { get { return BaseFrameRC.Title; } }


	/********************************************************
	 * @brief {Mono AWAKE}
	 * @param {}
	 * @see 
	 * @return 
	 * @remarks UI를 Load한다. 
	********************************************************/
	void Awake() 
	{
		Load();
	}

	/********************************************************
	 * @brief {UI Load}
	 * @param {}
	 * @see 
	 * @return 
	 * @remarks 
	********************************************************/
	void Load()
	{
		// The frame is built only once, so later calls do not add a second copy.
		if (null == BaseFrameRC)
		{
			GameObject obj = Resources.Load("BoxUI/LobbyBaseFrameRC") as GameObject;
			BaseFrameRC = Instantiate ( obj ).GetComponent<LobbyBaseFrameRC>();
			
			GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);

			// The label is set from titleStringID at load time, so a later SetTitleStringID call
			// has no effect on a frame that is already built.
			UIUtil.SetLabel(Title, titleStringID);
		}
	}

	/********************************************************
	* @brief {titleStringID Set}
	* @param {}
	* @see 
	* @return 
	* @remarks 
	********************************************************/
	public void SetTitleStringID(int stringID) 
	{
		// This only stores the ID; the label is not updated until Load runs, and Load runs only
		// once.
		titleStringID = stringID;

	}

	/********************************************************
	 * @brief {Title Set}
	 * @param {문자열}
	 * @see 
	 * @return 
	 * @remarks 내부에 정의 되어있는 상단 title을 외부에서 mark할 수 있도록 제작
	********************************************************/
	public void SetTitleString(string title)
	{
		// Overrides the title on the loaded frame; call it after Awake, since the frame is null
		// before then.
		UIUtil.SetLabel(BaseFrameRC.Title , title);
	}
	/********************************************************
	 * @brief {Title Set}
	 * @param {숫자}
	 * @see 
	 * @return 
	 * @remarks 내부에 정의 되어있는 상단 title을 외부에서 mark할 수 있도록 제작
	********************************************************/
	public void SetTitleString(int title)
	{
		UIUtil.SetLabel(BaseFrameRC.Title , title);
	}



}
