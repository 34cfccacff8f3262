/*
 * Shows one player model for preview: it builds the model once, loads the player's parts and team
 * uniform into a ResourceCacheManager, and wraps the model in a Match.Player that equips and
 * removes parts. Initialize must run first, since it fills playerData, partsData, uniformData,
 * resourceMgr and player, which nearly every other method reads. Two id lists track equipment:
 * default parts, which ResetParts equips again, and changed parts, which ResetParts and Destroy
 * remove. After any equipment change, ShowEquipRole shows the parts for the current role.
 * ReplaceAnimator swaps animation clips into the player's override controller by matching clip
 * names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;

public class PlayerViewer : MonoBehaviour
{
	public GameObject model = null;
	public Animator animator = null;
	public AnimatorOverrideController myOverrideController = null;
	/// <summary>
	/// Parts to put back on by ResetParts: the body type's attack and defence equipment, the
	/// uniform's undershirts and shoes, and anything added through AddHaveEquipParts.
	/// </summary>
	private List<int> listDefaultEquipItem;

	/// <summary>
	/// Parts equipped through ChangeParts without isDefault. ResetParts and Destroy remove them
	/// from the player and empty the list.
	/// </summary>
	private List<int> listChangeEuipItem;

	/// <summary>
	/// Set by ReplaceAnimator to throwHandObject_R or throwHandObject_L, depending on bLeft.
	/// SetDefault_Test_Parts fills those two fields from the model's hierarchy.
	/// </summary>
	public GameObject throwHand = null;
	public GameObject throwHandObject_R = null;
	public GameObject throwHandObject_L = null;

	/// <summary>
	/// Position restored by ResetPosition and ResetModelTransform. Only SetDefaultPosition sets it.
	/// </summary>
	private Vector3 defaultPos = Vector3.zero;
	private float modelY = 0f;

	public Vector3 defaultRot = Vector3.zero;

	public ResourceCacheManager resourceMgr { get; set; }
	public Match.Player player { get; private set; }
	public PlayerData playerData { get; private set; }
	public PlayerPartsData partsData { get; private set; }
	public TeamUniformData uniformData { get; private set; }

	public E_PLAYER_POSITION currPosition { get; private set; }

	public void Update()
	{
		UpdateModelCamera();
	}

	/// <summary>
	/// Removes every default and changed part from the player before releasing the resource cache,
	/// then destroys the model at once. It needs the lists and player that Initialize and
	/// LoadPlayer create.
	/// </summary>
	public void Destroy()
	{
		for (int i = 0; i < listDefaultEquipItem.Count; ++i)
		{
			player.parts.DeleteParts(listDefaultEquipItem[i]);
		}

		for (int i = 0; i < listChangeEuipItem.Count; ++i)
		{
			player.parts.DeleteParts(listChangeEuipItem[i]);
		}

		listDefaultEquipItem.Clear();
		listChangeEuipItem.Clear();

		resourceMgr.Destroy();
		animator = null;
		GameObject.DestroyImmediate(model);
	}

	/// <summary>
	/// Returns false when the player, parts or uniform table lookup fails; in that case it neither
	/// loads resources nor creates the player. On success the order matters: the resource cache is
	/// set up and preloaded, then SetDefaultParts builds the default list, and only then LoadPlayer
	/// creates the Match.Player that uses that cache.
	/// </summary>
	public bool Initialize(int playerID, int uniformID)
	{
		// The model and its Animator are built only on the first call, so later calls to
		// Initialize reuse the same GameObject for a different player.
		if (null == model)
		{
			model = GameObject.Instantiate(AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PlayerBaseModelPath));
			SetAnimator("Animator/PlayerCommon/Viewer/Viewer_Animator");
			model.transform.parent = this.transform;
			model.transform.localScale = Vector3.one;
			model.layer = gameObject.layer;
		}

		if (null == listChangeEuipItem)
		{
			listChangeEuipItem = new List<int>();
		}

		if (null == listDefaultEquipItem)
		{
			listDefaultEquipItem = new List<int>();
		}

		// Both lists are emptied so that parts from an earlier player do not carry over into this
		// one.
		listChangeEuipItem.Clear();
		listDefaultEquipItem.Clear();

		playerData = PlayerTBL.GetData(playerID);

		if (playerData != null)
		{
			partsData = PlayerPartsTBL.GetData(playerData.partsID);
		}

		uniformData = TeamUniformTBL.GetData(uniformID);
		// partsData is looked up only when playerData exists. It is checked here together with the
		// other two lookups.
		if (playerData == null || uniformData == null || partsData == null)
		{
			return false;
		}

		if (resourceMgr == null)
		{
			resourceMgr = new ResourceCacheManager();
		}

		resourceMgr.Initialize_Viewer();

		// 팀 유니폼에 사용된 파츠 프리로드
		resourceMgr.PreLoadUniform(uniformData);

		// NamePlate 텍스쳐 프리로드
		resourceMgr.PreLoadNameTexture(uniformData, partsData.szNameTexture);

		// 디폴트 장착 파츠 프리로드 및 로드
		resourceMgr.PreLoadPlayerDefaultParts(partsData.nBodyType == 0, partsData.nAtkEquip);
		resourceMgr.PreLoadPlayerDefaultParts(partsData.nBodyType == 0, partsData.nDefEquip);

		// 백넘버 로드
		resourceMgr.LoadBackNumber(uniformID);

		// 체형에 상관없는 파츠를 로드
		resourceMgr.LoadParts();

		SetDefaultParts();

		LoadPlayer();

		return true;
	}

	/// <summary>
	/// Creates a new Match.Player over the existing model and points its parts at this viewer's
	/// resource cache, so that EquipParts and DeleteParts draw on the preloaded assets.
	/// </summary>
	private bool LoadPlayer()
	{
		if (null == model)
		{
			return false;
		}

		player = new Match.Player(new PlayerBase(playerData.playerID, playerData), true);
		// A new PlayerParts is created only when the Player constructor did not provide one.
		if (player.parts == null) player.parts = new PlayerParts();

		player.parts.partsMgr = resourceMgr;

		LoadPlayer(playerData.playerID);
		return true;
	}

	/// <summary>
	/// The role comes from playerData.mainPosition, not from the argument. The model is then moved
	/// back to defaultPos and defaultRot.
	/// </summary>
	public bool LoadPlayer(int playerID)
	{
		player.Initialize(model, GetPlayerPosition((PlayerPosition)playerData.mainPosition), true, uniformData.nTeamID);
		currPosition = GetPlayerPosition((PlayerPosition)playerData.mainPosition);

		ResetModelTransform();
		return true;
	}

	/// <summary>
	/// Returns the model to its default transform, then undoes every ChangeParts and equips the
	/// default parts again.
	/// </summary>
	public void Reset()
	{
		ResetModelTransform();
		ResetParts();
	}

	/// <summary>
	/// The four pitcher positions (SP, RP, CP and P) map to ePP_P. Every other position, including
	/// None, maps to ePP_BATTER.
	/// </summary>
	private E_PLAYER_POSITION GetPlayerPosition(PlayerPosition position)
	{
		switch (position)
		{
		case PlayerPosition.SP:
		case PlayerPosition.RP:
		case PlayerPosition.CP:
		case PlayerPosition.P:
			return E_PLAYER_POSITION.ePP_P;
		}

		return E_PLAYER_POSITION.ePP_BATTER;
	}

	public void SetPosition(Vector3 pos)
	{
		player.SetPosition(pos, false);
	}

	/// <summary>
	/// Stores the position for later resets and also moves the player there at once.
	/// </summary>
	public void SetDefaultPosition(Vector3 pos)
	{
		defaultPos = pos;
		player.SetPosition(pos, false);
	}

	public void SetDefaultRotation(Vector3 rot)
	{
		defaultRot = rot;
		model.transform.rotation = Quaternion.Euler(defaultRot);
	}

	public void SetParent(Transform tmParent)
	{
		player.playerObject.transform.parent = tmParent;
	}

	public void SetScale(Vector3 scale)
	{
		player.playerObject.transform.localScale = scale;
	}

	public void ResetPosition()
	{
		player.SetPosition(defaultPos, false);
	}

	public void ResetRotation()
	{
		model.transform.rotation = Quaternion.Euler(defaultRot);
	}

	/// <summary>
	/// Returns false when the asset is missing or is not a RuntimeAnimatorController. An Animator
	/// component is added to the model only if it has none.
	/// </summary>
	public bool SetAnimator(string szPath)
	{
		UnityEngine.Object batterClipAssets = AssetLoader.LoadAsset<UnityEngine.Object>(szPath);
		if (null == batterClipAssets)
			return false;
		RuntimeAnimatorController runCtrl = batterClipAssets as RuntimeAnimatorController;
		if (null == runCtrl)
			return false;
		animator = model.GetComponent<Animator>();
		if (null == animator)
			animator = model.AddComponent<Animator>();
		animator.runtimeAnimatorController = runCtrl;


		return true;
	}

	/// <summary>
	/// For batters the trigger name gets the batting hand: with param "hit" and a left-handed
	/// player, the trigger "hitL" is set. Other roles use param unchanged.
	/// </summary>
	public void SetAnimatorParameter(E_PLAYER_POSITION position, string param)
	{
		var realParam = param;

		switch(position)
		{
			case E_PLAYER_POSITION.ePP_BATTER:
				realParam = param + (player.isLeftHand ? "L" : "R");
				break;
		}

		player.parameter.SetParameterTRIGGER(realParam);
	}

	/// <summary>
	/// Copies clips from the controller at path into the override slots that match their names.
	/// Nothing changes if the controller fails to load.
	/// </summary>
	public void ReplaceAnimator(string path, string name, bool bLeft, bool bBatter)
	{
		RuntimeAnimatorController runCtrl = AssetLoader.LoadAsset<RuntimeAnimatorController>(path, name);
		if (null == runCtrl)
		{
			return;
		}

		// Found from the pitcher clips. With both throw_1 and throw_2 clips the type stays 0. With
		// only throw_1 it becomes 1, with only throw_2 it becomes 2, and with neither it stays 0.
		int controllerType = 0;  //0 원투 , 1 원, 2 투

		AnimationClip[] oriClips = runCtrl.animationClips;
		if (false == bBatter)
		{
			foreach (AnimationClip clip in oriClips)
			{
				if (clip.name.Contains("throw_1"))
				{
					controllerType = 1;
				}
			}
			foreach (AnimationClip clip in oriClips)
			{
				if (clip.name.Contains("throw_2"))
				{
					controllerType = (controllerType == 1) ? 0 : 2;
				}
			}
		}

		// The hand is chosen before any clips are replaced, for batters and pitchers alike.
		throwHand = (bLeft == false) ? throwHandObject_R : throwHandObject_L;


		foreach (AnimationClip clip in oriClips)
		{
			// Batter clips are filtered by "_L_" in the name, so a left-handed replace uses only
			// _L_ clips and a right-handed one skips them. The first match of wait, ready or hit
			// decides the slot.
			if (bBatter)
			{
				if (bLeft)
				{
					if (false == clip.name.Contains("_L_"))
						continue;

					if (clip.name.Contains("wait"))
					{
						ReplaceAnimationClip("B_L_wait", clip);
					}
					else if (clip.name.Contains("ready"))
					{
						ReplaceAnimationClip("B_L_ready", clip);
					}
					else if (clip.name.Contains("hit"))
					{
						ReplaceAnimationClip("B_L_hit", clip);
					}
				}
				else
				{
					if (clip.name.Contains("_L_"))
						continue;

					if (clip.name.Contains("wait"))
					{
						ReplaceAnimationClip("B_wait", clip);
					}
					else if (clip.name.Contains("ready"))
					{
						ReplaceAnimationClip("B_ready", clip);
					}
					else if (clip.name.Contains("hit"))
					{
						ReplaceAnimationClip("B_hit", clip);
					}
				}
			}
			else
			{
				if (false == bBatter)
				{
					// Type 0 maps each clip to its own throw_1, throw_2, wait_1 or wait_2 slot.
					// The checks run in that order, so a name with both throw_1 and wait_1 goes to
					// the throw slot.
					switch (controllerType)
					{ 
						case 0:
							if (bLeft)
							{
								if (clip.name.Contains("throw_1"))
								{
									ReplaceAnimationClip("P_L_throw_1", clip);
								}
								else if (clip.name.Contains("throw_2"))
								{
									ReplaceAnimationClip("P_L_throw_2", clip);
								}
								else if (clip.name.Contains("wait_1"))
								{
									ReplaceAnimationClip("P_L_wait_1", clip);
								}
								else if (clip.name.Contains("wait_2"))
								{
									ReplaceAnimationClip("P_L_wait_2", clip);
								}
							}
							else
							{
								if (clip.name.Contains("throw_1"))
								{
									ReplaceAnimationClip("P_throw_1", clip);
								}
								else if (clip.name.Contains("throw_2"))
								{
									ReplaceAnimationClip("P_throw_2", clip);
								}
								else if (clip.name.Contains("wait_1"))
								{
									ReplaceAnimationClip("P_wait_1", clip);
								}
								else if (clip.name.Contains("wait_2"))
								{
									ReplaceAnimationClip("P_wait_2", clip);
								}
							}
							break;
						// Only throw_1 clips exist, so each throw_1 or wait_1 clip fills both
						// numbered slots of its kind.
						case 1:
							if (clip.name.Contains("throw_1"))
							{
								if (bLeft)
								{
									ReplaceAnimationClip("P_L_throw_1", clip);
									ReplaceAnimationClip("P_L_throw_2", clip);
								}
								else
								{
									ReplaceAnimationClip("P_throw_1", clip);
									ReplaceAnimationClip("P_throw_2", clip);
								}
							}
							else if (clip.name.Contains("wait_1"))
							{
								if (bLeft)
								{
									ReplaceAnimationClip("P_L_wait_1", clip);
									ReplaceAnimationClip("P_L_wait_2", clip);
								}
								else
								{
									ReplaceAnimationClip("P_wait_1", clip);
									ReplaceAnimationClip("P_wait_2", clip);
								}
							}
							break;
						// Mirrors type 1: throw_2 and wait_2 clips fill both numbered slots.
						case 2:
							if (clip.name.Contains("throw_2"))
							{
								if (bLeft)
								{
									ReplaceAnimationClip("P_L_throw_1", clip);
									ReplaceAnimationClip("P_L_throw_2", clip);
								}
								else
								{
									ReplaceAnimationClip("P_throw_1", clip);
									ReplaceAnimationClip("P_throw_2", clip);
								}
							}
							else if (clip.name.Contains("wait_2"))
							{
								if (bLeft)
								{
									ReplaceAnimationClip("P_L_wait_1", clip);
									ReplaceAnimationClip("P_L_wait_2", clip);
								}
								else
								{
									ReplaceAnimationClip("P_wait_1", clip);
									ReplaceAnimationClip("P_wait_2", clip);
								}
							}
							break;
					}
					// Runs for every pitcher clip whatever the controller type. throw_end is
					// checked before return.
					if (bLeft == true)
					{
						if (clip.name.Contains("throw_end"))
						{
							ReplaceAnimationClip("P_L_throw_end", clip);
						}
						else if (clip.name.Contains("return"))
						{
							ReplaceAnimationClip("P_L_return", clip);
						}
					}
					else
					{
						if (clip.name.Contains("throw_end"))
						{
							ReplaceAnimationClip("P_throw_end", clip);
						}
						else if (clip.name.Contains("return"))
						{
							ReplaceAnimationClip("P_return", clip);
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// Writes into the player's override controller, not the myOverrideController field. The
	/// Animator is rebound after each replacement so that the new clip is used.
	/// </summary>
	public void ReplaceAnimationClip(string szSrcClip, AnimationClip aniReplaceClip)
	{
		player.myOverrideController[szSrcClip] = aniReplaceClip;
		animator.Rebind();
	}

	/// <summary>
	/// Does nothing until LoadPlayer has created the player and its object.
	/// </summary>
	public void ResetModelTransform()
	{
		if(this.player == null || null == player.playerObject)
		{
			return;
		}

		player.playerObject.transform.rotation = Quaternion.Euler(defaultRot);
		player.playerObject.transform.position = defaultPos;
	}

	private void UpdateModelCamera()
	{

	}

	/// <summary>
	/// Adds each attack and defence part id other than -1 that BinarySearch does not report as
	/// already in the list. It then adds the uniform's undershirts and shoes.
	/// </summary>
	private void SetDefaultParts()
	{
		for (int i = 0; i < partsData.nAtkEquip.Length; ++i)
		{
			if (partsData.nAtkEquip[i] != -1 && listDefaultEquipItem.BinarySearch(partsData.nAtkEquip[i]) < 0)
			{
				listDefaultEquipItem.Add(partsData.nAtkEquip[i]);
			}
		}

		for (int i = 0; i < partsData.nDefEquip.Length; ++i)
		{
			if (partsData.nDefEquip[i] != -1 && listDefaultEquipItem.BinarySearch(partsData.nDefEquip[i]) < 0)
			{
				listDefaultEquipItem.Add(partsData.nDefEquip[i]);
			}
		}

		// Uniform parts are added without a presence check; SetUniform removes these four ids
		// again when the uniform changes.
		if (uniformData.nUnderShirtLongL != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtLongL);
		}

		if (uniformData.nUnderShirtLongR != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtLongR);
		}

		if (uniformData.nUnderShirtHalf != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtHalf);
		}

		if (uniformData.nShoes != -1)
		{
			listDefaultEquipItem.Add(uniformData.nShoes);
		}
	}

	/// <summary>
	/// Does nothing for batters. For pitchers it equips two fixed parts as changes, then looks for
	/// the throwing-hand transforms under Root_Dummy.
	/// </summary>
	public void SetDefault_Test_Parts(bool bLeft , bool bBatter)
	{
		if (false == bBatter)
		{
			ChangeParts(30600001);	//신발
			ChangeParts(30700001);	//손

			// Transform.Find looks only at direct children of the model. GetComponentsInChildren
			// then searches the whole subtree, including Root_Dummy itself.
			Transform hands = model.transform.Find("Root_Dummy");
			if (null != hands)
			{
				GameObject hand = hands.gameObject;
				if (null != hand)
				{
					Transform[] qq = hand.GetComponentsInChildren<Transform>();
					foreach (Transform q in qq)
					{
						if (q.name.Equals("R_Hand_throw"))
						{
							throwHandObject_R = q.gameObject;
						}
						if (q.name.Equals("L_Hand_throw"))
						{
							throwHandObject_L = q.gameObject;
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Sets the player's role to the requested position only while ActivePlayerRoleParts runs, then
	/// restores the old role. Only currPosition keeps the new value.
	/// </summary>
	public void ShowEquipRole(E_PLAYER_POSITION position)
	{
		ResetModelTransform();

		E_PLAYER_POSITION _tmpPosition = player.playerRole;
		player.playerRole = position;

		player.parts.ActivePlayerRoleParts(true);

		currPosition = player.playerRole;
		player.playerRole = _tmpPosition;
	}

	/// <summary>
	/// isDefault true equips the part without recording it as a change, so ResetParts and Destroy
	/// will not remove it through the changed list. The role's parts are shown again after every
	/// equip.
	/// </summary>
	public bool ChangeParts(int partsID, bool isDefault = false)
	{
		if (isDefault == false && this.listChangeEuipItem.BinarySearch(partsID) < 0)
		{
			listChangeEuipItem.Add(partsID);
		}

		player.parts.EquipParts(partsID);
		ShowEquipRole(currPosition);
		return false;
	}

	/// <summary>
	/// List.Remove drops only the first matching id from the changed list.
	/// </summary>
	public void DeleteParts(int partsID)
	{
		player.parts.DeleteParts(partsID);
		this.listChangeEuipItem.Remove(partsID);
	}

	/// <summary>
	/// Changed parts must be deleted before the defaults are equipped again. Otherwise a changed
	/// part could stay on the model after the reset.
	/// </summary>
	public void ResetParts()
	{
		for (int i = 0; i < listChangeEuipItem.Count; ++i)
		{
			player.parts.DeleteParts(listChangeEuipItem[i]);
		}
		listChangeEuipItem.Clear();

		for (int i = 0; i < listDefaultEquipItem.Count; ++i)
		{
			player.parts.EquipParts(listDefaultEquipItem[i]);
		}

		ShowEquipRole(currPosition);
	}

	/// <summary>
	/// Records the part as a default, so it survives ResetParts, and equips it at once.
	/// </summary>
	public void AddHaveEquipParts(int partsID)
	{
		if (listDefaultEquipItem.BinarySearch(partsID) < 0)
		{
			listDefaultEquipItem.Add(partsID);
			ChangeParts(partsID, true);
		}
	}

	/// <summary>
	/// Returns without change when the uniform id has no table entry. Depends on Initialize for
	/// partsData, resourceMgr and player. forceFat and forceShort are passed on to
	/// SetTeamEquip_Viewer, with -1 as the default.
	/// </summary>
	public void SetUniform(int uniformID, int forceFat = -1, int forceShort = -1)
	{
		TeamUniformData uniformData = TeamUniformTBL.GetData(uniformID);
		if (null == uniformData)
			return;

		// The old uniform's undershirts and shoes are taken out of the default list before the new
		// ones are added.
		if (this.uniformData != null)
		{
			listDefaultEquipItem.Remove(this.uniformData.nUnderShirtLongL);
			listDefaultEquipItem.Remove(this.uniformData.nUnderShirtLongR);
			listDefaultEquipItem.Remove(this.uniformData.nUnderShirtHalf);
			listDefaultEquipItem.Remove(this.uniformData.nShoes);
		}

		this.uniformData = uniformData;
		// Only the undershirts and shoes become default equipment. Caps, helmets, bodies, pants
		// and the C parts are only loaded into the cache here.
		if (uniformData.nUnderShirtLongL != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtLongL);
			resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtLongL);
		}

		if (uniformData.nUnderShirtLongR != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtLongR);
			resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtLongR);
		}

		if (uniformData.nUnderShirtHalf != -1)
		{
			listDefaultEquipItem.Add(uniformData.nUnderShirtHalf);
			resourceMgr.LoadParts_PartsID(uniformData.nUnderShirtHalf);
		}

		if (uniformData.nCap1 != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCap1);
		}

		if (uniformData.nCap2 != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCap2);
		}

		if (uniformData.nHelmetR != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nHelmetR);
		}

		if (uniformData.nHelmetL != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nHelmetL);
		}

		if (uniformData.nBody != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nBody);
		}

		if (uniformData.nBodyFat != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nBodyFat);
		}

		if (uniformData.nPants != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nPants);
		}

		if (uniformData.nPantsFat != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nPantsFat);
		}

		if (uniformData.nPantsShort != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nPantsShort);
		}

		if (uniformData.nPantsShortFat != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nPantsShortFat);
		}

		if (uniformData.nShoes != -1)
		{
			listDefaultEquipItem.Add(uniformData.nShoes);
			resourceMgr.LoadParts_PartsID(uniformData.nShoes);
		}

		if (uniformData.nCBody != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCBody);
		}

		if (uniformData.nCFoot != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCFoot);
		}

		if (uniformData.nCHelmet != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCHelmet);
		}

		if (uniformData.nCGlove != -1)
		{
			resourceMgr.LoadParts_PartsID(uniformData.nCGlove);
		}

		// NamePlate 텍스쳐 프리로드
		resourceMgr.PreLoadNameTexture(uniformData, partsData.szNameTexture);
		
		// 백넘버 로드
		resourceMgr.LoadBackNumber(uniformID);

		// Applies the new uniform's parts to the player, then shows the parts for the current
		// role.
		player.parts.SetTeamEquip_Viewer(uniformData, forceFat, forceShort);
		ShowEquipRole(currPosition);
	}
}
