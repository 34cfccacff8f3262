using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps what the player models of a match or a viewer load (part prefabs with their materials and
/// textures, uniform name and back-number textures, special motions) so each asset loads once.
/// Viewers queue the parts a player needs with the PreLoad calls and load them with LoadParts; the
/// match loads a part the first time it is put on.
/// </summary>
public class ResourceCacheManager
{
	private Dictionary<int, GameObject> hashMesh = new Dictionary<int, GameObject>();
	private Dictionary<string, Material> hashMaterial = new Dictionary<string, Material>();
	private Dictionary<string, Texture> hashTexture = new Dictionary<string, Texture>();
	private Dictionary<string, RuntimeAnimatorController> hashMotion = new Dictionary<string, RuntimeAnimatorController>();
	private List<int> listPreLoad = new List<int>();

	/// <summary>
	/// bKeep false drops what an earlier use loaded; true keeps it, so a viewer switching players
	/// reuses the parts they share.
	/// </summary>
	public void Initialize(bool bKeep = false)
	{
		if (false == bKeep)
			Destroy();

		listPreLoad.Clear();
	}

	public void Initialize_Viewer()
	{
		Initialize(true);
	}

	public void Destroy()
	{
		hashMesh.Clear();
		hashMaterial.Clear();
		hashTexture.Clear();
		hashMotion.Clear();
		listPreLoad.Clear();
	}

	/// <summary>
	/// Suffix of the asset names made for the current graphics quality, e.g. the umpire models.
	/// </summary>
	public string GetOptionEndofWord()
	{
		return GameSetting.gQuality.ToString();
	}

	public RuntimeAnimatorController GetSpecialMotion(string szMotionName)
	{
		RuntimeAnimatorController motion;
		if (false == hashMotion.TryGetValue(szMotionName, out motion))
		{
			motion = AssetLoader.LoadAsset<RuntimeAnimatorController>(ResourcePathConfig.g_PathAnimatorSpecial + szMotionName);
			hashMotion.Add(szMotionName, motion);
		}

		return motion;
	}

	//--------------------------------------------------------------------------
	// 파츠
	//--------------------------------------------------------------------------
	public void PreLoadUniform(TeamUniformData uniform)
	{
		PreLoad(uniform.nCap1, uniform.nCap2, uniform.nHelmetL, uniform.nHelmetR, uniform.nBody, uniform.nBodyFat,
			uniform.nPants, uniform.nPantsFat, uniform.nPantsShort, uniform.nPantsShortFat, uniform.nUnderShirtHalf,
			uniform.nUnderShirtLongL, uniform.nUnderShirtLongR, uniform.nShoes, uniform.nCHelmet, uniform.nCBody,
			uniform.nCGlove, uniform.nCFoot);
	}

	/// <summary>
	/// equiplist is a PlayerPartsTBL equipment row; with bUseUnderShirts the long-sleeve slots are
	/// left out, as the uniform brings its own (PlayerParts.EquipDefaultPartsList does the same).
	/// </summary>
	public void PreLoadPlayerDefaultParts(bool bUseUnderShirts, int[] equiplist)
	{
		for (int i = 0; i < equiplist.Length; ++i)
		{
			if (bUseUnderShirts && (PlayerEquipParts.underShirtL == (PlayerEquipParts)i || PlayerEquipParts.underShirtR == (PlayerEquipParts)i))
				continue;

			PreLoad(equiplist[i]);
		}
	}

	/// <summary>
	/// Loads the queued parts at the current graphics quality.
	/// </summary>
	public void LoadParts()
	{
		for (int i = 0; i < listPreLoad.Count; ++i)
			LoadParts_PartsID(listPreLoad[i]);

		listPreLoad.Clear();
	}

	public void LoadParts_PartsID(int nPartsID)
	{
		PartsItemData data = PlayerDefinePartsItemTBL.GetData(nPartsID);
		if (null == data)
			return;

		int quality = (int)GameSetting.gQuality;
		LoadPartsMesh(data);
		LoadPartsMaterial(data, quality);
		LoadPartsTexture(data, quality);
	}

	public GameObject LoadPartsMesh(PartsItemData data)
	{
		GameObject mesh;
		if (false == hashMesh.TryGetValue(data.nPartsID, out mesh) && false == string.IsNullOrEmpty(data.szMesh))
		{
			mesh = AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PathPlayerMeshItem, data.szMesh);
			hashMesh.Add(data.nPartsID, mesh);
		}

		return mesh;
	}

	/// <summary>
	/// The part's materials at that quality, one or two.
	/// </summary>
	public Material[] LoadPartsMaterial(PartsItemData data, int quality)
	{
		PartsItemOption option = data.option[quality];
		Material[] materials = new Material[(option.nMaterialCount > 1) ? 2 : 1];

		materials[0] = LoadMaterial(option.szMaterial1);
		if (materials.Length > 1)
			materials[1] = LoadMaterial(option.szMaterial2);

		return materials;
	}

	public Texture[] LoadPartsTexture(PartsItemData data, int quality)
	{
		PartsItemOption option = data.option[quality];
		Texture[] textures = new Texture[(option.nMaterialCount > 1) ? 2 : 1];

		textures[0] = LoadTexture(option.szTexture1Path, option.szTexture1);
		if (textures.Length > 1)
			textures[1] = LoadTexture(option.szTexture2Path, option.szTexture2);

		return textures;
	}

	/// <summary>
	/// A new object of the part for parent's model, dressed at the current quality; a part of a worn
	/// set gets the set's rim colour. Null when the part has no mesh.
	/// </summary>
	public GameObject GetPartsObject(GameObject parent, PartsItemData data, bool isSetEffect)
	{
		GameObject mesh = LoadPartsMesh(data);
		if (null == mesh)
			return null;

		GameObject obj = Object.Instantiate(mesh);
		obj.name = mesh.name;
		obj.layer = parent.layer;

		Renderer renderer = obj.GetComponentInChildren<Renderer>();
		if (null == renderer)
			return obj;

		int quality = (int)GameSetting.gQuality;
		PartsItemOption option = data.option[quality];
		Material[] materials = LoadPartsMaterial(data, quality);
		Texture[] textures = LoadPartsTexture(data, quality);
		int[] colors = { option.nColor1, option.nColor2 };
		EquipSetEffectData setEffect = isSetEffect ? EquipSetEffectTBL.GetData_ItemUID(data.nPartsID) : null;

		for (int i = 0; i < materials.Length; ++i)
		{
			if (null == materials[i])
				continue;

			Material material = new Material(materials[i]);
			if (null != textures[i])
				material.mainTexture = textures[i];

			TeamColorData color = (0 < colors[i]) ? TeamColorTBL.GetData(colors[i]) : null;
			if (null != color)
				material.color = color.color;

			if (null != setEffect)
			{
				material.SetColor("_RimColor", setEffect.partsEffectRimColor);
				material.SetFloat("_RimPower", setEffect.partsEffectRimPower);
			}

			materials[i] = material;
		}

		renderer.materials = materials;
		return obj;
	}

	//--------------------------------------------------------------------------
	// 유니폼 텍스쳐
	//--------------------------------------------------------------------------
	/// <summary>
	/// A texture by its path, or by name for the player name textures.
	/// </summary>
	public Texture GetTexture(string szTexture)
	{
		Texture texture;
		if (false == hashTexture.TryGetValue(szTexture, out texture))
		{
			int slash = szTexture.LastIndexOf('/');
			texture = (slash < 0) ? AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathPlayerTextureBackName, szTexture)
				: AssetLoader.LoadAsset<Texture>(szTexture.Substring(0, slash), szTexture.Substring(slash + 1));
			hashTexture.Add(szTexture, texture);
		}

		return texture;
	}

	/// <summary>
	/// The name plate textures: the blank one and, when the uniform prints names, the player's.
	/// </summary>
	public void PreLoadNameTexture(TeamUniformData uniform, string szNameTexture)
	{
		GetTexture("NONAME");
		if (uniform.useNameTexture && false == string.IsNullOrEmpty(szNameTexture))
			GetTexture(szNameTexture);
	}

	/// <summary>
	/// The one-digit back numbers of the uniform's font and its number 1000; the two-part textures
	/// of three-digit numbers load when asked for.
	/// </summary>
	public void LoadBackNumber(int uniformID)
	{
		TeamUniformData uniform = TeamUniformTBL.GetData(uniformID);
		if (null == uniform)
			return;

		string path = string.Format("{0}{1}/BNM{1}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType);
		for (int i = 0; i < 10; ++i)
			GetTexture(path + "2100" + i);

		GetTexture(path + "21000");
	}

	/// <summary>
	/// The material named materialName made from the material asset szMaterial, one per name;
	/// PlayerParts finds the name and number materials of a uniform by these names.
	/// </summary>
	public Material GetMaterial(string szMaterial, string materialName)
	{
		Material material;
		if (false == hashMaterial.TryGetValue(materialName, out material))
		{
			Material source = LoadMaterial(szMaterial);
			if (null != source)
			{
				material = new Material(source);
				material.name = materialName;
			}
			hashMaterial.Add(materialName, material);
		}

		return material;
	}

	//--------------------------------------------------------------------------
	// 장비
	//--------------------------------------------------------------------------
	/// <summary>
	/// The parts the player's worn equipment puts in place of his default ones, by slot, for when he
	/// bats (atkHash) and when he fields (defHash), and the parts of each set in setEquipIDs.
	/// isEnemyTeam changes nothing here.
	/// </summary>
	public void CheckEquipParts(PlayerBase playerBase, bool isPitcher, List<int> setEquipIDs, bool isEnemyTeam,
		out Dictionary<PlayerEquipParts, int> atkHash, out Dictionary<PlayerEquipParts, int> defHash, out Dictionary<int, List<int>> setList)
	{
		atkHash = new Dictionary<PlayerEquipParts, int>();
		defHash = new Dictionary<PlayerEquipParts, int>();
		setList = new Dictionary<int, List<int>>();

		if (null == playerBase)
			return;

		foreach (EquipUnit unit in playerBase.equipment.equips)
		{
			if (false == unit.isEquip)
				continue;

			bool bAtk, bDef;
			switch (unit.equipData.enum_EquipType)
			{
				case EquipType.Bat:
				case EquipType.BatterGlove:
				case EquipType.ElbowGuard:
				case EquipType.AnkleGuard:
				case EquipType.BatterGuard:
					bAtk = true; bDef = false;
					break;
				case EquipType.BatterDefGlove:
					bAtk = false; bDef = !isPitcher;
					break;
				case EquipType.BatterGoggles:
				case EquipType.BatterSpikes:
				case EquipType.BatterNecklace:
					bAtk = true; bDef = !isPitcher;
					break;
				default:
					bAtk = false; bDef = isPitcher && unit.equipData.isPitcher;
					break;
			}

			int[] partsIDs = { unit.equipData.partsItemLeft, unit.equipData.partsItemRight };
			foreach (int partsID in partsIDs)
			{
				PartsItemData data = (0 < partsID) ? PlayerDefinePartsItemTBL.GetData(partsID) : null;
				if (null == data)
					continue;

				if (bAtk) atkHash[data.eType] = partsID;
				if (bDef) defHash[data.eType] = partsID;

				if (null != setEquipIDs && setEquipIDs.Contains(unit.setID) && (bAtk || bDef))
				{
					if (false == setList.ContainsKey(unit.setID))
						setList.Add(unit.setID, new List<int>());
					setList[unit.setID].Add(partsID);
				}
			}
		}
	}

	//--------------------------------------------------------------------------
	private void PreLoad(params int[] partsIDs)
	{
		foreach (int partsID in partsIDs)
		{
			if (-1 != partsID && false == listPreLoad.Contains(partsID))
				listPreLoad.Add(partsID);
		}
	}

	private Material LoadMaterial(string szMaterial)
	{
		if (string.IsNullOrEmpty(szMaterial))
			return null;

		string key = ResourcePathConfig.g_PathPlayerMaterial + szMaterial;
		Material material;
		if (false == hashMaterial.TryGetValue(key, out material))
		{
			material = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathPlayerMaterial, szMaterial);
			hashMaterial.Add(key, material);
		}

		return material;
	}

	/// <summary>
	/// A part texture from the folder its option names, the part textures' folder when it names none.
	/// </summary>
	private Texture LoadTexture(string szPath, string szTexture)
	{
		if (string.IsNullOrEmpty(szTexture))
			return null;

		string folder = string.IsNullOrEmpty(szPath) ? ResourcePathConfig.g_PathPlayerTextureParts : szPath;
		return GetTexture(folder.TrimEnd('/') + "/" + szTexture);
	}
}
