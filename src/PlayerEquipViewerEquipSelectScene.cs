/*
 * Sub-scene that previews equipment on a 3D model of the selected player. The constructor creates
 * a GameObject carrying a PlayerViewer and a resource cache, then groups the parts table by part
 * type into hashPart. Enter wires the UI callbacks, reads the team's uniforms, starts the viewer
 * with the home or away uniform, and then applies the player's role and opens the face category.
 * Category and part clicks write into the shared scene.setInfo, load the part onto the model and
 * refresh the highlight. Execute turns the model while a drag is held.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PlayerEquipViewerEquipSelectScene : PlayerEquipViewerSubScene
{
	private ResourceCacheManager		resourceMgr = null;
	private GameObject					viewerObject = null;
	public PlayerEquipViewerEquipSelectSceneUI	uiEquipSelect { get; private set; }
    public PlayerViewer					viewer { get; private set; }

	/// <summary>
	/// Neither property stores anything locally: both read and write scene.setInfo, the same object
	/// the UI receives when it highlights the selection.
	/// </summary>
	public PlayerEquipParts 			curType 
	{ 
		get { return scene.setInfo.partsType; } 
		set { scene.setInfo.SetPartsType( value ); }
	}
	
	public int 							curPartsItemID
	{ 
		get { return scene.setInfo.partsItemID; } 
		set { scene.setInfo.SetPartsItemID( value ); }
	}

 	public E_PLAYER_POSITION 			curPosition { get { return viewer.currPosition; } }
	
	public int 							awayUniformID { get; private set; }
	public int 							homeUniformID { get; private set; }

	public Dictionary< PlayerEquipParts, List<PartsItemData> >
										hashPart { get; private set; }

	public PlayerEquipViewerEquipSelectScene( PlayerEquipViewerScene root, bool bRootScene, bool bBackScene )
		: base( root, PlayerEquipViewerSubScene.Type.EquipSelect, bRootScene, bBackScene )
	{
		viewerObject = new GameObject();
		if( null == viewer )	viewer = viewerObject.AddComponent<PlayerViewer>();

        if( resourceMgr == null )	resourceMgr = new ResourceCacheManager(); 
		LoadData();
	}

	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active( MainBottomUI.Type.Default, scene.GetCurrSceneName( sceneType ), null, -1 );

		uiEquipSelect = sceneUI.ActiveEquipSelectUI();

		if( null != uiEquipSelect ) 
		{
			uiEquipSelect.onClickPos	  = new PlayerEquipViewerEquipSelectSceneUI.dgClickPos( SetEquipRole );
			uiEquipSelect.onModelReset	  = new dgOnUIEvent( OnModelReset );
			uiEquipSelect.onPartsType	  = new PlayerEquipViewerEquipSelectSceneUI.dgClickPartsType( OnClickPartsType ); 
			uiEquipSelect.onDetailParts	  = new dgOnUIEventArg1( OnClickDetailPartsItem );
			uiEquipSelect.onFieldType	  = new PlayerEquipViewerEquipSelectSceneUI.dgOnFieldType( OnClickFieldType );
			uiEquipSelect.onClickRotation = new dgOnUIEvent( OnClickRotation );
			uiEquipSelect.onReleaseRotation = new dgOnUIEvent( OnReleaseRotation );
		}

		// Without a viewer or a cache, all model setup below is skipped.
		if( null == viewer || null == resourceMgr ) return;

		resourceMgr.Initialize_Viewer();
		viewer.resourceMgr = resourceMgr;
		
		// Index 1 of teamUniform becomes the home uniform and index 0 the away uniform. If no team
		// row is found, both IDs keep their earlier values, which are 0 on first entry.
		TeamListData teamData = TeamListTBL.GetData( userBase.TeamID );
		if( teamData != null )
		{
			homeUniformID = teamData.teamUniform[1];
			awayUniformID = teamData.teamUniform[0]; 
		}

		// Any field type other than Home uses the away uniform; OnClickFieldType applies the same
		// rule.
		viewer.Initialize( scene.selPlayer.player.playerID, ( setInfo.fieldType != FieldType.Home ) ? awayUniformID : homeUniformID );
		viewer.SetDefaultRotation( new Vector3( 0.0f, 180.0f, 0.0f ) );
		viewer.SetScale( new Vector3( 1.06f, 1.06f, 1.06f ) );		
		SetModelRotation( false );		

        // The role comes from the player loaded into the viewer, so the category filter and
        // animator match the model; face is the first category opened.
        SetEquipRole( viewer.player.playerRole ); 
		OnClickPartsType( PlayerEquipParts.face );
	}

	bool isRotation = false;
	/// <summary>
	/// Holds the mouse X position, in pixels, from the previous frame of a rotation drag.
	/// </summary>
	float modelY = 0.0f;
	public override void Execute()
	{
		base.Execute();

		UpdateRotation();
	}

	public override void Exit()
	{
		SetModelRotation( false );

		// The model is stopped from rotating before the viewer's Destroy is called, and
		// uiEquipSelect is cleared.
		viewer.Destroy();
		uiEquipSelect = null;

		if( null != sceneUI ) sceneUI.InactiveEquipSelectUI();
		base.Exit();
	}

	public override bool OnBack()
	{		
		return false;
	}

	public override void Adjust()
	{
		base.Adjust();
	}

	/// <summary>
	/// Returns false with a new empty list only when hashPart is null. For a type with no entry,
	/// TryGetValue sets list to null and returns false.
	/// </summary>
	public bool GetTypeOfParts( PlayerEquipParts eType, out List<PartsItemData> list ) 
	{
		if( null == hashPart )
		{
			list = new List<PartsItemData>();
			return false;
		}

		return hashPart.TryGetValue( eType, out list );
	}

	
	/// <summary>
	/// Steps run in this order: the part is loaded into the cache, the model transform is reset,
	/// then the part is swapped. The result is always true.
	/// </summary>
	public bool EquipItem( int partsID )
	{
		viewer.resourceMgr.LoadParts_PartsID( partsID );
        viewer.ResetModelTransform();
		viewer.ChangeParts( partsID, false );

        return true;
	}
 
	public void SetEquipRole( E_PLAYER_POSITION pos )
	{ 			
		viewer.ShowEquipRole( pos ); 
		uiEquipSelect.SetTypeFilter( scene.setInfo, pos );  
		// Pitcher, catcher and first base get the tDef animator parameter and the batter gets
		// tAtk; any other position changes no parameter.
		switch( pos )
		{ 
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_C:
			case E_PLAYER_POSITION.ePP_1B:
				{
					viewer.SetAnimatorParameter( pos, "tDef"   ); 
				}
				break; 
			case E_PLAYER_POSITION.ePP_BATTER: 
				{
					viewer.SetAnimatorParameter( pos, "tAtk" );
				}
				break; 
		}
	} 
	
	/// <summary>
	/// Each table row is filed under its eType, so two rows of type face end up in one list under
	/// face. An item already in its list is skipped. A missing table logs an error and leaves
	/// hashPart empty.
	/// </summary>
	private void LoadData()
	{
		if( null == hashPart )                hashPart = new Dictionary< PlayerEquipParts, List<PartsItemData>>();
        hashPart.Clear();

        Dictionary<int, PartsItemData> dicData = PlayerDefinePartsItemTBL.GetDicData();
		if( null == dicData ) 
		{ 
			Debug.LogError( "파츠 테이블 없음!" );
			return; 
		}

		foreach( KeyValuePair< int, PartsItemData > iter in dicData )
		{
			List<PartsItemData> list;
			if( hashPart.ContainsKey( iter.Value.eType ) == false )
			{
				list = new List<PartsItemData>();
				hashPart.Add( iter.Value.eType, list );
			}
			
			if( hashPart.TryGetValue( iter.Value.eType, out list ) )
			{ 
				if( list.Contains( iter.Value ) ) continue;					
				list.Add( iter.Value ); 
			}
		} 
	} 

	#region - UI : Click Callback
	private void OnModelReset()
	{
		viewer.Reset();
	}

	private void OnClickFieldType( FieldType type )
	{
		setInfo.SetFieldType( type );
		viewer.SetUniform( (type != FieldType.Home) ? awayUniformID : homeUniformID, -1, -1 );
	}

	private void OnClickPartsType( PlayerEquipParts type )
	{
		// Writing curType goes to setInfo first, so SetSelected below sees the new category.
		this.curType = type;

		List<PartsItemData> list; 
		// For a category with no parts, list may be null when it is handed to the UI.
		GetTypeOfParts( curType, out list  );
		uiEquipSelect.SetDetailList( list );
		uiEquipSelect.SetSelected( setInfo );
	}

	private void OnClickDetailPartsItem( int partsUID )
	{ 
		this.curPartsItemID = partsUID;
		EquipItem( partsUID );
		uiEquipSelect.SetSelected( setInfo );
	}
  
    //--------------------------------------------------------------------------
    // 모델 로테이션
    //--------------------------------------------------------------------------
	private void OnClickRotation()
	{		
		SetModelRotation( true );
		// Anchors the drag at the current mouse X, so the first frame of the drag adds no turn.
		modelY = Input.mousePosition.x; 
	}

	private void OnReleaseRotation()
	{ 
		SetModelRotation( false ); 
	}

	private void SetModelRotation( bool bActive )
	{
		isRotation = bActive;
	}
 
	private void UpdateRotation()
	{
		if( true == isRotation )
		{
			if( null != viewer && null != viewer.model )
			{
				// The mouse delta since the last frame turns the model half a degree per pixel, so
				// a 40-pixel move to the right adds 20 degrees to Y. X and Z are set back to 0.
				float fHorizontalValue = Input.mousePosition.x - modelY; 
				modelY = Input.mousePosition.x;  
				viewer.model.transform.localEulerAngles = new Vector3( 0.0f, (viewer.model.transform.localEulerAngles.y + fHorizontalValue * 0.5f ), 0.0f );
			}
		} 
	}
	#endregion
}
