/*
 * Loads a baseball stadium prefab and drives its day-to-night look as innings pass. Initialize
 * reads the lighting config and directional light first, then loads the stadium, either at once in
 * tool mode or through Match.RescLoader. Loading can use a fallback stadium, loads skybox
 * materials and textures for open-air stadiums, and then SetStadiumView rebuilds materials from
 * the option tables. A single blend value, currBlendValue, together with daynightType, feeds
 * SetDayNight, which pushes the blend into stadium materials, the skybox and the scene lighting.
 * Update advances that blend over time while blendTimer is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class StadiumManager
{
	/// <summary>
	/// Starts as total, which SetInningDayNight reads as "no phase picked yet" in Versus mode;
	/// SetDayNightState overwrites it with Day, Sunset or Night.
	/// </summary>
	public StadiumDayNightState daynightType				= StadiumDayNightState.total;

	/// <summary>
	/// Amount added to currBlendValue each time blendTimer's accumulated Time passes 1.0 in Update;
	/// LoadStadiumConfig replaces it when a config exists.
	/// </summary>
	public float		blendSpeed							= 0.001f;
	public CustomTimer	blendTimer							= new CustomTimer();
	
	/// <summary>
	/// Maps object name to stadium child, filled by CHCallBack during a hierarchy walk; the first
	/// object met with a given name wins.
	/// </summary>
	public Dictionary<string, GameObject>	hashStadiumObject;
	/// <summary>
	/// Instantiated skybox material copies, searched by substring in FindSkiboxMaterial; three
	/// entries on Low quality, six otherwise.
	/// </summary>
	List<Material>							listSkyBoxMtrl;
	/// <summary>
	/// Skybox textures keyed by names such as "sunny2_3", read by SetSkybox to pair textures per
	/// material.
	/// </summary>
	Dictionary<string, Texture>				hashSkyBoxTexture;
	/// <summary>
	/// Per-object, per-material colour triples copied from StadiumOptionColorTBL and looked up by
	/// FindBlendColor on every SetDayNight.
	/// </summary>
	public List<BlendColor>					listBlendColor	= new List<BlendColor>();

	/// <summary>
	/// The child named WORLD_SKY_BOX; its renderer receives the skybox materials and the raw blend
	/// value.
	/// </summary>
	GameObject		skybox;
	public Light		directionLight	{ get; private set; }

	public GameObject	stadium			{ get; private set; }
	public StadiumData	stadiumData;
	public StadiumOption stadiumOptionData;

	/// <summary>
	/// Progress within the current phase, 0 at its start and 1 at its end; forced to 0 on Low
	/// quality by SetDayNight.
	/// </summary>
	public float		currBlendValue;
	/// <summary>
	/// Maps the phase progress onto one 0–1 range for day-to-night lighting: Day covers 0–0.5 and
	/// Night 0.5–1. For example, 0.5 in Day gives 0.25, while 0.5 in Night gives 0.75.
	/// </summary>
	public float		calcBlendValue 
	{
		get
		{
			return currBlendValue/2 + (daynightType == StadiumDayNightState.Night ? 0.5f : 0);
		}
	}

	/// <summary>
	/// Stadium ID used instead of the match's stadium when LoadStadium runs in tool mode.
	/// </summary>
	public int devStadiumID = 300001;

	/// <summary>
	/// Must run before any SetDayNight call, since SetLightBlend needs configData and
	/// directionLight.
	/// </summary>
	void LoadStadiumLight()
	{
		LoadStadiumConfig();
		LoadDirectionLight();
	}

	void LoadStadiumConfig()
	{
		// When the singleton is missing, configData keeps whatever value it held before.
		if (Singleton<StadiumConfigTBL>.Inst != null)
		{
			configData = Singleton<StadiumConfigTBL>.Inst.configData;
		}

		if (!isConfig)
		{
			return;
		}

		blendSpeed = configData.blendSpeed;
	}

	public StadiumConfigData configData { get; private set; }
	public StadiumLightData	dayData	{ get { return configData == null ? null : configData.dayData; } }
	public StadiumLightData nightData { get { return configData == null ? null : configData.nightData; } }
	/// <summary>
	/// True whenever configData is set, so dayData and nightData are non-null only while this
	/// holds.
	/// </summary>
	public bool isConfig { get { return configData == null ? false : true; } }
	public bool isTool = false;
	/// <summary>
	/// Looks the light up by the scene object name "Directional Light".
	/// </summary>
	void LoadDirectionLight()
	{
		directionLight = GameObject.Find("Directional Light").GetComponent<Light>();

		if(null == directionLight)
		{
			return;
		}
	}

	
	/// <summary>
	/// Interpolates ambient colours, light colour, intensity, shadow strength and rotation between
	/// the day and night configs using calcBlendValue. Rotation is lerped as Euler angles, then
	/// converted to a quaternion.
	/// </summary>
	void SetLightBlend()
	{
		if(null == directionLight)
		{
			return;
		}

		if (!isConfig)
		{
			return;
		}

		RenderSettings.ambientSkyColor			= Color.Lerp(dayData.skyColor, nightData.skyColor, calcBlendValue);
		RenderSettings.ambientEquatorColor		= Color.Lerp(dayData.equatorColor, nightData.equatorColor, calcBlendValue);
		RenderSettings.ambientGroundColor		= Color.Lerp(dayData.groundColor, nightData.groundColor, calcBlendValue);
		directionLight.color					= Color.Lerp(dayData.lightColor, nightData.lightColor, calcBlendValue);
		directionLight.intensity				= Mathf.Lerp(dayData.lightIntensity, nightData.lightIntensity, calcBlendValue);
		directionLight.shadowStrength			= Mathf.Lerp(dayData.shadowStrength, nightData.shadowStrength, calcBlendValue);
		directionLight.transform.rotation		= Quaternion.Euler(Vector3.Lerp(dayData.vecLightRotation, nightData.vecLightRotation, calcBlendValue));
	}

	/// <summary>
	/// Clears the collections but keeps them allocated so Initialize can reuse them. It destroys
	/// the stadium object, but the stadium and skybox references are left in place.
	/// </summary>
	public void Reset ()
	{
		if (null != hashStadiumObject)
		{
			hashStadiumObject.Clear();
		}

		if (null != hashSkyBoxTexture)
		{
			hashSkyBoxTexture.Clear();
		}

		if (null != listSkyBoxMtrl)
		{
			listSkyBoxMtrl.Clear();
		}

		if (null != listBlendColor)
		{
			listBlendColor.Clear();
		}

		if (null != stadium)
		{
			GameObject.Destroy(stadium);
		}
	}

	/// <summary>
	/// Unlike Reset, this drops the collections and the stadium and skybox references, so
	/// Initialize must run again to allocate new collections before a reload. listBlendColor is
	/// left allocated.
	/// </summary>
	public void Destory()
	{
		if(null != hashStadiumObject)
		{
			hashStadiumObject.Clear();
			hashStadiumObject = null;
		}

		if (null != listSkyBoxMtrl)
		{
			listSkyBoxMtrl.Clear();
			listSkyBoxMtrl = null;
		}

		if (null != hashSkyBoxTexture)
		{
			hashSkyBoxTexture.Clear();
			hashSkyBoxTexture = null;
		}

		if (null != stadium)
		{
			GameObject.Destroy(stadium);
		}
		stadium = null;
		skybox = null;
	}

	/// <summary>
	/// Steps the blend in fixed increments rather than every frame: each time the timer passes 1.0,
	/// it subtracts 1.0 and adds blendSpeed once. With the default 0.001, a blend started at 0.5
	/// needs 500 steps to finish.
	/// </summary>
	public void Update ()
	{
		if (blendTimer.Active)
		{
			blendTimer.AddDeltaTime();

			if (currBlendValue < 1.0f)
			{
				if (blendTimer.Time > 1.0f)
				{
					blendTimer.Time -= 1.0f;
					currBlendValue += blendSpeed;
					SetDayNight(currBlendValue);

					// Once the value passes 1.0 it is clamped to 1 and the timer stops, so no
					// further steps run until SetInningDayNight reactivates it.
					if (currBlendValue > 1.0f)
					{
						currBlendValue = 1.0f;
						blendTimer.Active = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Creates the containers only when missing, which keeps Reset-cleared ones and replaces those
	/// nulled by Destory.
	/// </summary>
	public void Initialize(bool bTool = false)
	{
		isTool = bTool;
		if (null == hashStadiumObject)
		{
			hashStadiumObject = new Dictionary<string, GameObject>();
		}

		if (null == listSkyBoxMtrl)
		{
			listSkyBoxMtrl = new List<Material>();
		}

		if (null == hashSkyBoxTexture)
		{
			hashSkyBoxTexture = new Dictionary<string, Texture>();
		}

		// Lighting config and light are read before the stadium loads, because loading can already
		// call SetDayNight and through it SetLightBlend.
		LoadStadiumLight();

		if (!isTool)
		{
			// In a match the load is queued on Match.RescLoader under the Stadium resource type
			// through the bool wrapper below, rather than run here.
			Match.RescLoader.ADD(Match.RescType.Stadium, LoadStadium);
		}
		else
		{
			LoadStadium(isTool);
		}
	}

    /// <summary>
    /// Adapter matching the callback shape RescLoader takes; it always reports true, whether or not
    /// a stadium loaded.
    /// </summary>
    bool LoadStadium()
    {
        LoadStadium(isTool);
        return true;
    }

	/// <summary>
	/// Picks the stadium ID, instantiates its prefab under "[Stadium]", falls back to a per-project
	/// default when that fails, and then sets up skybox, materials, flags, ads and extra objects.
	/// The order matters: skybox materials must exist before SetStadiumView, which can apply the
	/// day/night state to them.
	/// </summary>
	void LoadStadium(bool bTool)
	{
		//Stage
		int nStadiumID	=(bTool ? devStadiumID : Match.Instance.dataMgr.setInfo.stadiumID);

		stadiumData		= StadiumTBL.GetData(nStadiumID);

		if(stadiumData != null)
		{
			// A table entry is used only if isUsed is set, no dataMgr exists, or the mode is one
			// of the two home-run modes.
			if (Match.Instance.dataMgr == null
                || stadiumData.isUsed
                || Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunDerby 
                || Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
			{
				stadium			= AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}", GetStadiumName()), string.Format("Prefab/{0}", stadiumData.resource));
				SetParentStadium();
			}
		}
		
		// Reached when the ID has no table row, the row is not usable, or the prefab failed to
		// load; each project type has its own fixed fallback ID.
		if (null == stadium || stadiumData == null)
		{
			
			if (Config.project == Config.ProjectType.MLB)
			{
				nStadiumID = 210019;
			}
			else if (Config.project == Config.ProjectType.KBO)
			{
				nStadiumID = 200001;
			}
			else if (Config.project == Config.ProjectType.CPBL)
			{
				nStadiumID = 220001;
			}

			stadiumData = StadiumTBL.GetData(nStadiumID);
			
			if(stadiumData != null)
			{
				stadium		= AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}", GetStadiumName()), string.Format("Prefab/{0}", stadiumData.resource));
				SetParentStadium();
			}

			// Logged whenever the fallback path runs, even if the fallback stadium loaded, and it
			// reports the fallback ID.
			Debug.LogError(string.Format("Not Found Stadium stadium ID ({0}) or Not use Stadium!, Begin Defaualt Stadium!!", nStadiumID));
		}

		if(null == stadium || stadiumData == null)
		{
			return;
		}

		// Dome stadiums load no skybox, so listSkyBoxMtrl stays empty and SetSkybox returns null
		// for them.
		if (!stadiumData.isDome)
		{
			LoadSkyBoxResource();
		}

		// HomerunMode in a match skips view, flag and advertisement setup entirely; otherwise
		// flags and ads are applied only when SetStadiumView found option data.
		if (!bTool && Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
		{
		}
		else if (SetStadiumView(bTool))
		{
			SetFlag(bTool);
			SetCommercial();
		}

        if (!bTool)
        {
            SetObject();
        }

		stadium.SetActive(true);
	}

	/// <summary>
	/// Without a "[Stadium]" root the stadium stays where it was instantiated.
	/// </summary>
	public void SetParentStadium ()
	{
		GameObject root	= GameObject.Find("[Stadium]");

		if(null == root)
		{
			return;
		}

		stadium.transform.parent	= root.transform;
	}

	/// <summary>
	/// In a match the away and home flags get team textures. In tool mode the two flags and two
	/// dugouts get fixed textures: indexes 0 and 1 in the array are flags, and 2 and 3 are dugouts.
	/// </summary>
	public void SetFlag ( bool bTool)
	{
		if (!bTool)
		{
			SetFlag("FLAG_AWAY_01", Match.Instance.gameMgr.awayTeam.teamInfo.teamID, false);
			SetFlag("FLAG_HOME_01", Match.Instance.gameMgr.homeTeam.teamInfo.teamID, true);
		}
		else//Tool
		{
			string[] szNames = new string[] {
				"FLAG_AWAY_01",
				"FLAG_HOME_01",
				"DUGOUT_HOME",
				"DUGOUT_AWAY",
			};

			for (int i = 0; i < szNames.Length; i++)
			{
				Transform tr = stadium.transform.Find(szNames[i]);
				if (null != tr)
				{
					MeshRenderer mRenderer = tr.gameObject.GetComponent<MeshRenderer>();
					if (null != mRenderer)
					{
						if (i >= 2)
						{ 
							string szTexture	= string.Format("Dugout/{0}", i == 2 ? "DUG01002" : "DUG08002");
							Texture texture		= AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, szTexture);

							if (null != texture)
							{
								mRenderer.material.mainTexture	= texture;
							}
						}
						else
						{
							string szTexture	= string.Format("Flag/{0}", i == 0 ? "FLG01002" : "FLG10001");
							Texture texture		= AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, szTexture);

							if (null != texture)
							{
								mRenderer.material.mainTexture = texture;
							}
						}
					}
				}
			}
		}
	}

	public void SetCommercial ()
	{
		SetCommercial("commercial_01",		1);
		SetCommercial("commercial_02",		2);
		SetCommercial("_led_01",			1);

		SetCommercial("SLIDE_C_01",			1, true);
		SetCommercial("SLIDE_C_02",			2, true);
		SetCommercial("SLIDE_C_03",			3, true);
	}

	public void SetInningDayNight(int nInning)
	{
        if (Match.Instance.dataMgr.gameMode == Match.GameMode.Versus )
        {
            if(Singleton<VersusManager>.Inst.vsCurrent != null && Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning1)
            {
                blendTimer.Active = false;

                if (daynightType == StadiumDayNightState.total)
                {
                    int nRandom = UnityEngine.Random.Range(0, 100);
                    if (nRandom <= 33)
                    {
                        SetDayNightState(StadiumDayNightState.Day);
                        SetDayNight(0);
                    }
                    else if (34 < nRandom && nRandom <= 67)
                    {
                        SetDayNightState(StadiumDayNightState.Day);
                        SetDayNight(1);
                    }
                    else
                    {
                        SetDayNightState(StadiumDayNightState.Night);
                        SetDayNight(1);
                    }
                }

                return;
            }
        }

        if (stadiumData.isDome)
		{
			nInning = 7;
		}

		switch (nInning)
		{		
			case 1:
			case 2:
			case 3:
				SetDayNightState(StadiumDayNightState.Day);
				SetDayNight(0);
				break;
			case 4:
				SetDayNightState(StadiumDayNightState.Day);

				if (!blendTimer.Active)
				{
					if (currBlendValue != 1.0f)
					{
						if (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Bottom)
						{
							SetDayNight(0.5f);
							blendTimer.Active = true;
						}
					}
				}
				break;
			case 5:
			case 6:
				SetDayNightState(StadiumDayNightState.Night);

				if (!blendTimer.Active)
				{
					if (currBlendValue != 1.0f)
					{
						if (nInning == 5)
						{
							if (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Top)
							{
								SetDayNight(0.0f);
							}
							else
							{
								SetDayNight(0.25f);
							}
						}
						else
						{
							if (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Top)
							{
								SetDayNight(0.5f);
							}
							else
							{
								SetDayNight(0.75f);
							}
						}

						blendTimer.Active = true;
					}
				}
				break;

			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
            case 12:
				blendTimer.Active = false;
				SetDayNightState(StadiumDayNightState.Night);
				SetDayNight(1.0f);
				break;
		}

		if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			blendTimer.Active = false;
			SetDayNight(0);
			return;
		}
	}

	
	/// <summary>
	/// Finds a direct or nested path child by exact name. Two project types use one shared flag
	/// texture for every team, while the third reads the team's teamFlag entry, index 1 for home
	/// and 0 for away. Returns true only when a texture was applied; renderer.material gives this
	/// renderer its own material copy.
	/// </summary>
	public bool SetFlag(string szObject, int nTeamID, bool bHome)
	{
		Transform trsFlag = stadium.transform.Find(szObject);

		if (null != trsFlag)
		{
			MeshRenderer mRenderer = trsFlag.gameObject.GetComponent<MeshRenderer>();

			if (null != mRenderer)
			{
				switch (Config.project)
				{
					case Config.ProjectType.MLB:
					case Config.ProjectType.CPBL:
                            {
                                Texture texture0 = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, "Flag/FLG99001");
                                if (null != texture0)
                                {
                                    mRenderer.material.mainTexture = texture0;
                                    return true;
                                }break;
                            }
					case Config.ProjectType.KBO:
                        {
                            TeamListData teamData = TeamListTBL.GetData(nTeamID);

                            if (teamData != null)
                            {
                                string szTexture = string.Format("Flag/{0}", teamData.teamFlag[bHome ? 1 : 0]);
                                Texture texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, szTexture);

                                if (null != texture)
                                {
                                    mRenderer.material.mainTexture = texture;
                                    return true;
                                }
                            } break;
                        }
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Scans only the stadium's direct children and stops at the first one whose name contains
	/// szObject, even if no texture is applied to it. For example, ("commercial_02", 2) loads
	/// "Commercial/commercial_02", while every slide object gets the same slide texture.
	/// </summary>
	public bool SetCommercial(string szObject, int nIndex, bool bSlide = false)
	{
		for (int i = 0; i < stadium.transform.childCount; i++)
		{
			Transform trsFlag = stadium.transform.GetChild(i);

			if (null != trsFlag && trsFlag.name.Contains(szObject))
			{
				MeshRenderer mRenderer = trsFlag.gameObject.GetComponent<MeshRenderer>();

				if (null != mRenderer && null != mRenderer.material)
				{
					Texture texture	= null;
					if (!bSlide)
					{
						texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Commercial/commercial_0{0}", nIndex));
					}
					else
					{
						texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, "Commercial/slide_c_01");
					}

					if (null != texture)
					{
						mRenderer.material.mainTexture	= texture;
						return true;
					}
				}
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// HomerunDerby adds an extra prefab under "[Stadium]" at world origin. The second block uses
	/// hashStadiumObject, which SetStadiumView filled, to hide POST_OBJ_01 for any series that is
	/// not one of the four post-season types.
	/// </summary>
	public void SetObject()
	{
		switch(Match.Instance.dataMgr.moduleType)
		{
			case Match.PlayModuleType.HomerunDerby:
			{
					GameObject prefab	= AssetLoader.LoadAsset <GameObject>("Stadium/A_ETC/Prefab/HOMERUN_DERBY");
					if(null == prefab)
					{
						break;
					}

					GameObject go		= GameObject.Instantiate(prefab);

					if(null != go)
					{
						GameObject root	= GameObject.Find("[Stadium]");

						if(null != root)
						{
							go.transform.parent	= root.transform;
						}

						go.transform.localScale = Vector3.one;
						go.transform.position = Vector3.zero;

						go.SetActive(true);
					}
				}
				break;
			case Match.PlayModuleType.HomerunMode:
				break;
		}

		//포스트시즌 구장공사 중 배너 테스트 OBJ 삭제
		if(Match.Instance.dataMgr.moduleType != Match.PlayModuleType.HomerunDerby
		    && Match.Instance.dataMgr.moduleType != Match.PlayModuleType.HomerunMode)
		{
			if(Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_A
			    && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_B
			    && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_C
			    && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_S)
			{
				GameObject goPostObj;
				
				if(hashStadiumObject.TryGetValue("POST_OBJ_01", out goPostObj))
				{
					goPostObj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Clearing first matters because hashSkyBoxTexture.Add throws on a duplicate key when
	/// resources are loaded again. Low quality loads three materials with one texture set; other
	/// qualities load six materials and three texture sets, numbered 1 to 3.
	/// </summary>
	public void LoadSkyBoxResource ()
	{
		listSkyBoxMtrl.Clear();
		hashSkyBoxTexture.Clear();
		
		// The stadium name and "SKYBOX" are substituted into the path template, and the stadium's
		// initial prefixes each texture file name.
		string szPath = string.Format(ResourcePathConfig.g_PathStadium, GetStadiumName(), "SKYBOX");

		if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0_l")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1_l")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2_l")));

			LoadSkyBoxTexture("sunny1_1_l", szPath + string.Format("{0}_sunny1_1_l", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_2_l", szPath + string.Format("{0}_sunny1_2_l", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_3_l", szPath + string.Format("{0}_sunny1_3_l", stadiumData.szInitial));
		}
		else
		{
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2")));

			LoadSkyBoxTexture("sunny1_1",	szPath + string.Format("{0}_sunny1_1", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_2",	szPath + string.Format("{0}_sunny1_2", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_3",	szPath + string.Format("{0}_sunny1_3", stadiumData.szInitial));

			LoadSkyBoxTexture("sunny2_1",	szPath + string.Format("{0}_sunny2_1", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny2_2",	szPath + string.Format("{0}_sunny2_2", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny2_3",	szPath + string.Format("{0}_sunny2_3", stadiumData.szInitial));

			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_0")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_1")));
			listSkyBoxMtrl.Add(UnityEngine.Object.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_2")));

			LoadSkyBoxTexture("sunny3_1",	szPath + string.Format("{0}_sunny3_1", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny3_2",	szPath + string.Format("{0}_sunny3_2", stadiumData.szInitial));
			LoadSkyBoxTexture("sunny3_3",	szPath + string.Format("{0}_sunny3_3", stadiumData.szInitial));
		}
	}

	/// <summary>
	/// Splits the full path into bundle path and asset name with GetBundleName, then stores the
	/// loaded texture under hashKey.
	/// </summary>
	void LoadSkyBoxTexture (string hashKey, string szTexture)
	{
		string szBundlePath = string.Empty;
		string szBundleName = string.Empty;

		GetBundleName(szTexture, out szBundlePath, out szBundleName);
		hashSkyBoxTexture.Add(hashKey, AssetLoader.LoadAsset<Texture>(szBundlePath, szBundleName));
	}
	
	/// <summary>
	/// Returns the first cached material whose name contains szFlag and sets textures on it in
	/// place, so repeated calls reuse the same instance. Day materials "0_x" pair texture sets 1
	/// and 2, and night materials "1_x" pair sets 2 and 3, so set 2 links the day and night phases.
	/// </summary>
	public Material SetSkybox (string szFlag)
	{
		Material mtrlSkyBox		= FindSkiboxMaterial(szFlag);

		Texture texture1		= null;
		Texture texture2		= null;
		if (null != mtrlSkyBox)
		{
			if (szFlag != null)
			{
				switch (szFlag)
				{
					case "0_0":
						hashSkyBoxTexture.TryGetValue("sunny1_1", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny2_1", out texture2);
						break;
					case "0_1":
						hashSkyBoxTexture.TryGetValue("sunny1_2", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny2_2", out texture2);
						break;
					case "0_2":
						hashSkyBoxTexture.TryGetValue("sunny1_3", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny2_3", out texture2);
						break;
					case "1_0":
						hashSkyBoxTexture.TryGetValue("sunny2_1", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny3_1", out texture2);
						break;
					case "1_1":
						hashSkyBoxTexture.TryGetValue("sunny2_2", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny3_2", out texture2);
						break;
					case "1_2":
						hashSkyBoxTexture.TryGetValue("sunny2_3", out texture1);
						hashSkyBoxTexture.TryGetValue("sunny3_3", out texture2);
						break;
					case "0_0_l":
						hashSkyBoxTexture.TryGetValue("sunny1_1_l", out texture1);
						break;
					case "0_1_l":
						hashSkyBoxTexture.TryGetValue("sunny1_2_l", out texture1);
						break;
					case "0_2_l":
						hashSkyBoxTexture.TryGetValue("sunny1_3_l", out texture1);
						break;
				}
			}

			// Low-quality materials use one texture in _MainTex; other materials blend _FTex1 and
			// _FTex2.
			if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
			{
				mtrlSkyBox.SetTexture("_MainTex", texture1);
			}
			else
			{
				mtrlSkyBox.SetTexture("_FTex1", texture1);
				mtrlSkyBox.SetTexture("_FTex2", texture2);
			}
		}

		return mtrlSkyBox;
	}

	/// <summary>
	/// Looks up the uniform's dugout texture name in TeamUniformTBL; returns false if the object,
	/// renderer, uniform row or texture is missing.
	/// </summary>
	public bool SetDugOut(string szName, int nUniformID)
	{
		Transform trsFlag = stadium.transform.Find(szName);

		if (null != trsFlag)
		{
			MeshRenderer mRenderer = trsFlag.gameObject.GetComponent<MeshRenderer>();

			if (null != mRenderer && null != mRenderer.material)
			{
				TeamUniformData teamUniformData = TeamUniformTBL.GetData(nUniformID);

				if (teamUniformData != null)
				{
					Texture texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Dugout/{0}", teamUniformData.szDugOut));
					if (null != texture)
					{
						mRenderer.material.mainTexture = texture;
						return true;
					}
				}
			}
		}

		return false;
	}

	
	
	/// <summary>
	/// Stores the blend and pushes it into every mapped object's shared materials, the skybox and
	/// the scene lighting. Writing sharedMaterials changes the material for every renderer that
	/// shares it.
	/// </summary>
	public void SetDayNight(float _fBlend)
	{
		if(stadiumData == null)
		{
			return;
		}
		
		if (GameSetting.gQuality != GameSetting.GrapicQuality.Low)
		{
			currBlendValue	= _fBlend;
		}
		else
		{
            currBlendValue = 0f;
		}	
        // Materials named Default-Material are skipped. Shaders flagged useBlendColor get _Blend,
        // and materials with a BlendColor entry get a lerped colour.
        foreach (KeyValuePair<string, GameObject> go in hashStadiumObject)
		{
			MeshRenderer mRenderer	= go.Value.GetComponent<MeshRenderer>();

			if(null != mRenderer)
			{
				for(int i = 0; i < mRenderer.sharedMaterials.Length; i++)
				{
					if(null != mRenderer.sharedMaterials[i])
					{
						if(mRenderer.sharedMaterials[i].name.Equals("Default-Material"))
						{
							continue;
						}
						
						float fBlend	= currBlendValue;

						// Only WORLD_SKY_BOX takes the raw phase value; every other object gets
						// the same day-to-night mapping as calcBlendValue.
						if (!go.Value.name.Equals("WORLD_SKY_BOX"	))
						{
							fBlend	= currBlendValue/2 + (daynightType == StadiumDayNightState.Night ? 0.5f : 0);
							if (go.Value.name.Equals("LIGHT_RAY"))
							{
								// LIGHT_RAY renders throughout Night, and in Day only once the
								// blend passes 0.5.
								mRenderer.enabled = ((daynightType == StadiumDayNightState.Night || currBlendValue > 0.5f) ? true : false);
							}
						}
						ShaderData shaderData			= ShaderTBL.GetData(mRenderer.sharedMaterials[i].shader.name);

						if(null != shaderData)
						{
							if (shaderData.useBlendColor)
							{
								mRenderer.sharedMaterials[i].SetFloat("_Blend", fBlend);
							}
						}
						
						// At night the colour goes from sunset to night, otherwise from day to
						// sunset, with currBlendValue as the factor.
						BlendColor blendColor = FindBlendColor(go.Value.name, mRenderer.sharedMaterials[i].name);

						if (blendColor != null)
						{
							mRenderer.sharedMaterials[i].color = daynightType == StadiumDayNightState.Night ?
																Color32.Lerp(blendColor.sunset, blendColor.night, currBlendValue) :
																Color32.Lerp(blendColor.day, blendColor.sunset, currBlendValue);
						}
					}
				}
			}
		}

		if (null != skybox)
		{
			MeshRenderer mRenderer = skybox.GetComponent<MeshRenderer>();
			for (int i = 0; i < mRenderer.sharedMaterials.Length; i++)
			{
				if (null != mRenderer.sharedMaterials[i])
				{
					mRenderer.sharedMaterials[i].SetFloat("_Blend", currBlendValue);
				}
			}
		}
		SetLightBlend();
	}	

	//0==Day, 1==Sunset, 2==Night
	public void SetDayNightState(StadiumDayNightState eState, bool isFix =false)
	{
		// Sets the phase, resets the blend to 0 unless isFix is true, and rebuilds the skybox's
		// three material slots for that phase. Domes always become Night. A state of total leaves
		// the material slots null.
		if(stadiumData == null)
		{
			return;
		}
		
		daynightType	= stadiumData.isDome ?	StadiumDayNightState.Night	: eState;
		
		if (!isFix)
		{
			//스카이박스 설정은 하되 라이트는 0이다
			SetDayNight(0);
		}
	
        
		if (null != skybox)
		{
			MeshRenderer mRenderer = skybox.GetComponent<MeshRenderer>();

			if (null != mRenderer)
			{
				Material[] mtrl = new Material[3];

				if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
				{
					mtrl[0] = SetSkybox("0_0_l");
					mtrl[1] = SetSkybox("0_1_l");
					mtrl[2] = SetSkybox("0_2_l");

					// Low quality always shows the day skybox, so the phase is forced back to Day,
					// or to Night for domes, after the materials are chosen.
					daynightType	= stadiumData.isDome ?	StadiumDayNightState.Night	: StadiumDayNightState.Day;
				}
				else
				{
					switch (daynightType)
					{
						case StadiumDayNightState.Day :
						case StadiumDayNightState.Sunset:
							mtrl[0] = SetSkybox("0_0");
							mtrl[1] = SetSkybox("0_1");
							mtrl[2] = SetSkybox("0_2");
							break;
						case StadiumDayNightState.Night:
							mtrl[0] = SetSkybox("1_0");
							mtrl[1] = SetSkybox("1_1");
							mtrl[2] = SetSkybox("1_2");
							break;
					}
				}
				mRenderer.sharedMaterials = mtrl;
			}
		}

		if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			SetDayNight(0);
		}
	}

	/// <summary>
	/// Maps the stadium hierarchy, builds materials from StadiumOptionTBL for this stadium and
	/// quality, and loads blend colours. It then applies dugouts and the inning's day/night, or the
	/// Day state in tool mode and on Low quality. Returns false when no option row exists, and
	/// LoadStadium then skips flags and ads.
	/// </summary>
	public bool SetStadiumView(bool bTool = false)
	{
		listBlendColor.Clear();
		hashStadiumObject.Clear();
		
		IterateChildren(stadium, new ChildHandler(CHCallBack), true);

		stadiumOptionData	= StadiumOptionTBL.GetData(stadiumData.uID, GameSetting.gQuality);
		
		if (stadiumOptionData != null)
		{
			for (int i = 0; i < stadiumOptionData.nObjectCnt; i++)
			{
				GameObject go = null;

				// Objects listed in the option data but absent from the hierarchy are ignored;
				// WORLD_SKY_BOX is only recorded as the skybox, and its materials are left
				// unchanged.
				if (hashStadiumObject.TryGetValue(stadiumOptionData.objects[i].szObject, out go))
				{
					if (go.name.Equals("WORLD_SKY_BOX"))
					{
						skybox = go;
						continue;
					}

					MeshRenderer mRenderer = go.GetComponent<MeshRenderer>();

					if (null != mRenderer)
					{
						if (0 == stadiumOptionData.objects[i].nMaterialCnt)
						{
							continue;
						}
						
						// Only indexes below both the renderer's material count and nMaterialCnt
						// are filled. For example, a renderer with 1 material and a count of 2
						// leaves slot 1 null, while 3 materials with a count of 2 drops the third.
						Material[] materials = new Material[stadiumOptionData.objects[i].nMaterialCnt];
						
						for (int j = 0; j < mRenderer.sharedMaterials.Length; j++)
						{
							if (j >= materials.Length)
							{
								continue;
							}
							
							materials[j]	= SetMaterial(stadiumData.uID, stadiumOptionData.objects[i], j);
						}
						
						mRenderer.sharedMaterials	= materials;
					}
				}
			}

			// Entries are copied into new BlendColor objects before the day/night state is applied
			// below, so SetDayNight can find them.
			Dictionary<int, StadiumColor> dicStadiumColorData = StadiumOptionColorTBL.GetDicData();

			if (null != dicStadiumColorData && dicStadiumColorData.Count > 0)
			{
				StadiumColor data = StadiumOptionColorTBL.GetData(stadiumData.uID, (int)GameSetting.gQuality);

				if (null != data)
				{
					foreach (BlendColor colorData in data.colorData)
					{
						BlendColor temp = new BlendColor();
						temp.szGo = colorData.szGo;
						temp.szMtrl = colorData.szMtrl;
						temp.day = colorData.day;
						temp.sunset = colorData.sunset;
						temp.night = colorData.night;
						listBlendColor.Add(temp);
					}
				}
			}

			if (!bTool && GameSetting.gQuality != GameSetting.GrapicQuality.Low)
			{
                SetDugOut("DUGOUT_AWAY", Match.Instance.gameMgr.awayTeam.teamInfo.awayUniformID);
				SetDugOut("DUGOUT_HOME", Match.Instance.gameMgr.homeTeam.teamInfo.homeUniformID);

				SetInningDayNight(Match.Instance.gameMgr.gameInfo.inning);
			}
			else
			{
				//스카이박스 설정은 하되 라이트는 0이다 
				SetDayNightState(StadiumDayNightState.Day);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Takes a ready-made stadium instance and rebuilds the name map from it. The previous stadium
	/// is only deactivated, not destroyed, and the skybox is taken straight from the hierarchy
	/// rather than from option data.
	/// </summary>
	public void SetStadiumView_FullPrefab(GameObject _stadium)
	{
		if (null != stadium)
		{
			stadium.SetActive(false);
		}
		stadium				= _stadium;

		if (null == hashStadiumObject)
		{
			hashStadiumObject = new Dictionary<string, GameObject>();
		}
		hashStadiumObject.Clear();
		
		IterateChildren(stadium, new ChildHandler(CHCallBack), true);

		GameObject go;
		if(hashStadiumObject.TryGetValue("WORLD_SKY_BOX", out go))
		{
			skybox = go;
		}

		stadium.SetActive(true);
	}

	/// <summary>
	/// Instantiates the material named in the option data, then sets its colour, textures with
	/// tiling and offset, and float values by the property names listed in ShaderTBL for its
	/// shader. The material data arrays and the shader's name arrays are indexed in parallel.
	/// Returns null when the asset does not load.
	/// </summary>
	public Material SetMaterial(int nTeamNo, StadiumObject obj, int nMaterialIndex)
	{
		StadiumMaterial	mtrlData	= obj.materials[nMaterialIndex];
		string szBundlePath = string.Empty;
		string szBundleName = string.Empty;
		GetBundleName(mtrlData.szMaterial, out szBundlePath, out szBundleName);

		if (mtrlData.szMaterial.Equals("Default-Material"))
		{
			return null;
		}

        UnityEngine.Object preRtb = AssetLoader.LoadAsset<UnityEngine.Object>(szBundlePath, szBundleName);
        if (null == preRtb)
        {
            return null;
        }
        Material mtrl = GameObject.Instantiate(preRtb) as Material;
		
		//Shader 에 따른 적용 값 확인
		ShaderData shaderData = ShaderTBL.GetData(mtrl.shader.name);

		if(mtrl != null && shaderData != null)
		{
			mtrl.SetColor(shaderData.textureColorName, mtrlData.Color[0]);
			
			for(int i = 0; i < mtrlData.nTextureCnt; i++)
			{
				GetBundleName(mtrlData.szTexture[i], out szBundlePath, out szBundleName);
				Texture texture = AssetLoader.LoadAsset<Texture>(szBundlePath, szBundleName);

				mtrl.SetTexture(shaderData.textureName[i], texture);
				mtrl.SetTextureScale(shaderData.textureName[i], mtrlData.ptTiling[i]);
				mtrl.SetTextureOffset(shaderData.textureName[i], mtrlData.ptOffset[i]);
			}
			
			for(int i = 0; i < mtrlData.valueCount; i++)
			{
				mtrl.SetFloat(shaderData.valueName[i], mtrlData.fValue[i]);
			}
		}

		return mtrl;
	}

	/// <summary>
	/// Callback invoked once for each visited child during the hierarchy walk.
	/// </summary>
	public delegate void ChildHandler(GameObject child);

	public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		DoIterate(gameObject, childHandler, recursive);
	}

	/// <summary>
	/// Walks depth-first and calls the handler on each child before descending into it; the
	/// starting object itself is never passed to the handler.
	/// </summary>
	void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		if (gameObject == null)
		{
			return;
		}

		// An object whose name marks it as 3D UI is not descended into, so its whole subtree stays
		// out of the name map.
		if (gameObject.name.Contains("Display_3DUI") || gameObject.name.Contains("Time_3DUI"))
		{
			return;
		}

		int i			= 0;
		Transform child	= null;

		for (i = 0; i < gameObject.transform.childCount; ++i)
		{
			child = gameObject.transform.GetChild(i);

			childHandler(child.gameObject);

			if (recursive)
			{
				DoIterate(child.gameObject, childHandler, true);
			}
		}
	}

	void CHCallBack(GameObject child)
	{
		if (child.name.Contains("Display_3DUI") || child.name.Contains("Time_3DUI"))
		{
			return;
		}

		// Later objects with an already-seen name are dropped, so name lookups return the one
		// reached first in the depth-first walk.
		if (!hashStadiumObject.ContainsKey(child.name))
		{
			hashStadiumObject.Add(child.name, child);
		}
	}

	/// <summary>
	/// Substring match in list order, so the name "SkyBox0_1(Clone)" matches the flag "0_1".
	/// </summary>
	public Material FindSkiboxMaterial(string szName)
	{
		if(null == listSkyBoxMtrl)
		{
			return null;
		}

		for(int i = 0; i < listSkyBoxMtrl.Count; i++)
		{
			if(listSkyBoxMtrl[i].name.Contains(szName))
			{				
				return listSkyBoxMtrl[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Removes every "stadium_" from the resource name, e.g. "stadium_abc" gives "abc"; empty when
	/// no stadium data is loaded.
	/// </summary>
	public string GetStadiumName()
	{
		return stadiumData == null ? string.Empty : stadiumData.resource.Replace("stadium_", string.Empty);
	}

	/// <summary>
	/// Matches the object name exactly and the material name after stripping instance suffixes. For
	/// example, "Seat(Clone) (Instance)" becomes "Seat" before the comparison.
	/// </summary>
	public BlendColor FindBlendColor(string szGo, string szMtrl)
	{
		if (null == listBlendColor || listBlendColor.Count == 0)
		{
			return null;
		}

		foreach (BlendColor color in listBlendColor)
		{
            string str = szMtrl.Replace("(Clone)", string.Empty);
            str = str.Replace(" (Instance)", string.Empty);
			if (color.szMtrl.Equals(str) &&
				szGo.Equals(color.szGo) )
				{
				return color;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the index of the first entry whose object and material names are contained in the
	/// given names, or -1 when none matches or the list is empty.
	/// </summary>
	public int FindBlendColorIndex(string szGo, string szMtrl)
	{
		if (null == listBlendColor || listBlendColor.Count == 0)
		{
			return -1;
		}

		for (int i = 0; i < listBlendColor.Count; i++)
		{
			if (szMtrl.Contains(listBlendColor[i].szMtrl) &&
				szGo.Contains(listBlendColor[i].szGo))
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Splits on '/': the first two segments form the bundle path, and the rest rejoin as the asset
	/// name. For example, "A/B/C/D" gives path "A/B" and bundle "C/D". The input needs at least two
	/// segments because szData[1] is read directly.
	/// </summary>
	public void GetBundleName(string szFullPath, out string path, out string bundle)
	{
		path		= string.Empty;
		bundle		= string.Empty;
		string[] szData	= szFullPath.Split(new char[]{'/'});

		if(null != szData)
		{
			path			= string.Format("{0}/{1}", szData[0], szData[1]);
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			for (int i = 2; i < szData.Length; i++)
			{
				// After the third segment, empty parts get no separator, so "A/B/C//D" still
				// yields bundle "C/D".
				if (i > 2 && !string.IsNullOrEmpty(szData[i]))
				{
					builder.Append("/");
				}
				builder.Append(szData[i]);
			}
			bundle			= builder.ToString();
		}
	}
}
