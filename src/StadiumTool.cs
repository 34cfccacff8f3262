/*
 * Scans the "[Stadium]" scene tree into per-stadium, per-graphic-level lookups of objects and
 * day/sunset/night blend colors, then exports them as comma-separated tables or edits the colors
 * through the StadiumManager. Start runs the steps in order: tables are readied, then the stadium
 * scan fills hash, hashStadiumObject and hashColor, then camera presets load. Export, AcceptColor,
 * ColorSave and ColorLoad all work on those filled maps. The shared fields currentStadiumID and
 * nOption carry the stadium and level being handled, and must be set before CHCallBack,
 * GetSearchColor or the export path helpers run. Cameras are gathered from "[Camera]" and driven
 * through gameCamera.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using UnityEngine;
using LitJson;

public class StadiumTool : MonoBehaviour {
	public delegate void ChildHandler(GameObject child);

	/// <summary>
	/// Stadium ID being scanned or exported. LoadStadiumPrefab sets it per stadium and Export sets
	/// it per option; the path helpers and CHCallBack read it.
	/// </summary>
	int currentStadiumID = 0;
	/// <summary>
	/// Graphic level 0..2 of the option being scanned. It indexes the three per-level dictionaries
	/// used by CHCallBack and GetSearchColor.
	/// </summary>
	int nOption = 0;
	/// <summary>
	/// Maps stadium ID to three name-to-object dictionaries, one per graphic level. CHCallBack
	/// fills it, and CheckColorObject and GetSearchColor read it.
	/// </summary>
	public Dictionary<int, Dictionary<string, GameObject>[]> hashStadiumObject = new Dictionary<int, Dictionary<string, GameObject>[]>();

	[HideInInspector]
	public StadiumManager mgr	 = null;
    [HideInInspector]
    public StadiumOption loadTBL = null;
	[HideInInspector]
	public GameObject[]	camera	= null;
	public GameObject	gameCamera = null;
	/// <summary>
	/// One slot per CameraType value, holding presets for the non-auto-play types only.
	/// </summary>
	ICameraData[] 		camData;
	/// <summary>
	/// Auto-play presets in type order. Only types that had table rows are appended, so positions
	/// match type offsets only when every auto type has data.
	/// </summary>
	List<ICameraData>	autoCamData;

	/// <summary>
	/// When true, LoadStadiumPrefab skips its final pass that re-copies table colors.
	/// </summary>
	public bool reset = false;

	
	
	//	tbl data
	public Dictionary<string, GameObject[]> hash = new Dictionary<string, GameObject[]>();
	/// <summary>
	/// Maps stadium ID to three color sets, filled in the order options are found. A slot stays
	/// null when a stadium has fewer than three level options.
	/// </summary>
	public Dictionary<int, StadiumColor[]>	hashColor = new Dictionary<int, StadiumColor[]>();

	public List<GameObject> stadiumFullLoadList = new List<GameObject>();
	/// <summary>
	/// Filled by SetDefaltColor with copies of table colors for the current stadium and quality.
	/// </summary>
	public List<BlendColor> listBlendColor = new List<BlendColor>();
	
	/// <summary>
	/// Set by ActiveCamera; it is null when the requested type has no preset.
	/// </summary>
	public CameraData curCameraData { get; private set; }
	CameraLevel		camLevel = CameraLevel._02;

	// unity event =============================================================
	void Start() {
		// Tables must be matched and initialized before the scan, because GetStadiumID and
		// StadiumOptionColorTBL read them.
		TableRegister.OnMatchTBLs();

		// 사람들이 리소스정보를 참조하는 테이블이 있어서 이것은 Initialize 해줍니다.
		TableManager.Inst.Initialize();
		
		AssetLoader.UnloadUnstaticBundle();

		// The manager is created before the scan, so Update, AcceptColor and the color tools can
		// use it.
		mgr = new StadiumManager();

		LoadStadiumPrefab();

		LoadCamera();
	}
	
	void Update() {
		// Skips the manager until Start has created it.
		if (null != mgr)
			mgr.Update();
	}

	void FixedUpdate() {
	}

	/// <summary>
	/// Treats each child of "[Stadium]" as a stadium and each grandchild as a graphic option. For
	/// level options it registers every descendant object, builds one color set from
	/// StadiumOptionColorTBL and one from the materials, then merges them so table entries take
	/// precedence.
	/// </summary>
	public void LoadStadiumPrefab() {
		GameObject parent = GameObject.Find ("[Stadium]");
		if (null == parent) {
			Debug.LogError ("Not Found [Stadium] !!!");
			return;
		}

		// Only the object map is rebuilt here. hashColor and hash are added to, and Add throws on
		// a repeated key, so a second call on the same scene fails.
		hashStadiumObject = new Dictionary<int, Dictionary<string, GameObject>[]>();
		
		// 전체 스타디움
		for (int i = 0; i < parent.transform.childCount; ++i) {
			Transform stadium = parent.transform.GetChild(i);
			
			Dictionary<string, GameObject>[] dicTemp = new Dictionary<string, GameObject>[3];

			// An unmatched name yields -1. Stadium IDs must be distinct, because
			// hashStadiumObject.Add throws on a repeated key.
			currentStadiumID = GetStadiumID(stadium.name);

			for (int j = 0; j < dicTemp.Length; j++) {
				dicTemp[j] = new Dictionary<string, GameObject>();
			}

			// Registered before IterateChildren runs, because CHCallBack only stores objects for
			// IDs already present here.
			hashStadiumObject.Add(currentStadiumID, dicTemp);
			
			// arrSearchColor is the set kept in hashColor; arrDefaultColor only holds the
			// material-derived sets for merging.
			StadiumColor[] arrSearchColor = new StadiumColor[3];
			StadiumColor[] arrDefaultColor = new StadiumColor[3];
			hashColor.Add(currentStadiumID, arrSearchColor);
			
			// nIndex0 and nIndex1 count the filled slots. A stadium with more than three level
			// options would run past the three-slot arrays.
			int nIndex0 = 0;
			int nIndex1 = 0;
			
			
			GameObject[] option = new GameObject[4];

			// 스타디움 그래픽옵션 
			for (int j = 0; j < stadium.childCount; ++j) {
				Transform stadiumOption = stadium.GetChild(j);
				bool bFlag = false;
				
				// Tests run in order, so "_0" wins. For example, "A_1_0" goes to slot 0, not slot
				// 1.
				if (stadiumOption.name.Contains ("_0")) {
					option[0] = stadiumOption.gameObject;
					nOption = 0;
					bFlag = true;
				} else if (stadiumOption.name.Contains ("_1")) {
					option[1] = stadiumOption.gameObject;
					nOption = 1;
					bFlag = true;
				} else if (stadiumOption.name.Contains ("_2")) {
					option[2] = stadiumOption.gameObject;
					nOption = 2;
					bFlag = true;
				} else {
					option[3] = stadiumOption.gameObject;
				}

				
				if (bFlag) {
					
					// Every descendant must be registered into dicTemp[nOption] first, because
					// GetSearchColor only looks at registered objects.
					IterateChildren(stadiumOption.gameObject, CHCallBack, true );
					
					bool bTableFlag = false;
					
					// Color 수동 테이블 (로드)
					StadiumColor splColor = new StadiumColor();
					// Table entries are copied into new BlendColor objects, so later edits to
					// hashColor do not change the table's own objects.
					StadiumColor temp = StadiumOptionColorTBL.GetData(currentStadiumID, nOption);
					if (null != temp) {
						bTableFlag = true;
						splColor.stadiumID = currentStadiumID;
						splColor.graphic = nOption;
						splColor.colorData = new List<BlendColor>();
						
						foreach (BlendColor data in temp.colorData) {
							BlendColor blColor = new BlendColor();
							blColor.szGo = data.szGo;
							blColor.szMtrl = data.szMtrl;
							blColor.day = data.day;
							blColor.sunset = data.sunset;
							blColor.night = data.night;
							
							splColor.colorData.Add(blColor);
						}
						splColor.colorCount = splColor.colorData.Count;
						
						arrSearchColor[nIndex0] = splColor;
						nIndex0 ++;
					}
					


					// Color 자동 테이블 (생성)
					{
						StadiumColor color = new StadiumColor();
						// The out parameter replaces the freshly made StadiumColor, which is only
						// a placeholder.
						GetSearchColor(stadiumOption.gameObject, out color);

						color.stadiumID = currentStadiumID;
						color.graphic = nOption;
						color.colorCount = color.colorData.Count;
					
						arrDefaultColor[nIndex1] = color;
						nIndex1++;

						// Appends each scanned object/material pair that is missing from the table
						// set. For example, table (Seat, A) plus scanned (Seat, A) and (Roof, B)
						// adds only (Roof, B).
						if(bTableFlag) {

							foreach(BlendColor data in arrDefaultColor[nIndex1-1].colorData) {

								bool addFlag = true;
								foreach(BlendColor org in arrSearchColor[nIndex0-1].colorData) {
									if(org.szGo.Equals(data.szGo) && org.szMtrl.Equals(data.szMtrl)) {
										addFlag = false;
										break;
									}
								}

								if(addFlag) {
									BlendColor blColor = new BlendColor();
									blColor.szGo = data.szGo;
									blColor.szMtrl = data.szMtrl;
									blColor.day = data.day;
									blColor.sunset = data.sunset;
									blColor.night = data.night;
								
									arrSearchColor[nIndex0-1].colorData.Add(blColor);
									arrSearchColor[nIndex0-1].colorCount = arrSearchColor[nIndex0-1].colorData.Count;
								}
							}
						
						} else {
							// With no table row, the scanned set itself becomes the kept set,
							// shared by both arrays.
							arrSearchColor[nIndex0] = arrDefaultColor[nIndex1-1];
							nIndex0 ++;
						}
					}
				}
			}
			
			// Keyed by object name; two stadiums with the same name make Add throw.
			hash.Add( stadium.name, option  );

		}



		if (reset)	return;

		// For every kept set that has a table row, copies day, sunset and night into new Color32
		// values for each entry whose object and material names both match a table entry.
		foreach (KeyValuePair<int, StadiumColor[]> color in hashColor) {
			for (int i = 0; i < color.Value.Length; i++) {
				StadiumColor temp = StadiumOptionColorTBL.GetData(color.Value[i].stadiumID, color.Value[i].graphic);
				
				if (null != temp) {
					for (int j = 0; j < color.Value[i].colorData.Count; j++) {
						foreach (BlendColor data in temp.colorData) {
							if (color.Value[i].colorData[j].szGo.Equals(data.szGo) && color.Value[i].colorData[j].szMtrl.Equals(data.szMtrl)) {
								color.Value[i].colorData[j].day = new Color32(data.day.r, data.day.g, data.day.b, data.day.a);
								color.Value[i].colorData[j].sunset = new Color32(data.sunset.r, data.sunset.g, data.sunset.b, data.sunset.a);
								color.Value[i].colorData[j].night = new Color32(data.night.r, data.night.g, data.night.b, data.night.a);
							}
						}
					}
				}
			}
		}
	}
	
	// api =====================================================================
	void LoadCamera() {
		GameObject parent = GameObject.Find ("[Camera]");
		if (null == parent) {
			Debug.LogError ("Not Found [Camera] !!!");
			return;
		}
		
		camera = new GameObject[parent.transform.childCount];
		for (int i = 0; i < parent.transform.childCount; i++) {
			camera[i] = parent.transform.GetChild(i).gameObject;
		}
		
		InitCamera();
	}

	/// <summary>
	/// Returns one entry per material on each registered object of the current stadium and level
	/// that has a MeshRenderer, with day, sunset and night all set to the material's color. An
	/// unknown stadium returns an empty list.
	/// </summary>
	private void GetSearchColor(GameObject go, out StadiumColor color) {
		color = new StadiumColor();
		color.colorData = new List<BlendColor>();

		Dictionary<string, GameObject>[] dicTemp; 

		if(hashStadiumObject.TryGetValue(currentStadiumID, out dicTemp)) {
			foreach (KeyValuePair<string, GameObject> data in dicTemp[nOption]) {
				if(null != data.Value) {
					MeshRenderer render = data.Value.GetComponent<MeshRenderer>();
					if (null != render) {
						for (int i=0; i<render.sharedMaterials.Length; i++) {
							if(null == render.sharedMaterials[i]) {
								// Null material slots are logged and skipped, so one missing
								// material does not stop the scan.
								Debug.LogErrorFormat("Material 빠짐!! : 오브젝트 이름 ({0})",  data.Value.name);
								continue;
							}
							// "(Clone)" is stripped so instanced materials match table names. The
							// duplicate test is given go.name, the option object's name, while the
							// entry stores the renderer object's name.
							if(!CheckDuplicateMaterial (color.colorData, go.name, render.sharedMaterials[i].name.Replace ("(Clone)", string.Empty))) {
								BlendColor colorData = new BlendColor();
								//리소스내에 컬러값이 없는 것(씬에서 확인)도 있기때문에 기본color는 Import단계에서 처리하도록...
								colorData.szGo = data.Value.name;
								colorData.szMtrl = render.sharedMaterials[i].name.Replace ("(Clone)", string.Empty);
								colorData.day = render.sharedMaterials[i].color;
								colorData.sunset = render.sharedMaterials[i].color;
								colorData.night = render.sharedMaterials[i].color;
								
								color.colorData.Add(colorData);
							}
						}
					}
				}
			}
		}
	}

	public void Reset () {
		
	}

	/// <summary>
	/// Linear search returning the first table key, in dictionary enumeration order, whose resource
	/// string contains szName; -1 when none does.
	/// </summary>
	public int GetStadiumID(string szName) {
		Dictionary<int, StadiumData> copyDict = StadiumTBL.GetDicData();

		foreach (KeyValuePair<int, StadiumData> parser in copyDict) {
			if(parser.Value.resource.Contains(szName)) {
				return parser.Key;
			}
		}

		return -1;
	}

	/// <summary>
	/// Linear search by key; "NoName" when the ID is absent.
	/// </summary>
	public string GetStadiumName(int nID) {
		Dictionary<int, StadiumData> copyDict = StadiumTBL.GetDicData();
		
		foreach (KeyValuePair<int, StadiumData> parser in copyDict) {
			if(parser.Key == nID) {
				return parser.Value.name;
			}
		}
		
		return "NoName";
	}

	
	/// <summary>
	/// Writes two files into a new timestamped folder. StadiumOptionTBL.txt gets one line per
	/// stadium and level slot 0..2, listing objects and material properties.
	/// StadiumOptionColorTBL.txt gets the filtered color sets from hashColor.
	/// </summary>
	public void Export() {
		List<StadiumOption> listStadiumOption = new List<StadiumOption>();

		foreach (KeyValuePair<string, GameObject[]> stadium in hash) {
			// Length - 1 leaves out slot 3, which holds the child that matched no level name.
			for (int j = 0; j < stadium.Value.Length - 1; j++) {
				if(null == stadium.Value[j])	continue;

				StadiumOption stadiumOption = new StadiumOption();

				stadiumOption.nTeamNO = GetStadiumID(stadium.Key);
				if(-1 == stadiumOption.nTeamNO) {
					Debug.LogError(string.Format("Not foun StadiumID ({0})", stadium.Key));
					continue;
				}

				// Must be set before ExportMaterialProperty, because the path helpers and
				// CheckExportName read it.
				currentStadiumID = stadiumOption.nTeamNO;
				// The slot index is cast straight to the quality enum, so slot j is stored as
				// level j.
				stadiumOption.eLevel = (GameSetting.GrapicQuality)j;

				List<StadiumObject> listStadiumObject = new List<StadiumObject>();
				Transform stadiums = stadium.Value[j].transform;
				for (int k = 0; k < stadiums.childCount; k++) {
					StadiumObject optionObject = new StadiumObject();
					
					Transform option = stadiums.GetChild(k);

					if(option.name.Contains("Display_3DUI") || option.name.Contains("Time_3DUI"))
						continue;

					// A child with children is replaced by its direct children. Its own renderer
					// and any deeper descendants are not exported.
					if(0 < option.childCount) {
						for (int l=0; l<option.childCount; l++) {
							Transform childs = option.GetChild(l);
							
							if(null != childs) {
								StadiumObject optionChilds = new StadiumObject();
								
								List<StadiumMaterial> listMaterials = new List<StadiumMaterial>();
								MeshRenderer render = childs.GetComponent<MeshRenderer>();
								if(null != render) {
									for (int m=0; m<render.sharedMaterials.Length; m++) {
										// Null and built-in "Default-Material" slots are dropped
										// silently in this branch; the flat branch logs null
										// slots.
										if(null == render.sharedMaterials[m] || render.sharedMaterials[m].name.Equals("Default-Material"))	continue;
										
										listMaterials.Add(ExportMaterialProperty(childs.gameObject.name,render.sharedMaterials[m]));
									}
								}
								
								optionChilds.szObject = childs.name;
								optionChilds.nMaterialCnt = listMaterials.Count;
								optionChilds.materials = listMaterials.ToArray();
								
								listStadiumObject.Add(optionChilds);
							}
							
						}
					} else {
						List<StadiumMaterial> listMaterials = new List<StadiumMaterial>();
						MeshRenderer render = option.GetComponent<MeshRenderer>();
						if(null != render) {
							for (int l=0; l<render.sharedMaterials.Length; l++) {
								if(null == render.sharedMaterials[l]) {
									Debug.LogWarning(string.Format("Material is Null ({0}) / ({1})", stadium.Key, option.name));
									continue;
								}
								if(render.sharedMaterials[l].name.Equals("Default-Material"))	continue;
								
								
								listMaterials.Add(ExportMaterialProperty(option.gameObject.name,render.sharedMaterials[l]));
							}
						}
						
						optionObject.szObject = option.name;
						optionObject.nMaterialCnt = listMaterials.Count;
						optionObject.materials = listMaterials.ToArray();
						
						listStadiumObject.Add(optionObject);
					}
				}

				stadiumOption.nObjectCnt = listStadiumObject.Count;
				stadiumOption.objects = listStadiumObject.ToArray();


				listStadiumOption.Add(stadiumOption);
			}
		}


		// Replaces "Assets" in the data path; for example, "/proj/Assets" becomes
		// "/proj/[ExportFiles]/[StadiumOption]".
		string dir = Application.dataPath.Replace("Assets", "[ExportFiles]/[StadiumOption]");
		// A per-second timestamp gives each export its own subfolder.
		string date = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		string outfile = string.Format("{0}/{1}/StadiumOptionTBL.txt", dir, date);
		
		DirectoryInfo di = new DirectoryInfo(dir);
		if (di != null)
		{
			// Create does nothing when the folder already exists, so repeated exports are fine.
			di.Create();
		}
		di = new DirectoryInfo (string.Format("{0}/{1}", dir, date));
		if (di != null) {
			di.Create();
		}
		
		// Opens in append mode; the timestamped folder normally makes the file new.
		StreamWriter writer = new StreamWriter(outfile, true);


		foreach (StadiumOption tbl in listStadiumOption) {
			StadiumOption line = tbl;
			
			// Line layout: ID, level, object count, then for each object its name and material
			// count; each material adds name, shader, value count, values, texture count, and for
			// each texture r, g, b, a, tiling x, tiling y, offset x, offset y and path. Every
			// token ends with a comma.
			string szValue = "";
			
			//	StadiumID
			szValue += tbl.nTeamNO.ToString() + ",";
			
			//	eLevel
			szValue += ((int)line.eLevel).ToString() + ",";
			
			//	nObjectCnt
			szValue += line.nObjectCnt.ToString() + ",";
			
			
			for (int i = 0; i < line.objects.Length; i++) {
				StadiumObject tempObject = line.objects[i];
				szValue += tempObject.szObject + ",";
				
				//	temp.nMaterialCnt
				szValue += tempObject.nMaterialCnt.ToString() + ",";
				
				
				for (int j = 0; j < line.objects[i].materials.Length; j++) {
					StadiumMaterial mtrl = line.objects[i].materials[j];
					szValue += mtrl.szMaterial + ",";
					szValue += mtrl.szShader + ",";
					
					//	value 
					szValue += mtrl.valueCount.ToString() + ",";
					for (int k = 0; k < mtrl.valueCount; k++) {
						// InvariantCulture keeps '.' as the decimal mark whatever the machine
						// locale.
						szValue += mtrl.fValue[k].ToString(CultureInfo.InvariantCulture) + ",";
					}
					
					szValue += mtrl.nTextureCnt.ToString() + ",";
					for (int k = 0; k < mtrl.nTextureCnt; k++) {
						//	texture
						szValue += mtrl.Color[k].r.ToString(CultureInfo.InvariantCulture) + ",";
						szValue += mtrl.Color[k].g.ToString(CultureInfo.InvariantCulture) + ",";
						szValue += mtrl.Color[k].b.ToString(CultureInfo.InvariantCulture) + ",";
						szValue += mtrl.Color[k].a.ToString(CultureInfo.InvariantCulture) + ",";
						
						szValue += mtrl.ptTiling[k].x.ToString(CultureInfo.InvariantCulture) + ",";
						szValue += mtrl.ptTiling[k].y.ToString(CultureInfo.InvariantCulture) + ",";
						
						szValue += mtrl.ptOffset[k].x.ToString(CultureInfo.InvariantCulture) + ",";
						szValue += mtrl.ptOffset[k].y.ToString(CultureInfo.InvariantCulture) + ",";
						
						szValue += mtrl.szTexture[k] + ",";
					}
				}
			}
			
			writer.WriteLine(szValue);
			writer.Flush();
		}
		
		writer.Close();



		// ============================ Color TBL =============================================================
		outfile = string.Format("{0}/{1}/StadiumOptionColorTBL.txt", dir, date);
		// Overwrite mode. Each set is written as an ID line, a graphic line, a count line, then
		// one 14-field line per entry with no trailing comma.
		writer = new StreamWriter(outfile, false);
		
		foreach (KeyValuePair<int, StadiumColor[]> tbls in hashColor) {
			for (int i = 0; i < tbls.Value.Length; i++) {
				if(null == tbls.Value[i])	continue;
				// Filtering changes hashColor in place. The slot index i is used as the graphic
				// level for the object lookup.
				tbls.Value[i].colorData = CheckColorObject(i,tbls.Key, tbls.Value[i].colorData);
				tbls.Value[i].colorData = CheckOldColor(tbls.Value[i].colorData);
				tbls.Value[i].colorCount = tbls.Value[i].colorData.Count;
				
				writer.WriteLine(tbls.Key.ToString());
				writer.Flush();
				
				writer.WriteLine(tbls.Value[i].graphic);
				writer.Flush();
				
				writer.WriteLine(tbls.Value[i].colorCount);
				writer.Flush();
				
				foreach (BlendColor color in tbls.Value[i].colorData) {
					string szColor = string.Empty;
					
					szColor +=  color.szGo + ",";
					szColor +=  color.szMtrl + ",";
					
					szColor +=  color.day.r.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.day.g.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.day.b.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.day.a.ToString(CultureInfo.InvariantCulture) + ",";
					
					szColor +=  color.sunset.r.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.sunset.g.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.sunset.b.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.sunset.a.ToString(CultureInfo.InvariantCulture) + ",";
					
					szColor +=  color.night.r.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.night.g.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.night.b.ToString(CultureInfo.InvariantCulture) + ",";
					szColor +=  color.night.a.ToString(CultureInfo.InvariantCulture);
					
					writer.WriteLine(szColor);
					writer.Flush();
				}
			}
		}
		writer.Close();
		
		Debug.LogError("Export Success!");
	}

	/// <summary>
	/// Removes every "stadium_" occurrence; for example, "stadium_X" becomes "X".
	/// </summary>
	public string GetStadiumName(string szFullname) {
		return szFullname.Replace ("stadium_", string.Empty);
	}
	
	/// <summary>
	/// Fixed arrays allow at most three float values and four textures per shader. The method
	/// returns null when the material path cannot be resolved or the shader has no ShaderTBL row.
	/// </summary>
	public StadiumMaterial ExportMaterialProperty(string szGo, Material mtrl) {
		StadiumMaterial data = new StadiumMaterial();
		data.Color		= new Color[4];
		data.ptTiling	= new Vector2[4];
		data.ptOffset	= new Vector2[4];
		data.szTexture	= new string[4];
		data.fValue		= new float[3];
		
		data.szShader = mtrl.shader.name;

		bool isSkyBox = false;
		// The material name goes through CheckExportName before the path lookup, while
		// GetTexturePathExport below gets the raw name.
		data.szMaterial = GetMaterialPathExport(CheckExportName(mtrl.name), mtrl.shader.name, out isSkyBox);

		if (data.szMaterial.Equals (string.Empty)) {
			Debug.LogErrorFormat("Material Path is Empty!!! (StadiumMaterialTBL / {0})", mtrl.name);
			return null;
		}
		
		ShaderData shader = ShaderTBL.GetData(mtrl.shader.name);
		if (null != shader) {
			//	value
			data.valueCount = shader.valueCount;
			if (0 < data.valueCount) {
				for (int i = 0; i < data.valueCount; i++) {
					data.fValue[i] = mtrl.GetFloat(shader.valueName[i]);
				}
			}
			
			//	Texture
			if(!isSkyBox) {
				data.nTextureCnt = shader.textureCount;
				if (0 < data.nTextureCnt) {
					for (int i = 0; i < data.nTextureCnt; i++) {
						Texture texture = mtrl.GetTexture(shader.textureName[i]);
						data.ptTiling[i] = mtrl.GetTextureScale(shader.textureName[i]);
						data.ptOffset[i] = mtrl.GetTextureOffset(shader.textureName[i]);
						
						data.szTexture[i] = GetTexturePathExport(mtrl.name, i, shader.name) + texture.name;
					}
					// Only the first color slot is set, taken from the shader's tint property.
					data.Color[0] = mtrl.GetColor(shader.textureColorName);
				}
			}
			
			
			return data;
		} else {
			Debug.LogErrorFormat("ShaderData is Empty!!! (ShaderTBL / {0})", mtrl.shader.name);
		}
		
		return null;
	}
	
	/// <summary>
	/// Resolves the export path from the StadiumMaterialTBL row found by name, shader and
	/// name-derived type. Skybox and common paths are prefix plus name. For stadium-only materials,
	/// materialPath is a format string with {0} the stadium resource without "stadium_" and {1} the
	/// material name. Any other case returns an empty string, which the caller treats as failure.
	/// </summary>
	public string GetMaterialPathExport(string szMtrl, string shaderName, out bool isSkyBox) {
		isSkyBox = false;

		StadiumMaterialData data = StadiumMaterialTBL.GetData(szMtrl, shaderName, Name2MaterialType(szMtrl));
		if (null != data) {
			// The skybox flag comes from the table row's type, not from the name.
			isSkyBox = data.type == StadiumMaterialType.skybox;

			switch (data.type) {
			case StadiumMaterialType.skybox:
				return data.materialPath + szMtrl;
				
			case StadiumMaterialType.common:		// common
				return data.materialPath + szMtrl;
				
			case StadiumMaterialType.stadiumOnly:	// 스타디움 전용 매터리얼
				StadiumData stadium = StadiumTBL.GetData(currentStadiumID);
				if (null != stadium) {
					return string.Format(data.materialPath, stadium.resource.Replace("stadium_", string.Empty), szMtrl);
				}
				break;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Gives the folder for texture slot index, and the caller appends the texture file name.
	/// Folders named "SKYBOX" or "DATA" resolve under the stadium's own path via szInitial; any
	/// other folder resolves under the shared stadium texture path.
	/// </summary>
	public string GetTexturePathExport(string mtrl, int index, string shaderName) {
		StadiumData stadium = StadiumTBL.GetData(currentStadiumID);
		if (null == stadium)	return string.Empty;
		
		StadiumMaterialData data = StadiumMaterialTBL.GetData(mtrl, shaderName, Name2MaterialType(mtrl));
		if (null != data) {
			// Only negative indexes are rejected here; the upper bound relies on texturePath being
			// long enough.
			if(0 > index) {
				Debug.LogErrorFormat("Texture Path Index Error!!! ( {0} / {1} )",data.textureCount, index );
				return string.Empty;
			}

			switch(data.texturePath[index]) {
			case "SKYBOX" :
			case "DATA" :
				return string.Format(ResourcePathConfig.g_PathStadium, stadium.szInitial, data.texturePath[index]);
			}
			
			return string.Format("{0}{1}/", ResourcePathConfig.g_PathTextureStadium, data.texturePath[index]);

		} else {
			Debug.LogErrorFormat("Texture Path is Empty!!! (StadiumMaterialTBL / {0})", mtrl);
		}
		
		
		return string.Empty;
	}

	/// <summary>
	/// Case-sensitive and checked in order, so "common_SkyBox" counts as skybox.
	/// </summary>
	public StadiumMaterialType Name2MaterialType(string name)
	{
		if(name.Contains("SkyBox")) {
			return StadiumMaterialType.skybox;
		} else if(name.Contains("common")) {
			return StadiumMaterialType.common;
		}
		return StadiumMaterialType.stadiumOnly;
	}
	
	/// <summary>
	/// Names containing one of six digit pairs lose their first szInitial-length characters and
	/// gain a "SkyBox" prefix. For example, with initial "AB", "AB0_1" becomes "SkyBox0_1". Other
	/// names, or an unknown stadium, are returned unchanged.
	/// </summary>
	public string CheckExportName(string name) {
		if(name.Contains("0_0") || name.Contains("0_1") || name.Contains("0_2") || name.Contains("1_0") || name.Contains("1_1") || name.Contains("1_2") ) {
			StadiumData stadium = StadiumTBL.GetData(currentStadiumID);
			if(null != stadium) {
				return string.Format("SkyBox{0}", name.Remove(0, stadium.szInitial.Length));
			}
		}
		
		return name;
	}

	/// <summary>
	/// Turns off all four slots of every stadium, including the slot that matched no level name.
	/// </summary>
	public void DeactiveAllStadium() {
		foreach (KeyValuePair<string, GameObject[]> data in hash) {
			for (int i = 0; i < data.Value.Length; i++) {
				if(null != data.Value[i])
					data.Value[i].SetActive(false);
			}
		}
	}
	
	public void SetStadium() {
		mgr.Reset ();
		mgr.Initialize (true);
	}
	
	/// <summary>
	/// Replaces the stored set for the manager's stadium and current quality with copies of
	/// mgr.listBlendColor, then reapplies the blend. Copying keeps later manager edits from
	/// changing hashColor.
	/// </summary>
	public void AcceptColor() {
		foreach(KeyValuePair<int, StadiumColor[]> value in hashColor) {
			if(mgr.stadiumData.uID == value.Key) {
				for (int i=0; i<value.Value.Length; i++) {
					if(value.Value[i].graphic == (int)GameSetting.gQuality) {
						value.Value[i].colorData.Clear();
						
						foreach(BlendColor c in mgr.listBlendColor) {
							BlendColor tempColor = new BlendColor();
							tempColor.szGo = c.szGo;
							tempColor.szMtrl = c.szMtrl;
							tempColor.day = c.day;
							tempColor.sunset = c.sunset;
							tempColor.night = c.night;
							
							value.Value[i].colorData.Add(tempColor);
						}

						// Only the first slot with the matching graphic level is updated.
						break;
					}
				}
			}
		}

		// Runs even when no stadium matched, which just redraws the current colors.
		mgr.SetDayNight (mgr.currBlendValue);
	}

	/// <summary>
	/// Refills listBlendColor with copies of the table colors for the current stadium and quality.
	/// With no table row, the list is left as it was.
	/// </summary>
	public void SetDefaltColor() {
		StadiumColor data = StadiumOptionColorTBL.GetData(mgr.stadiumData.uID, (int)GameSetting.gQuality);
		
		if (null != data) {
			listBlendColor.Clear();
			foreach (BlendColor temp in data.colorData) {
				//설정 리스트로 넣어준다..
				BlendColor color = new BlendColor();
				color.szGo = temp.szGo;
				color.szMtrl = temp.szMtrl;
				color.day = temp.day;
				color.sunset = temp.sunset;
				color.night = temp.night;
				
				listBlendColor.Add(color);
			}
		}

	}

	/// <summary>
	/// Saves to Assets/Resources/TBL/BlendColor/&lt;team&gt;_&lt;level&gt;.txt; for example, team 3
	/// at level 1 gives "3_1.txt". The first line is the count, then one 14-value line per entry,
	/// which ColorLoad reads back.
	/// </summary>
	public void ColorSave() {
		Directory.CreateDirectory (Application.dataPath + "/Resources/TBL/BlendColor/");
		string path = Application.dataPath + "/Resources/TBL/BlendColor/" + mgr.stadiumOptionData.nTeamNO.ToString () + "_" + (int)(mgr.stadiumOptionData.eLevel) +".txt";
		
		StreamWriter writer = new StreamWriter(path, false);
		writer.WriteLine(mgr.listBlendColor.Count.ToString ());

		for (int i = 0; i < mgr.listBlendColor.Count; i++) {
			string szColor = string.Empty;
			szColor +=  mgr.listBlendColor[i].szGo + ",";
			szColor +=  mgr.listBlendColor[i].szMtrl + ",";
			szColor +=  mgr.listBlendColor[i].day.r.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].day.g.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].day.b.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].day.a.ToString(CultureInfo.InvariantCulture) + ",";

			szColor +=  mgr.listBlendColor[i].sunset.r.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].sunset.g.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].sunset.b.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].sunset.a.ToString(CultureInfo.InvariantCulture) + ",";
			
			szColor +=  mgr.listBlendColor[i].night.r.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].night.g.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].night.b.ToString(CultureInfo.InvariantCulture) + ",";
			szColor +=  mgr.listBlendColor[i].night.a.ToString(CultureInfo.InvariantCulture) + ",";

			writer.WriteLine(szColor);
			writer.Flush();			
		}
		
		writer.Close();
		Debug.LogError("저장 됐쪄영!");
	}

	/// <summary>
	/// Loads the file ColorSave wrote, through Resources by name without extension. A missing file
	/// logs and changes nothing.
	/// </summary>
	public void ColorLoad() {
		TextAsset textAsset = Resources.Load<TextAsset>(string.Format("TBL/BlendColor/{0}", mgr.stadiumOptionData.nTeamNO.ToString () + "_" + (int)(mgr.stadiumOptionData.eLevel)));
		
		if (null == textAsset) {
			Debug.LogError("파일 엄쪄영!");
			return;
		}
		//	부분 처리는 완료, 계속파싱을 위한 stream처리
		MemoryStream stream = new MemoryStream(textAsset.bytes);
		StreamReader reader = new StreamReader(stream, Encoding.UTF8);
		
		string[] tokens = null;
		string szString = reader.ReadLine();
		// Splits on the ',' character. The trailing comma ColorSave writes gives an empty last
		// token that is never read.
		tokens = szString.Split(","[0]);
		
		int nCountcolor = int.Parse(tokens[0]);
		for (int i=0; i<nCountcolor; i++) {
			int index = 0;

			szString = reader.ReadLine();
			tokens = szString.Split(","[0]);
			BlendColor color = new BlendColor();
			color.szGo = tokens[index++];
			color.szMtrl = tokens[index++];
			// Each component is parsed as a byte, so values must lie in 0..255 or Parse throws.
			color.day = new Color32(byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture));
			color.sunset = new Color32(byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture));
			color.night = new Color32(byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture), byte.Parse(tokens[index++], CultureInfo.InvariantCulture));

			// Entries are matched to the manager's list by object and material name. Unmatched
			// entries are logged and dropped, so the list never grows.
			int findIndex = mgr.FindBlendColorIndex(color.szGo, color.szMtrl);

			if(-1 == findIndex) {
				Debug.Log(string.Format("없다 {0} / {1}", color.szGo, color.szMtrl));
			} else {
				mgr.listBlendColor[findIndex] = color;
			}
		}
		
		Debug.LogError("로드 했쪄영!");
		// Copies the loaded colors into hashColor and redraws them.
		AcceptColor ();
	}

	/// <summary>
	/// Copies the given three colors onto every manager entry with the same material name, on any
	/// object. For example, material "seat" on "A" and on "B" both change.
	/// </summary>
	public void SetAllColor(BlendColor color)
	{
		foreach (BlendColor listColor in mgr.listBlendColor) {
			if(listColor.szMtrl.Equals(color.szMtrl)) {
				listColor.day = color.day;
				listColor.sunset = color.sunset;
				listColor.night = color.night;
			}
		}
		AcceptColor ();
	}




	// tool =============================================
	public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		DoIterate(gameObject, childHandler, recursive);
	}
	
	/// <summary>
	/// Depth-first, parent first: the handler sees each child before that child's own children.
	/// Objects whose names contain the 3D UI markers are not descended into, and a null root does
	/// nothing.
	/// </summary>
	private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive) {
		if (null == gameObject)		return;
		
		if(gameObject.name.Contains("Display_3DUI") || gameObject.name.Contains("Time_3DUI"))	return;
		int i = 0;
		
		Transform childTransform = null;
		for (i = 0; i < gameObject.transform.childCount; i++) {
			childTransform = gameObject.transform.GetChild(i);
			childHandler(childTransform.gameObject);
			if (recursive) {
				DoIterate(childTransform.gameObject, childHandler, true);
			}
		}
	}
	
	/// <summary>
	/// Registers the child under its name for the current stadium and level. The first object with
	/// a name is kept and later same-named objects are ignored, since colors are matched by name.
	/// </summary>
	void CHCallBack(GameObject child) {
		if(child.name.Contains("Display_3DUI") || child.name.Contains("Time_3DUI"))	return;

		Dictionary<string, GameObject>[] dicTemp; 

		if(hashStadiumObject.TryGetValue(currentStadiumID, out dicTemp)) {
			if(!dicTemp[nOption].ContainsKey(child.name)) {
				dicTemp[nOption].Add(child.name, child);
			}
		}
	}

	/// <summary>
	/// Check the duplicate material.
	/// 배경용 Material, Display용 Material 은 다른 df_s/d 통일이 안되서 화면이 어색해 보이고, Color도 못바꿔서 처리해줄 수 없는 Material 은 Skip합니다.
	/// </summary>
	/// <returns><c>true</c>, if duplicate material was checked, <c>false</c> otherwise.</returns>
	/// <param name="listColor">List color.</param>
	/// <param name="szGo">Sz go.</param>
	/// <param name="szMtrl">Sz mtrl.</param>
	public bool CheckDuplicateMaterial(List<BlendColor> listColor, string szGo, string szMtrl) {
		foreach (BlendColor color in listColor) {
			if (szMtrl.Contains(color.szMtrl) && szGo.Contains(color.szGo)) {
				return true;
			}
		}

		if (szMtrl.Contains("_texture_01") || szMtrl.Contains("_texture_02") || szMtrl.Contains("_etc_01")
			|| szMtrl.Contains("_etc_02") || szMtrl.Contains("_sky_tree_") || szMtrl.Contains("_alpha_")
			|| szMtrl.Contains("_commercial_01") || szMtrl.Contains("_display_01") || szMtrl.Contains("_distance_")
			|| szMtrl.Contains("_GLR_") || szMtrl.Contains("_ground_01") || szMtrl.Contains("_ground_02")
			|| szMtrl.Contains("_ground_H") || szMtrl.Contains("_ground_logo") || szMtrl.Contains("_Lightray_")
			|| szMtrl.Contains("_mound_01") || szMtrl.Contains("_plate_01") || szMtrl.Contains("_Post_obj_01")
			|| szMtrl.Contains("common_lightray_01") || szMtrl.Contains("_water_01") || szMtrl.Contains("_tree_01")
			|| szMtrl.Contains("common_light_01") || szMtrl.Contains("common_lightRAY") || szMtrl.Contains("common_tree_01")
			|| szMtrl.Contains("DUGOUT_AWAY") || szMtrl.Contains("DUGOUT_HOME") || szMtrl.Contains("FLAG_AWAY")
			|| szMtrl.Contains("FLAG_HOME") || szMtrl.Contains("FLAG_KOREA") || szMtrl.Contains("FLAG_MLB") 
			|| szMtrl.Contains("FLAG_CPBL") || szMtrl.Contains("commercial_01") || szMtrl.Contains("commercial_02")
			|| szMtrl.Contains("slide_c_01") || szMtrl.Contains("staff_01") || szMtrl.Contains("MLB_commercial_01"))
		{
			return false;
		}

		return true;
	}
	
	// cam =======================================
	public void SetViewCamera(int index) {
		for (int i = 0; i < camera.Length; i++) {
			if(-1 == index) {
				camera[i].SetActive(false);
			} else {
				camera[i].SetActive(index == i);
			}
		}
	}
	
	/// <summary>
	/// Builds presets at level _02 for each camera type that has rows; several rows are wrapped in
	/// CameraDataEx. Auto-play types from start to end inclusive go into autoCamData, others into
	/// their own camData slot. Animation clips are loaded once each from Resources/Camera.
	/// gameCamera must be assigned.
	/// </summary>
	public void InitCamera() {
		camData = new ICameraData[(int)CameraType.Max];
		
		autoCamData = new List<ICameraData>();
		
		camLevel = CameraLevel._02;
		
		//-- Animation component
		Animation anim = gameCamera.GetComponent<Animation>();
		if (null == anim) {
			// ActiveCamera later relies on this component to play or stop clips.
			anim = gameCamera.AddComponent<Animation>();
		}
		
		List<CameraData> array = new List<CameraData>();
		for (int i = 0; i < (int)CameraType.Max; ++i) {
			if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, array))
				continue;
			
			if ((int)CameraType.AutoPlayCameraStart <= i && i <= (int)CameraType.AutoPlayCamera_End) {
				if (1 < array.Count) {
					autoCamData.Add(new CameraDataEx(array));
				} else {
					autoCamData.Add(array[0]);
				}
			} else {
				if (1 < array.Count) {
					camData[i] = new CameraDataEx(array);
				} else {
					camData[i] = array[0];
				}
			}
			
			foreach(CameraData param in array) {
				if(!string.IsNullOrEmpty(param.animationClip)) {
					if(null == anim.GetClip(param.animationClip)) {
						AnimationClip clip = Resources.Load(string.Format("Camera/{0}", param.animationClip)) as AnimationClip;
						if(null != clip) {
							anim.AddClip(clip, param.animationClip);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the preset's local position, rotation, field of view and clip planes to gameCamera,
	/// then plays its clip or stops animation. A missing preset leaves the camera unchanged.
	/// </summary>
	public void ActiveCamera(CameraType type) {
		curCameraData = GetCameraData(type);
		
		if (null != curCameraData) {
			Camera cam = gameCamera.GetComponent<Camera>();
			if (null != cam) {
				cam.transform.localPosition = curCameraData.position;
				cam.transform.localEulerAngles = curCameraData.rotation;
				
				cam.fieldOfView = curCameraData.fov;

				cam.nearClipPlane = curCameraData.near;
				cam.farClipPlane = curCameraData.far;

				if (!string.IsNullOrEmpty(curCameraData.animationClip)) {
					cam.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
				} else {
					cam.gameObject.GetComponent<Animation>().Stop();
				}
			}
		}
	}
	/// <summary>
	/// Types from the auto start up to, but not including, the end index autoCamData by offset; for
	/// example, start + 2 reads element 2. The end type always takes the last element, and all
	/// other types read camData.
	/// </summary>
	private CameraData GetCameraData(CameraType camType) {
		ICameraData data = null;
		if (CameraType.AutoPlayCameraStart <= camType && camType < CameraType.AutoPlayCamera_End) {
			data = autoCamData[(int)camType - (int)CameraType.AutoPlayCameraStart];
		} else if (camType == CameraType.AutoPlayCamera_End) {
			data = autoCamData[autoCamData.Count - 1];
		} else {
			data = camData[(int)camType];
		}
		
		if (null == data)	return null;
		
		return data.getData;
	}



	/// <summary>
	/// 옛날 .. Object가 다 Material single 일때 변경했던 오브젝트이며, 
	/// 숫자변경는 예로 MLB테마 변경 처럼 간단한 색 변경으로 사용했다..
	/// </summary>
	/// <param name="color">Color.</param>
	private List<BlendColor> CheckOldColor(List<BlendColor> color) {
		color = RemoveOldColor (color, "slide_c_01");
		color = RemoveOldColor (color, "DUGOUT_AWAY");
		color = RemoveOldColor (color, "DUGOUT_HOME");
		color = RemoveOldColor (color, "ground_logo_01");
		color = RemoveOldColor (color, "FLAG_AWAY_01");
		color = RemoveOldColor (color, "FLAG_HOME_01");
		color = RemoveOldColor (color, "FLAG_MLB_01");
		color = RemoveOldColor (color, "FLAG_MLB_02");
		color = RemoveOldColor (color, "FLAG_MLB_03");
		color = RemoveOldColor (color, "FLAG_MLB_04");
		color = RemoveOldColor (color, "FLAG_AWAY");
		color = RemoveOldColor (color, "FLAG_HOME");
		color = RemoveOldColor (color, "FLAG_KOREA");
		color = RemoveOldColor (color, "FLAG_CPBL_01");
		color = RemoveOldColor (color, "staff_01");
		color = RemoveOldColor (color, "commercial_01");
		color = RemoveOldColor (color, "commercial_02");
        
		return color;
	}

	/// <summary>
	/// Edits the passed list in place and returns it. The index is stepped back after a removal so
	/// the element that slides into place is still checked.
	/// </summary>
	private List<BlendColor> RemoveOldColor(List<BlendColor> color, string name) {
		for (int i = 0; i < color.Count; i++) {
			if(null != color[i] && color[i].szMtrl.Equals (name)) {
				color.Remove(color[i]);
				--i;
			}
		}
		return color;
	}
	
	
	
	//스타디움 GameObject 이름으로 있는지 체크하고 없으면 지우기(컬러값을 검색해서 GameObject가 없으면 무시하도록 처리하기 위해...)
	public List<BlendColor> CheckColorObject(int graphic, int stadiumID, List<BlendColor> color) {
		Dictionary<string, GameObject>[] dicTemp; 
		
		if(hashStadiumObject.TryGetValue(stadiumID, out dicTemp)) {
			for(int i = 0; i < color.Count; i++) {
				bool find = false;
				foreach(KeyValuePair<string, GameObject> data in dicTemp[graphic]) {
					if(data.Key.Equals(color[i].szGo)) {
						find = true;
						break;
					}
				}
				if(!find) {
					find = false;
					color.Remove (color[i]);
					--i;
				}
			}
		}

		return color;
	}
}
