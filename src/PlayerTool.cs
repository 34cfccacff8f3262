/*
 * Drives an interactive player-model inspection scene. Start sets language and quality, loads each
 * part in the parts table into a resource cache, fills the uniform name and ID lists, loads a
 * default player and equips batter gear. Update maps mouse input to model yaw, light rotation
 * while Left Ctrl is held, camera panning with the right button and field-of-view zoom with the
 * wheel, ending any solo scale edit on each such input. LoadPlayer rebuilds the Match.Player from
 * the player table, fills the UI labels, applies scale and the stored uniform, then re-equips the
 * batter role. Set items are tracked in setItemDic so their animations can be replayed or switched
 * off whenever the role or parts change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Match;

public class PlayerTool : MonoBehaviour
{
	public ResourceCacheManager mgr;
	/// <summary>
	/// Parts from the define-parts table grouped by equip slot; filled by LoadData and read through
	/// GetTypeOfParts.
	/// </summary>
	private Dictionary<PlayerEquipParts, List<PartsItemData> > hashPart;
	
	public ScaleTool scaleTool;
	public GameObject goPlayer;
	public Match.Player player;
	public PlayerPartsData partsData;
	public TeamUniformData uniformData;
	
	public UITexture texPhoto;
	public UILabel uiLabelPlayerID;
	public UILabel uiLabelPartsID;
	public UILabel uiLabelName;
	public UILabel uiLabelTeam;

	public GameObject goBtn;
	public GameObject goModel;
	public Light light;
	
	[HideInInspector]
	public bool			bEnablePartsData = false;

    [HideInInspector]
    public string szName;

	public List<RuntimeAnimatorController> listAnimator = new List<RuntimeAnimatorController>();
	public List<string> uniname = new List<string>();
	public List<int> uniid = new List<int>();
	
	/// <summary>
	/// Camera position captured in Start and restored by ResetCamPos.
	/// </summary>
	private Vector3 vCamPos;
	/// <summary>
	/// Mouse x on the previous frame of a left-drag, used to compute the horizontal delta.
	/// </summary>
	private float modelY;
	/// <summary>
	/// Mouse position on the previous frame of a right-drag.
	/// </summary>
	private Vector3		vStartC;
	/// <summary>
	/// Previous mouse position for the light drag, stored swapped: x holds mouse y and y holds
	/// mouse x.
	/// </summary>
	private Vector3		vLight;
	/// <summary>
	/// Starting euler rotation of the light, restored by ResetCamPos.
	/// </summary>
	private Vector3		vLightC;

	/// <summary>
	/// True between Left Ctrl's down and up events; while true, a left drag rotates the light
	/// instead of the model.
	/// </summary>
	private bool bInputLeftCtrl = false;

	public bool displaySetEffect = false;

	/// <summary>
	/// Equipped parts that have a set-effect entry, keyed by part ID, holding the object returned
	/// by EquipParts; ActiveSetItemEff walks it.
	/// </summary>
	public Dictionary<int, GameObject> setItemDic = new Dictionary<int, GameObject>();

	void Start()
	{
		GameSetting.Name_Language = GameSetting.LANGUAGE.KOR;
		// Quality must be set before LoadData, which passes gQuality when loading part materials
		// and textures.
		GameSetting.gQuality = GameSetting.GrapicQuality.High;
		vCamPos = Camera.main.transform.position;

		AppData.Initialize();
		mgr = new ResourceCacheManager();
		mgr.Initialize();
		// hashPart must exist before LoadData, which clears it first.
		hashPart = new Dictionary<PlayerEquipParts, List<PartsItemData>>();	
		LoadData();
	
		Dictionary<int, TeamUniformData> Temp = TeamUniformTBL.GetDicData();
		foreach (KeyValuePair<int, TeamUniformData> info in Temp)
		{
			uniname.Add(info.Value.szTeamName);
			uniid.Add(info.Key);	
		}

		bEnablePartsData = false;
		// Tries three uniform IDs in turn and keeps the first one found.
		uniformData = TeamUniformTBL.GetData(100001);
		
		if(uniformData == null)
		{
			uniformData = TeamUniformTBL.GetData(110001);
			if(uniformData == null)
			{
				uniformData = TeamUniformTBL.GetData(120001);
			}
		}

		// LoadPlayer ends with SetTeam(uniformData), so the uniform must be chosen above first.
		LoadPlayer(10000001, 0);
		scaleTool.ResetScale();
		scaleTool.SetOrig();
		
		vLightC = light.transform.rotation.eulerAngles;
		
		AtkEquip();
	}

	void Update()
	{
		if( Input.GetKeyDown(KeyCode.LeftControl) )
		{
			bInputLeftCtrl = true;
		}
		else if( Input.GetKeyUp(KeyCode.LeftControl) )
		{
			bInputLeftCtrl = false;
		}
		
		if( bInputLeftCtrl )
		{
			// Every mouse and wheel handler below first ends an active solo scale edit.
			if( Input.GetMouseButtonDown(0) )
			{
				if(scaleTool.bSolo)
				{
					scaleTool.EndEdit();
				}
				vLight.x = Input.mousePosition.y;
				vLight.y = Input.mousePosition.x;
			}
			else if( Input.GetMouseButton(0) )
			{
				if(scaleTool.bSolo)
				{
					scaleTool.EndEdit();
				}
				float	fChangeX			= (Input.mousePosition.x - vLight.y);
				vLight.y = Input.mousePosition.x;

				float	fChangeY			= (Input.mousePosition.y - vLight.x);
				vLight.x = Input.mousePosition.y;
				
				// Horizontal drag changes the light's x angle and vertical drag its y angle, each
				// at half a degree per pixel.
				light.transform.localEulerAngles	= new Vector3(light.transform.localEulerAngles.x + fChangeX*0.5f, light.transform.localEulerAngles.y + fChangeY*0.5f, 0.0f);
			}
		}
		else
		{	
			if( Input.GetMouseButtonDown(0) )
			{
				if(scaleTool.bSolo)
				{
					scaleTool.EndEdit();
				}
				modelY = Input.mousePosition.x;
			}
			else if( Input.GetMouseButton(0) )
			{		
				if(scaleTool.bSolo)
				{
					scaleTool.EndEdit();
				}
				// Example: dragging from x=300 to x=340 adds 20 degrees of yaw; modelY then
				// becomes 340 so the next frame measures only new movement.
				float deltaX = Input.mousePosition.x - modelY;
				modelY = Input.mousePosition.x;
			
				goModel.transform.localEulerAngles =  new Vector3(0.0f, goModel.transform.localEulerAngles.y + deltaX * 0.5f, 0.0f);
			}
		}

		if( Input.GetMouseButtonDown(1) )
		{	
			if(scaleTool.bSolo)
			{
				scaleTool.EndEdit();
			}
			vStartC = Input.mousePosition;
		}
		else if( Input.GetMouseButton(1) )
		{	
			if(scaleTool.bSolo)
			{
				scaleTool.EndEdit();
			}
			// Pan example: 100 pixels right moves the camera +1 on x, while 100 pixels up moves it
			// -1 on y because the y change is subtracted.
			float	fChangeX				= (Input.mousePosition.x - vStartC.x);
			float	fChangeY				= (Input.mousePosition.y - vStartC.y);
			vStartC.x						= Input.mousePosition.x;
			vStartC.y						= Input.mousePosition.y;
			
			Vector3 vTemp = Camera.main.transform.position;
			vTemp.x							= vTemp.x + fChangeX * 0.01f;
			vTemp.y							= vTemp.y - fChangeY * 0.01f;
			Camera.main.transform.position	= vTemp;
		}

		// Each wheel frame changes field of view by a fixed 0.3 whatever the scroll amount;
		// scrolling down widens it.
		if( Input.GetAxis("Mouse ScrollWheel") < 0 )
		{
			if(scaleTool.bSolo)
			{
				scaleTool.EndEdit();
			}
			Camera.main.fieldOfView += 0.3f;
		}
		if( Input.GetAxis("Mouse ScrollWheel") > 0 )
		{
			if(scaleTool.bSolo)
			{
				scaleTool.EndEdit();
			}
			Camera.main.fieldOfView -= 0.3f;
		}
	}
	
	/// <summary>
	/// Rebuilds the player for nPlayerID; an ID not found in PlayerTBL leaves PlayerBase null.
	/// nUniformID goes only to Player.Initialize, while the uniform applied at the end is the
	/// stored uniformData.
	/// </summary>
	public void LoadPlayer(int nPlayerID = 0, int nUniformID = 0)
	{
		if (player != null)
		{
			// The old player's parts are reset before its reference is dropped.
			player.parts.ResetParts();		
			player = null;
		}
		
		texPhoto.mainTexture = null;

		PlayerBase PlayerBase = null;

		PlayerData tempPlayerData = PlayerTBL.GetData(nPlayerID);
		if(tempPlayerData != null)
		{
			PlayerBase = new PlayerBase(nPlayerID, tempPlayerData);
		}
		else
			tempPlayerData = new PlayerData();
		
		player = new Match.Player(PlayerBase, true);
		
		player.Initialize(goPlayer, E_PLAYER_POSITION.ePP_NONE, false, nUniformID);
		player.playerObject.transform.position = Vector3.zero;
		scaleTool.player = player;
		
		// Parts share this tool's resource cache, which LoadData has already filled.
		player.parts.partsMgr = mgr;
		
		partsData = null;
		bEnablePartsData = false;
		int tScaleUID = 1200002; //기본값		
		
		// The button is shown again only when the player ID is found in PlayerTBL.
		goBtn.SetActive(false);
		if(nPlayerID == 0)
		{
			uiLabelPlayerID.text = "PlayerID : [ffff00ff]Custom Character[-]";
			uiLabelPartsID.text = string.Empty;
			szName = "CUSTOM CHARACTER!";
			uiLabelTeam.text = string.Empty;
			uiLabelName.text = string.Empty;
		}
		else
		{
			PlayerData tempData = PlayerTBL.GetData(nPlayerID);
			
			if(tempData != null)
			{
				goBtn.SetActive(true);
				szName = tempData.name;
				uiLabelPlayerID.text = string.Format("PlayerID : [ffff00ff]{0}[-]", nPlayerID);
				uiLabelTeam.text = string.Format("Team : [ffff00ff]{0}", tempData.teamNo);
				uiLabelName.text = string.Format("Name : [ffff00ff]{0}", szName);
				partsData = PlayerPartsTBL.GetData(tempData.partsID);
				
				if(partsData != null)
				{
					uiLabelPartsID.text = string.Format("PlayerPartID : [ffff00ff]{0}[-]", tempData.partsID);
					bEnablePartsData = true;
					texPhoto.mainTexture = Resources.Load(ResourcePathConfig.g_PathPlayerPhotoTexture + tempData.playerPhoto) as Texture2D;
					tScaleUID = partsData.nScaleUID;
					player.parts.SetEquipRole(partsData);
				}
				else
				{
					uiLabelPartsID.text = string.Format("{0} is not found PlayerTBL", tempData.partsID);
				}
			}
			else
			{
				uiLabelPlayerID.text = string.Format("PlayerID : [ffff00ff]{0}", "not found PlayerID[-]");
				uiLabelPartsID.text = string.Empty;
				uiLabelTeam.text = string.Empty;
				uiLabelName.text = string.Empty;
				szName = "CUSTOM CHARACTER!";
				Debug.LogError(string.Format("{0} is not found PlayerTBL", nPlayerID));
			}
		}
		// Runs on every path, so custom and unknown players get the default scale UID.
		scaleTool.SetScaleData(tScaleUID, false);
		SetTeam(uniformData);
		// Switches to batter gear, which also refreshes the set-item effects.
		AtkEquip();
	}

	/// <summary>
	/// Groups each table entry by its eType, skipping entries already in that slot's list, and
	/// loads mesh, material and texture for each added entry at the current quality. A null table
	/// leaves hashPart empty.
	/// </summary>
	public void LoadData()
	{
		hashPart.Clear();
		Dictionary<int, PartsItemData> table = PlayerDefinePartsItemTBL.GetDicData();
		if(table == null)
		{
			Debug.LogError("파츠 테이블 없음!");
			return;
		}
		foreach(KeyValuePair<int, PartsItemData> temp in table)
		{
			List<PartsItemData> list;
			
			// ContainsKey creates the slot list when missing, so the TryGetValue below always
			// succeeds.
			if(hashPart.ContainsKey(temp.Value.eType) == false)
			{
				list = new List<PartsItemData>();
				hashPart.Add(temp.Value.eType, list);
			}
			
			if(hashPart.TryGetValue(temp.Value.eType, out list))
			{
				if(list.Contains(temp.Value) == true)
					continue;
				
				list.Add(temp.Value);
				int tTempQuality = (int)GameSetting.gQuality;
				mgr.LoadPartsMesh(temp.Value);
				mgr.LoadPartsMaterial(temp.Value, tTempQuality);
				mgr.LoadPartsTexture(temp.Value, tTempQuality);
			}
		}
	}

	/// <summary>
	/// Returns false with an empty list if hashPart is not yet created; otherwise the dictionary's
	/// result, which gives a null list for a slot with no parts.
	/// </summary>
	public bool GetTypeOfParts(PlayerEquipParts eType, out List<PartsItemData> list)
	{
		if(hashPart == null)
		{
			list = new List<PartsItemData>();
			return false;
		}
		return hashPart.TryGetValue(eType, out list);
	}

	public void ResetModelRotation()
	{
		goModel.transform.rotation = Quaternion.Euler(Vector3.zero);
	}
	public void ResetCamPos()
	{
		Camera.main.transform.position = vCamPos;
		light.transform.rotation = Quaternion.Euler(vLightC);
	}

	/// <summary>
	/// Only parts listed in EquipSetEffectTBL are tracked, and a repeated ID keeps the first stored
	/// object. Every equip replays or switches off all tracked set effects.
	/// </summary>
	public void EquipParts(int partsID)
	{
		var tempA = player.parts.EquipParts(partsID);

		if(EquipSetEffectTBL.GetData_ItemUID(partsID) != null)
		{	
			if(setItemDic.ContainsKey(partsID) == false)
			{
				setItemDic.Add(partsID, tempA);
			}
		}

		//세트 아이템이라면.
		ActiveSetItemEff();
	}
	/// <summary>
	/// Removing an ID that is not tracked leaves setItemDic unchanged.
	/// </summary>
	public void DeleteParts(int partsID)
	{
		player.parts.DeleteParts(partsID);

		setItemDic.Remove(partsID);
	}

	/// <summary>
	/// For each tracked object carrying both SetAnim and SetAnimEnd clips, stops its animation,
	/// then plays SetAnim if displaySetEffect is on, or asks the parts to switch the effect off
	/// otherwise. Null entries and objects without both clips are skipped.
	/// </summary>
	public void ActiveSetItemEff()
	{
		foreach(var temp in setItemDic)
		{
			if(null == temp.Value)
			{
				continue;
			}

			Animation	a		= temp.Value.GetComponent<Animation>();
			
			if(null != a && null != a.GetClip("SetAnimEnd") && null != a.GetClip("SetAnim"))
			{
				a.Stop();
				
				if(displaySetEffect)
				{
					a.Play("SetAnim");
				}
				else
				{
					player.parts.SetPartOffEffect(temp.Value, false);
				}
			}
		}
	}

	/// <summary>
	/// The three Equip methods differ only in the role set before ActivePlayerRoleParts.
	/// </summary>
	public void AtkEquip()
	{
		player.playerRole = E_PLAYER_POSITION.ePP_BATTER;		
		player.parts.ActivePlayerRoleParts();
		ActiveSetItemEff();
	}

	public void DefEquip()
	{
		player.playerRole = E_PLAYER_POSITION.ePP_P;		
		player.parts.ActivePlayerRoleParts();
		ActiveSetItemEff();
	}

	public void CatcherEquip()
	{
		player.playerRole = E_PLAYER_POSITION.ePP_C;		
		player.parts.ActivePlayerRoleParts();
		ActiveSetItemEff();
	}

	/// <summary>
	/// Stores the uniform so later LoadPlayer calls reapply it, then loads back numbers for its
	/// team before equipping it.
	/// </summary>
	public void SetTeam(TeamUniformData uniform)
	{		
		uniformData = uniform;
		mgr.LoadBackNumber(uniform.nTeamID);
		player.parts.SetTeamEquip(uniform);
	}
	
	public void ResetView()
	{		
		ResetCamPos();
		ResetModelRotation();
	}

	public void SetTeamData(int teamType, int teamYear, bool isHome)
	{
		// Example: teamYear 2015 and teamType 3 give list ID 201503.
		int TeamListID = (teamYear*100) + teamType;
		TeamListData data = TeamListTBL.GetData(TeamListID);
		if(data != null)
		{
			Debug.Log(string.Format("TeamList Load Success! {0} ({1})" ,teamType, data.teamID));
			// Home takes the first entry of teamUniform and away the second; a missing list entry
			// or uniform leaves the team unchanged.
			int uniTemp = isHome? 0 : 1;
			TeamUniformData uni = TeamUniformTBL.GetData(data.teamUniform[uniTemp]);
			
			if(uni != null)
			{
				SetTeam(uni);
			}
		}
	}
};
