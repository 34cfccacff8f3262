using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;
using Match;

/// <summary>
/// 선수 스키닝 Bone의 Scale 값 조절을 위함
/// 길이, 몸집, 크기 등을 개발중 조절하기 위함
/// 툴에서만 적용이되며, TBL을 만들어 게임에도 적용되게한다.
/// 
/// 현재 선택한 Bone만 수정이 가능하며, 하이라키에서 Bone들의 캡쳐도 가능.
/// </summary>
public class ScaleTool : MonoBehaviour
{
	public Player		player;

	/// <summary> Bone 수정을 위해 들어오는 GameObject 경로 </summary>
	public GameObject	goTarget;

	/// <summary> 현재 ScaleData 타입 </summary>
	public int			nCurrentScale = 0;

	/// <summary> 편집 중 대상 Bone에서 분리한 하위 오브젝트들 </summary>
	List<GameObject> listChild;

	/// <summary> 처음 로딩시에 보관용 TBL (초기화용) </summary>
	Dictionary<string, ScaleToolData> hashDefault;

	/// <summary> 파츠 로딩 시에 보관용 TBL (초기화용) </summary>
	Dictionary<string, ScaleToolData> hashOrig;
	Dictionary<string, Quaternion> hashRot;

	public List<ScaleData>			customData;

	public List<ScaleData>			customHash10;
	public List<ScaleData>			customHash11;
	public List<ScaleData>			customHash12;
	public List<ScaleData>			customHash13;
	public List<ScaleData>			customHash14;
	public List<ScaleData>			customHashEtc;
	public List<ScaleToolData>		listTmpSave;
	public PlayerTool				playerTool;

	public bool						bSolo		= false;

	public string			szCurrentTBL;
	private ScaleData		CurrcustomTBL;

	public Animator				animator;
	int							nAnimationType;

	void Start()
	{
		listChild		= new List<GameObject>();
		hashDefault		= new Dictionary<string, ScaleToolData>();
		hashOrig		= new Dictionary<string, ScaleToolData>();
		listTmpSave		= new List<ScaleToolData>();

		hashRot			= new Dictionary<string, Quaternion>();

		customData		= new List<ScaleData>();
		customHash10	= new List<ScaleData>();
		customHash11	= new List<ScaleData>();
		customHash12	= new List<ScaleData>();
		customHash13	= new List<ScaleData>();
		customHash14	= new List<ScaleData>();
		customHashEtc	= new List<ScaleData>();

		bSolo			= false;
	}

	/// <summary>
	/// ScaleData 타입을 받아 해당 Scale값으로 셋팅 및 백업
	/// </summary>
	/// <param name="nScaleData"> ScaleData Type </param>
	/// <param name="bInit"> 파츠 첫 로딩시에만 true </param>
	public void SetScaleData(int nScaleData, bool bInit = false)
	{
		if( null == player)
		{
			return;
		}

		// 수정을 했다가 다른 타입을 로딩하려면 무조건 로딩이 들어간다.
		EndEdit();
		player.parts.LoadBiped();

		// 이전 PartsID와 다음 ScaleData 타입을 비교해서
		// FatMesh 사용기준으로 넘어가는 지를 파악해 의상 커스텀이 리셋된다.
		PlayerPartsData partsTBL = PlayerPartsTBL.GetData( player.playerBase.playerData.partsID );

		if( null != partsTBL )
		{
			// The parts are re-equipped only when the fat-mesh use changes between the old and new
			// type. Either way the biped is reloaded afterwards.
			if( true == player.parts.IsUseFatMesh( nScaleData ) && false == player.parts.IsUseFatMesh( nCurrentScale ) )
			{
				player.parts.ResetUniform();
				playerTool.player.parts.EquipParts( playerTool.uniformData.nBodyFat );
				playerTool.player.parts.EquipParts( playerTool.uniformData.nPantsFat );
			}
			else if( false == player.parts.IsUseFatMesh( nScaleData ) && true == player.parts.IsUseFatMesh( nCurrentScale ) )
			{
				player.parts.ResetUniform();
				playerTool.player.parts.EquipParts( playerTool.uniformData.nBody );
				playerTool.player.parts.EquipParts( playerTool.uniformData.nPants );
			}

			player.parts.LoadBiped();

			player.parts.AddBackInfoMaterial();
			player.parts.SetBackInfo( this.playerTool.uniformData );
		}

		// FatMesh 변경의 경우 파츠를 다시 로딩해서 스킨컴바인한다.
		// 스킨컴바인 후 Merge를 다시 해줘야만 필드에서 보임.

		// 현재 TYPE 백업
		nCurrentScale = nScaleData;

		// Reset을 하는 것은 FatMesh를 왔다갔다 할 때 Reset을 안하면 커스텀 값이 남아있기 때문.
		ResetScale();

		// Scales are set to one first, so the loaded table applies to a neutral skeleton instead
		// of multiplying onto the previous type's values.
		Dictionary<string, GameObject> boneHash = player.parts.hashBone;

		if( null != boneHash )
		{
			foreach( KeyValuePair<string, GameObject> list in boneHash)
			{
				// Reset TBL을 읽기 전에 무조건 1,1,1로 변경
				list.Value.transform.localScale = Vector3.one;
			}
		}

		// ScaleData Table Load!
		player.parts.LoadScaleData( nScaleData );

		// 실제 파일 효과를 위해 기존 값 Backup
		SetOrig( bInit );
	}

	/// <summary> 임시로 외부 ScaleData TBL을 읽었을 때 </summary>
	public void SetScaleData( ScaleData customTBL )
	{
		// -1 marks a table loaded from file. SetOrig then takes bSolo flags from CurrcustomTBL
		// instead of ScaleDataTBL.
		nCurrentScale = -1;
		CurrcustomTBL = customTBL;

		ResetScale();

		Dictionary<string, GameObject> boneHash = player.parts.hashBone;

		if( null != boneHash )
		{
			foreach( KeyValuePair<string, GameObject> list in boneHash)
			{
				list.Value.transform.localScale = Vector3.one;
			}
		}

		// 넘어온 외부 TBL 기준으로 읽는다.
		for( int i = 0; i < customTBL.szName.Length; i++ )
		{
			GameObject go;

			if( player.parts.hashBone.TryGetValue( customTBL.szName[i], out go ) )
			{
				go.transform.localScale = customTBL.localScale[i];
				go.transform.localPosition = customTBL.localPos[i];
			}
		}

		// 현재 값 백업
		SetOrig( false );
	}

	public void SetOrig( bool bInit = false )
	{
		Dictionary<string, GameObject> boneHash = player.parts.hashBone;

		if( null != boneHash )
		{
			hashOrig.Clear();
			hashRot.Clear();

			foreach( KeyValuePair<string, GameObject> list in boneHash)
			{
				ScaleToolData data	= new ScaleToolData();

				data.szBipedName	= list.Key;

				data.vPos			= list.Value.transform.localPosition;
				data.vScale			= list.Value.transform.localScale;

				// Custom TBL을 읽었을 때
				if( -1 == nCurrentScale )
				{
					for( int i = 0; i < CurrcustomTBL.szName.Length; i++ )
					{
						if( CurrcustomTBL.szName[i].Equals( list.Key ) )
						{
							data.bSolo = CurrcustomTBL.bSolo[i];
						}
					}
				}
				// 현재 TBL을 읽었을 때
				else if( 0 < nCurrentScale )
				{
					ScaleData scaleTBL = ScaleDataTBL.GetData( nCurrentScale );

					if( null != scaleTBL )
					{
						for( int i = 0; i < scaleTBL.szName.Length; i++ )
						{
							if( scaleTBL.szName[i].Equals( list.Key ) )
							{
								data.bSolo = scaleTBL.bSolo[i];
							}
						}
					}
				}

				hashOrig.Add( data.szBipedName, data );
				// Rotations are kept so that stopping a preview animation can put the bones back
				// where they were.
				hashRot.Add( data.szBipedName, list.Value.transform.localRotation );
				
				// Dictionary.Add throws on a key that is already present, so bInit may be true
				// only for the first load into an empty hashDefault.
				if( true == bInit )
				{
					hashDefault.Add(data.szBipedName, data );
				}
			}
		}
	}

	public bool IsSolo( string szName )
	{
		ScaleToolData data;

		if( true == hashOrig.TryGetValue( szName, out data ) )
		{
			return data.bSolo;
		}

		// Bones missing from the backup are treated as not solo.
		return false;
	}

	/// <summary> 초기 Bone의 스케일 값으로 되돌림 </summary>
	public void ResetScale()
	{
		EndEdit();

		Dictionary<string, GameObject> boneHash = player.parts.hashBone;

		if( null != boneHash )
		{
			foreach( KeyValuePair<string, GameObject> list in boneHash)
			{
				ScaleToolData data;

				if( hashDefault.TryGetValue( list.Key, out data ) )
				{
					list.Value.transform.localScale = data.vScale;
					list.Value.transform.localPosition = data.vPos;
				}
			}
		}
	}

	/// <summary> 편집용 오브젝트를 생성해서 편집 모드 변경 </summary>
	public void SetEditObject()
	{
		if( null != goTarget )
		{
			// 하나만 편집하기 위함
			bSolo = true;
			// 셋팅값 종료지점
			listChild.Clear();
			// 하위의 파츠들을 캡쳐 해줌..
			for( int i = 0; i < goTarget.transform.childCount; i++ )
			{
				Transform child = goTarget.transform.GetChild( i );
				listChild.Add( child.gameObject );
			}

			// Children are detached so that scaling goTarget while editing does not carry over to
			// attached parts. EndEdit reattaches them from listChild.
			goTarget.transform.DetachChildren();
		}
	}
		
	public void ResetSolo()
	{
		ScaleToolData data;
		
		// goTarget must be set. The flag is written to the shared backup entry, which Export and
		// IsSolo later read.
		if( hashOrig.TryGetValue( goTarget.name, out data ) )
		{
			data.bSolo = false;
		}
	}

	public void SaveSolo()
	{
		ScaleToolData data;

		if( hashOrig.TryGetValue( goTarget.name, out data ) )
		{
			data.bSolo = bSolo;
		}
	}

	/// <summary> 편집용 오브젝트를 파기해서 편집 모드 종료 </summary>
	public void EndEdit(bool bReLoad = true)
	{
		if( null != goTarget )
		{
			bSolo = false;

			// This must run before goTarget is cleared, because it is the only reference to the
			// bone the children return to.
			for( int i = 0; i < listChild.Count; i++)
			{
				listChild[i].transform.parent = goTarget.transform;
			}

			goTarget = null;
			listChild.Clear();
		}

		if (true == bReLoad)
		{
			player.parts.LoadBiped();
		}
	}

	/// <summary>
	/// 선택한 Bone의 Scale 값 셋팅 함수
	/// </summary>
	public void SetReverseScale( GameObject go )
	{
		if( true == bSolo )
		{
			Debug.LogError("편집 종료후 사용하세용!");

			return;
		}

		// 전체 수정모드인지 솔로 모드인지를 백업
		bool bTargetSolo = false;

		ScaleToolData data;

		// This reads goTarget.name, so goTarget must be set when bSolo is false.
		if( hashOrig.TryGetValue( goTarget.name, out data ) )
		{
			bTargetSolo = data.bSolo;
		}

		if( true == bTargetSolo )
		{
			// 대상 Bone의 하위에 붙은 파츠들을 백업
			List<GameObject> child = new List<GameObject>();

			// 대상 Bone 오브젝트가 Find 되면 작업시작
			if( null != go )
			{
				child.Clear();

				// 하위의 파츠들을 캡쳐 해줌..
				for( int i = 0; i < go.transform.childCount; i++ )
				{
					Transform _child = go.transform.GetChild( i );
					child.Add( _child.gameObject );
				}

				// Scale을 옮기기 전에 하위 파츠들을 모두 내보낸다.
				go.transform.DetachChildren();

				// SPINE Object에 선택한 Parts의 Scale을 넣음.
				go.transform.localScale = goTarget.transform.localScale;

				for( int i = 0; i < child.Count; i++ )
				{
					child[i].transform.parent = go.transform;
				}

				child.Clear();
			}

			// 솔로 모드를 활성화 하려면, 전체 모드를 먼저 적용해야함.
			player.parts.LoadBiped();
		}
		else
		{
			// SPINE Object에 선택한 Parts의 Scale을 넣음.
			go.transform.localScale = goTarget.transform.localScale;
		}


		// 백업해 놓은 원본의 솔로모드 여부를 다시 넣는다.
		if( hashOrig.TryGetValue( go.name, out data ) )
		{
			data.bSolo = bTargetSolo;
		}
	}

	public List<string> GetChangeBipedList()
	{
		List<string> list = new List<string>();

		foreach( KeyValuePair<string, GameObject> bone in player.parts.hashBone)
		{
			ScaleToolData data;

			if( hashOrig.TryGetValue( bone.Key, out data ) )
			{
				// A bone counts as changed if its position differs from the backup or its scale is
				// not one. This works because every load starts from scale one.
				if( data.vPos != bone.Value.transform.localPosition || bone.Value.transform.localScale != Vector3.one )
				{
					list.Add( bone.Key );
				}
			}
		}

		return list;
	}

	/// <summary> 현재 적용된 Scale 값들로 TBL을 만들어 내보낸다 </summary>
	public void Export( string szFileName )
	{
		// 현재 수정중인 값 있으면 마무리할 후 진행
		EndEdit();

		// TBL 생성 경로가 없으면 폴더 생성
		System.IO.Directory.CreateDirectory( Application.dataPath + "/Resources/TBL/DevScaleToolTBL/" );

		string szPath = Application.dataPath + "/Resources/TBL/DevScaleToolTBL/" + szFileName + ".txt";

		// 값이 변경된 bone 목록
		List<string>	listBiped	= GetChangeBipedList();

		// The file is overwritten. Line one holds the count, and each following line is "name, px,
		// py, pz, sx, sy, sz, solo" with solo written as 1 or 0, matching what LoadCustomScaleData
		// parses.
		StreamWriter	sw			= new StreamWriter( szPath, false );

		// 개수를 우선 출력해줌.
		sw.WriteLine( listBiped.Count.ToString() );

		// Data들 Export
		for( int i = 0; i < listBiped.Count; i++ )
		{
			GameObject go;
			if( player.parts.hashBone.TryGetValue( listBiped[i], out go ) )
			{
				bool bSolo = false;
				ScaleToolData data;

				if( hashOrig.TryGetValue(listBiped[i], out data ) )
				{
					bSolo = data.bSolo;
				}

				string buffer = string.Format( CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
					listBiped[i],
					go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z,
					go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z,
					true == bSolo ? 1 : 0 );

				sw.WriteLine(buffer);
				sw.Flush();
			}
		}
		
		sw.Close();

		// Once exported, the current values are no longer tied to a ScaleDataTBL entry.
		nCurrentScale = 0;
	}

	/// <summary> 기존 ScaleData TBL 데이터 읽기 </summary>
	public void LoadCustomScaleData()
	{
		customData.Clear();

		customHash10.Clear();
		customHash11.Clear();
		customHash12.Clear();
		customHash13.Clear();
		customHash14.Clear();
		customHashEtc.Clear();

		TextAsset[] data = Resources.LoadAll<TextAsset>( "TBL/DevScaleToolTBL/" );

		for( int i = 0; i < data.Length; i++ )
		{
			MemoryStream ms = new MemoryStream( data[i].bytes );
			StreamReader sr = new StreamReader( ms, Encoding.UTF8 );

			ScaleData sd = new ScaleData();

			string first	= sr.ReadLine();

			// The first line must be the row count. int.Parse throws if it is missing or not a
			// number, and a short file makes ReadLine return null for the rows.
			int arrayCount	= int.Parse( first );

			sd.szName		= new string[arrayCount];
			sd.localPos		= new Vector3[arrayCount];
			sd.localScale	= new Vector3[arrayCount];
			sd.fValue		= new float[arrayCount, 6];
			sd.bSolo		= new bool[arrayCount];

			string[] split = null;

			for( int j = 0; j < arrayCount; j++ )
			{
				string buffer = sr.ReadLine();
				split = buffer.Split(',');

				sd.szName[j] = split[0];
				sd.localPos[j] = new Vector3( float.Parse(split[1], CultureInfo.InvariantCulture), float.Parse(split[2], CultureInfo.InvariantCulture), float.Parse(split[3], CultureInfo.InvariantCulture) );
				sd.localScale[j] = new Vector3( float.Parse(split[4], CultureInfo.InvariantCulture), float.Parse(split[5], CultureInfo.InvariantCulture), float.Parse(split[6], CultureInfo.InvariantCulture) );
				// Only the value 1 means solo. Any other integer reads as false.
				sd.bSolo[j] = int.Parse(split[7]) == 1 ? true : false;
				sd.szFile = data[i].name;
			}

			Debug.Log( string.Format( "[TABLE] {0} ScaleDataTBL Load Complete!!", data[i] ) );

			sr.Close();
			ms.Close();

			customData.Add( sd );

			// 스킨 별로 구분하여 Hash에 보관
			string[] fileSplit = data[i].name.Split('_');

			int nCode = 0;

			// Files whose name does not start with a number before '_' are grouped under
			// customHashEtc.
			if( true == int.TryParse( fileSplit[0], out nCode ) )
			{
				// Takes the hundred-thousands digit of the numeric file prefix to pick a list. For
				// example, 1234567 % 1000000 = 234567, and 234567 / 100000 = 2, so it goes to
				// customHash12. Digits 5 to 9 go to the default branch.
				int hashCode = ( nCode % 1000000 ) / 100000;

				switch( hashCode )
				{
					case 0: { customHash10.Add( sd ); } break;
					case 1: { customHash11.Add( sd ); } break;
					case 2: { customHash12.Add( sd ); } break;
					case 3: { customHash13.Add( sd ); } break;
					case 4: { customHash14.Add( sd ); } break;
					default:
						{
							Debug.LogError("파일 이름 이상함!");
						} break;
				}
			}
			else
			{
				customHashEtc.Add( sd );
			}

		}
	}

	#region Animation Test

	/// <summary>
	/// 선수 애니메이션 테스트 셋팅 함수
	/// </summary>
	public void SetAnimation( int nType, bool bUseSpecial = true, string szUseMotion = "" )
	{
		if( null == playerTool )
		{
			return;
		}

		// This value is passed to _SetSpecialMotion as its bLeft argument, so types 1 and 4 pick
		// the P_L_/B_L_ state names.
		bool bReplace = ( 1 == nType || 4 == nType ) ? true : false;	// 대치 여부

		bool bBatter = true;	// 선공, 후공

		switch( nType )
		{
			case 0:
			case 1:		playerTool.AtkEquip();		break;

			case 2:
				{
					bBatter = false;
					playerTool.CatcherEquip();
				}
				break;

			case 3:
			case 4:
				{
					bBatter = false;
					playerTool.DefEquip();
				}
				break;
		}

		nAnimationType = nType;

		// 애니메이터 컨트롤러
		RuntimeAnimatorController animatorController = playerTool.listAnimator[nAnimationType];

		animator = player.playerObject.GetComponent<Animator>();

		if( null == animator )
		{
			animator = player.playerObject.AddComponent<Animator>();
		}

		animator.runtimeAnimatorController = animatorController;

		// The override controller wraps the chosen base controller so that ReplaceAnimationClip
		// can swap clips without changing the shared asset.
		player.myOverrideController = new AnimatorOverrideController();
		player.myOverrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
		animator.runtimeAnimatorController = player.myOverrideController;
		
		// 애니메이션 클립 교체
		_SetSpecialMotion( bBatter, bReplace, bUseSpecial, szUseMotion );

		// 애니메이터 포지션 리셋
		animator.gameObject.transform.position = Vector3.zero;

		// 재생
		Play( true );
	}

	public void Play( bool bPlay )
	{
		if( true == bPlay )
		{
			// -1 means no preview is running.
			if( -1 == nAnimationType || null == animator )
			{
				return;
			}

			string play = string.Empty;

			// Only types 0 and 1 have a start state here. Other types pass an empty name to Play.
			switch( nAnimationType )
			{
				case 0:		play = "B_wait";		break;
				case 1:		play = "P_wait_1";		break;
			}

			animator.Play( play );
		}
		else
		{
			// Stopping restores position and rotation from the backups, while scale is left as
			// edited.
			Animator a = player.playerObject.GetComponent<Animator>();
			a.runtimeAnimatorController = null;

			animator = null;
			nAnimationType = -1;

			// 수치 값 원상 복귀
			Dictionary<string, GameObject> boneHash = player.parts.hashBone;

			if( null != boneHash )
			{
				foreach (KeyValuePair<string, GameObject> list in boneHash)
				{
					ScaleToolData data;
					
					if (hashOrig.TryGetValue(list.Key, out data))
					{
						list.Value.transform.localPosition = data.vPos;
					}

					Quaternion quat;

					if (hashRot.TryGetValue(list.Key, out quat))
					{
						list.Value.transform.localRotation = quat;
					}
				}
			}
		}
	}

	#endregion Animation Test

	public void SaveTmp(bool bSolo)
	{
		ScaleToolData data		= new ScaleToolData();

		data.szBipedName		= goTarget.name;

		data.vPos				= goTarget.transform.localPosition;
		data.vScale				= goTarget.transform.localScale;

		data.bSolo				= bSolo;

		listTmpSave.Add( data );
	}

	public void LoadTmp(int nIndex, bool _bSolo)
	{
		// nIndex must be within listTmpSave. Entries are only ever added by SaveTmp.
		ScaleToolData data = listTmpSave[nIndex];

		GameObject go;

		if( player.parts.hashBone.TryGetValue( data.szBipedName, out go ) )
		{
			// 솔로 모드를 활성화 하려면, 전체 모드를 먼저 적용해야함.
			if (true == _bSolo)
			{
				// 대상 Bone의 하위에 붙은 파츠들을 백업
				List<GameObject> child = new List<GameObject>();

				// 대상 Bone 오브젝트가 Find 되면 작업시작
				if (null != go)
				{
					child.Clear();

					// 하위의 파츠들을 캡쳐 해줌..
					for (int i = 0; i < go.transform.childCount; i++)
					{
						Transform _child = go.transform.GetChild(i);
						child.Add(_child.gameObject);
					}

					// Scale을 옮기기 전에 하위 파츠들을 모두 내보낸다.
					go.transform.DetachChildren();

					// SPINE Object에 선택한 Parts의 Scale을 넣음.
					go.transform.localPosition = data.vPos;
					go.transform.localScale = data.vScale;
					for (int i = 0; i < child.Count; i++)
					{
						child[i].transform.parent = go.transform;
					}

					go = null;
					child.Clear();
				}
			}
			else
			{
				go.transform.localPosition = data.vPos;
				go.transform.localScale = data.vScale;
			}

		}
	}

	/// <summary>
	/// 애니메이션 클립 교체 함수 (기본 셋팅 이외의 교체를 위해 사용)
	/// </summary>
	/// <param name="bBatter">타입이 P인가? B인가?</param>
	/// <param name="bLeft">좌타, 우타 구분</param>
	/// <param name="bUseSpecial">이 파라메터 true가 디폴트로 사용됨. (특수 투구 모션 사용 유무?)</param>
	public void _SetSpecialMotion( bool bBatter, bool bLeft, bool bUseSpecial = true, string szUseMotion = "" )
	{
		//현재 엔트리 체크해서 특수 모션 파일 가져옴.
		string szFileName = string.Empty;

		PlayerPartsData data = PlayerPartsTBL.GetData( player.playerBase.playerData.partsID );

		if( null == data )
		{
			return;
		}

		szFileName = data.szMotion;
		// A motion file tagged for the other role (P for a batter, B for a pitcher) is skipped, so
		// the base controller clips stay in place.
		if( bBatter == true && szFileName.Contains( "P" ) == true || bBatter == false && szFileName.Contains( "B" ) == true )
		{
			return;
		}

		if( bUseSpecial )
		{
			//외국인 특수 모션
			if( szFileName.Equals(string.Empty) == true )
			{
				if( bBatter == true )
				{
					if( player.playerBase.playerData.foreigner == 1 )
					{
						szFileName = bLeft ? "Common/B00000002" : "Common/B00000001";
					}
				}
				else
				{
					switch( player.playerBase.pitcherHand )
					{
						case PlayerPitcherHand.L_Side:
						{
							// When bUseSpecial is true, the pitcher hand picks a common motion
							// only when the parts data names none. Over-arm throws get one only
							// for foreigners.
							szFileName = "Common/P11000004";
						} break;
						case PlayerPitcherHand.L_Under:
						{
							szFileName = "Common/P11000005";
						}break;
						case PlayerPitcherHand.R_Side:
						{
							szFileName = "Common/P11000001";
						} break;
						case PlayerPitcherHand.R_Under:
						{
							szFileName = "Common/P11000002";
						} break;
						case PlayerPitcherHand.L_Over:
						{
							if( player.playerBase.playerData.foreigner == 1 )
							{
								szFileName = "Common/P11000007";
							}
						}break;
						case PlayerPitcherHand.R_Over:
						{
							if( player.playerBase.playerData.foreigner == 1 )
							{
								szFileName = "Common/P11000006";
							}
						}break;
					}
				}
			}
		}
		else
		{
			// With bUseSpecial false, the caller's motion name is used as is, even if it is empty.
			szFileName = szUseMotion;
		}

		string szRes = string.Format( "{0}{1}", ResourcePathConfig.g_PathAnimatorSpecial, szFileName );
		RuntimeAnimatorController animator = Resources.Load<RuntimeAnimatorController>( szRes );

		// If no controller exists at that path, the clips set by SetAnimation are kept.
		if( null == animator )
			return;

		int op = 0;
		AnimationClip[] acs = animator.animationClips;

		if( bBatter == false )
		{
			//g_throw_1
			for( int j = 0; j < acs.Length; j++ )
			{
				AnimationClip ac = acs[j];
				if( ac.name.Contains("throw_1") )
				{
					op = 1;
				}
			}

			//g_throw_2
			for( int j = 0; j < acs.Length; j++ )
			{
				AnimationClip ac = acs[j];
				if( ac.name.Contains("throw_2") )
				{
					// After both scans, op is 1 when only a throw_1 clip exists, 2 when only
					// throw_2 exists, and 0 when both or neither exist.
					op = ( 1 != op ) ? 2 : 0;
				}
			}
		}

		for( int j = 0; j < acs.Length; j++ )
		{
			AnimationClip ac = acs[j];
			if( bBatter == true )
			{
				if( ac.name.Contains("wait") )
				{
					Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "B_L_wait" : "B_wait", ac );
				}
				else if( ac.name.Contains("ready") )
				{
					Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "B_L_ready" : "B_ready", ac );
				}
				else if( ac.name.Contains("hit") )
				{
					Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "B_L_hit" : "B_hit", ac );
				}
			}
			else
			{
				switch( op )
				{
					case 0:
						if( ac.name.Contains("throw_1") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_1" : "P_throw_1", ac );
						}
						else if( ac.name.Contains("throw_2") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_2" : "P_throw_2", ac );
						}
						else if( ac.name.Contains("wait_1") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_1" : "P_wait_1", ac );
						}
						else if( ac.name.Contains("wait_2") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_2" : "P_wait_2", ac );
						}
						break;
					// With a single throw clip, the same clip fills both the _1 and _2 slots so
					// either state plays it.
					case 1:
						if( ac.name.Contains("throw_1") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_1" : "P_throw_1", ac );
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_2" : "P_throw_2", ac );
						}
						else if( ac.name.Contains("wait_1") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_1" : "P_wait_1", ac );
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_2" : "P_wait_2", ac );
						}
						break;
					// This is the mirror of case 1, used when the file only carries the _2 clips.
					case 2:
						if( ac.name.Contains("throw_2") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_1" : "P_throw_1", ac );
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_2" : "P_throw_2", ac );
						}
						else if( ac.name.Contains("wait_2") )
						{
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_1" : "P_wait_1", ac );
							Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_wait_2" : "P_wait_2", ac );
						}
						break;
				}

				// throw_end and return clips are replaced whatever the value of op.
				if( ac.name.Contains("throw_end") )
				{
					Utility.ReplaceAnimationClip( player, animator, ( bLeft  == true ) ? "P_L_throw_end" : "P_throw_end", ac );
				}
				else if( ac.name.Contains("return") )
				{
					Utility.ReplaceAnimationClip(player, animator, (bLeft == true) ? "P_L_return" : "P_return", ac);
				}
			}
		}
	}
}
