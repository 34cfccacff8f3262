/*
 * Runs a uniform preview scene. Start creates a PlayerViewer object and resource cache and reads
 * all uniforms; Initialize builds the clickable uniform list, prepares the stadium for the chosen
 * project and shows the default player in batter gear. List items, quality toggles and body-shape
 * toggles all funnel through SetUniform, which updates the labels and re-dresses the viewer with
 * the current forceFat and forceShort values. Hold-to-move buttons set press flags that Update
 * turns into per-frame rotation and camera moves until Release_Button clears them; Q, W and E
 * switch the shown role.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUniformViewer : MonoBehaviour {

	public ResourceCacheManager resourceMgr;

	public Camera camera;

	/// <summary>
	/// Filled from TeamUniformTBL in Start; SetList iterates it, so it must be filled first.
	/// </summary>
	public Dictionary<int, TeamUniformData> hash_uniform;
	public int	currUniformID;

	public float zoom_speed = 0.05f;
	public float rotation_speed = 1.0f;
	public float position_speed = 0.005f;

	public ModelController controller;

	private GameObject viewerObject;
	public PlayerViewer viewer {get; private set;}

	public GameObject itemSRC;
	public UIGrid grid;

	public GameObject info;
	
	public UILabel label_option;
	public UILabel label_id;
	public UILabel label_name;
	public GameObject list;

	void Start () 
	{
		AppData.Initialize();

		viewerObject = new GameObject();
		viewer = viewerObject.AddComponent<PlayerViewer>();
		resourceMgr = new ResourceCacheManager();
		hash_uniform = TeamUniformTBL.GetDicData();
		// Created here, before Initialize sets its stadium ID.
		stadiumMgr = new StadiumManager();
		
		Initialize();
	}
	public Config.ProjectType project = Config.ProjectType.KBO;
	public void Initialize()
	{
		SetList();
		// Picks the development stadium by project; any other project type leaves the ID unchanged
		// before Reset and Initialize.
		switch (project)
		{
		case Config.ProjectType.KBO:
			stadiumMgr.devStadiumID = 200001;
			break;
		case Config.ProjectType.MLB:
			stadiumMgr.devStadiumID = 210019;
			break;
		case Config.ProjectType.CPBL:
			stadiumMgr.devStadiumID = 220001;
			break;
		}
		stadiumMgr.Reset();
		stadiumMgr.Initialize();

		resourceMgr.Initialize_Viewer();
		currUniformID = 100001;
		viewer.resourceMgr = resourceMgr;
		viewer.Initialize(10000001, 100001);
		viewer.SetDefaultRotation(new Vector3(0.0f, 180.0f, 0.0f));
		// With accept false only the labels change, since viewer.Initialize already took uniform
		// 100001.
		SetUniform(100001, false);	
		viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_BATTER);
		
		// Created once around the viewer's player object, and only when no controller is assigned.
		if (controller == null)
			controller = new ModelController(viewer.player.playerObject);
	}

	/// <summary>
	/// Set to 1 or 0 by the Fat and Normal toggles; forceShort is set to 1 or 0 by the Short and
	/// Long toggles. Both are passed to viewer.SetUniform.
	/// </summary>
	int forceFat = 0;
	int forceShort = 0;

	StadiumManager stadiumMgr;

	/// <summary>
	/// currUniformID is stored even when the table has no such uniform; labels and model then stay
	/// as they were.
	/// </summary>
	public void SetUniform(int uniformID, bool accept = true)
	{
		currUniformID = uniformID;
		
		TeamUniformData data = TeamUniformTBL.GetData(uniformID);
		if(data != null)
		{
			label_id.text = uniformID.ToString();
			label_name.text = data.szTeamName;
			label_option.text = GameSetting.gQuality.ToString() ;
			if (accept)
				viewer.SetUniform(uniformID, forceFat, forceShort);
		}
	}

	public void SetList()
	{
		// Existing children are hidden rather than destroyed, so a repeated call leaves the old
		// items inactive under the grid.
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			grid.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		foreach (KeyValuePair<int, TeamUniformData> pair in hash_uniform) 
		{
			GameObject obj = GameObject.Instantiate(itemSRC);
		
			if (null != obj)
			{				
				obj.name = pair.Key.ToString();

				// Setting transform.parent keeps the world transform, so the local scale is reset
				// to one afterwards.
				obj.transform.parent = grid.transform;
				obj.transform.localScale = Vector3.one;

				PlayerUniformViewerItem view = obj.GetComponent<PlayerUniformViewerItem>();
				view.Initialize(this, pair.Key);
				obj.SetActive(true);
			}

			// Asks the grid to lay out its children again.
			grid.repositionNow = true;

		}	
	}

	/// <summary>
	/// Quality toggles act only when switched on, then call SetUniform to redisplay the current
	/// uniform and the quality label.
	/// </summary>
	public void OnClick_H(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			GameSetting.gQuality = GameSetting.GrapicQuality.High;
			SetUniform(currUniformID);
		}
	}
	
	public void OnClick_M(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			GameSetting.gQuality = GameSetting.GrapicQuality.Middle;
			SetUniform(currUniformID);
		}
	}
	
	public void OnClick_L(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			GameSetting.gQuality = GameSetting.GrapicQuality.Low;
			SetUniform(currUniformID);
		}
	}

	/// <summary>
	/// Role toggles act only when switched on.
	/// </summary>
	public void OnClick_B(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_BATTER);
		}
	}
	
	public void OnClick_P(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_P);
		}
	}
	
	public void OnClick_C(UIToggle toggle)
	{
		if(toggle.value == true)
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_C);
		}
	}

	public void Toggle_Info(UIToggle toggle)
	{
		info.SetActive(toggle.value);
	}
	public void Toggle_List(UIToggle toggle)
	{
		list.SetActive(toggle.value);
	}

	/// <summary>
	/// Body-shape toggles store their value and redisplay the current uniform only when switched
	/// on.
	/// </summary>
	public void OnClick_Fat(UIToggle toggle)
	{
		if (toggle.value == true)
		{
			forceFat = 1;
			SetUniform(currUniformID);
		}
	}
	public void OnClick_Normal(UIToggle toggle)
	{
		if (toggle.value == true)
		{
			forceFat = 0;
			SetUniform(currUniformID);
		}
	}
	public void OnClick_Long(UIToggle toggle)
	{
		if (toggle.value == true)
		{
			forceShort = 0;
			SetUniform(currUniformID);
		}
	}
	public void OnClick_Short(UIToggle toggle)
	{
		if (toggle.value == true)
		{
			forceShort = 1;
			SetUniform(currUniformID);
		}
	}



	/// <summary>
	/// Set by the press handlers and cleared together by Release_Button; Update acts on each one
	/// every frame while it is set.
	/// </summary>
	private bool press_L = false;
	private bool press_R = false;
	private bool press_U = false;
	private bool press_D = false;
	private bool press_ZI = false;
	private bool press_ZO = false;



	
	public void Press_L()
	{
		press_L = true;
	}
	public void Press_R()
	{
		press_R = true;
	}
	public void Press_U()
	{
		press_U = true;
	}
	public void Press_D()
	{
		press_D = true;
	}
	public void Press_ZoomIn()
	{
		press_ZI = true;
	}
	public void Press_ZoomOut()
	{
		press_ZO = true;
	}
	public void Release_Button()
	{
		press_L = false;
		press_R = false;
		press_U = false;
		press_D = false;
		press_ZI = false;
		press_ZO = false;
	}


	/// <summary>
	/// Example: with rotation_speed 1 and the left button held for 60 frames the model turns 60
	/// degrees, since the speeds are per frame rather than per second.
	/// </summary>
	void Update()
	{
		if (press_L == true)
		{
			viewer.model.transform.localEulerAngles = new Vector3(0.0f, viewer.model.transform.localEulerAngles.y - rotation_speed, 0.0f);
		}
		if (press_R == true)
		{
			viewer.model.transform.localEulerAngles = new Vector3(0.0f, viewer.model.transform.localEulerAngles.y + rotation_speed, 0.0f);
		}
		if (press_U == true)
		{
			camera.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y + position_speed, camera.transform.position.z);
		}
		if (press_D == true)
		{
			camera.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y - position_speed, camera.transform.position.z);
		}
		if (press_ZI == true)
		{
			// Zoom moves the camera along world z, not along its own view direction.
			camera.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, camera.transform.position.z + zoom_speed);
		}
		if (press_ZO == true)
		{
			camera.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, camera.transform.position.z - zoom_speed);
		}

		// The role switches on key release, not key press.
		if(Input.GetKeyUp(KeyCode.Q))
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_BATTER);
		}
		if(Input.GetKeyUp(KeyCode.W))
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_P);
		}
		if(Input.GetKeyUp(KeyCode.E))
		{
			viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_C);
		}
	}
}
