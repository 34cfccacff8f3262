/*
 * Test scene for player models. Start creates a PlayerViewer with its own ResourceCacheManager,
 * then loads every parts-table item grouped by equip-part type, preloading each item's mesh,
 * material and texture at the current quality. Keys Q, W, E and R switch which role the viewer
 * shows and set an animator trigger. Update drives the viewer each frame, and GetTypeOfParts hands
 * out the grouped lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerModelTestScene : MonoBehaviour
{
    private ResourceCacheManager resourceMgr;

    private Dictionary<PlayerEquipParts, List<PartsItemData>> hashPart;

    public PlayerViewer viewer { get; private set; }

	// Use this for initialization
	void Start ()
    {
        // Keeps the scene updating when the window loses focus.
        Application.runInBackground = true;
        AppData.Initialize();

        if (null == viewer)
        {
            viewer = new PlayerViewer();

            // The cache manager is created only together with a new viewer; LoadData reaches it
            // through viewer.resourceMgr, so the viewer must exist first.
            if (null == resourceMgr)
            {
                resourceMgr = new ResourceCacheManager();
                resourceMgr.Initialize_Viewer();
                viewer.resourceMgr = resourceMgr;
            }
            viewer.Initialize(10000001, 110001);
        }

        LoadData();
    }
	
	// Update is called once per frame
	void Update () {

        if (null == viewer) return;

        if ( Input.GetKeyUp(KeyCode.Q) )
        {
            viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_P);
            viewer.SetAnimatorParameter(E_PLAYER_POSITION.ePP_P, "tDef");
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_C);
            viewer.SetAnimatorParameter(E_PLAYER_POSITION.ePP_C, "tDef");
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_BATTER);
            viewer.SetAnimatorParameter(E_PLAYER_POSITION.ePP_BATTER, "tAtk");
        }
        if (Input.GetKeyUp(KeyCode.R))
        {
            viewer.ShowEquipRole(E_PLAYER_POSITION.ePP_1B);
            viewer.SetAnimatorParameter(E_PLAYER_POSITION.ePP_1B, "tDef");
        }

        viewer.Update();
    }

    private void LoadData()
    {
        if (null == hashPart)
        {
            hashPart = new Dictionary<PlayerEquipParts, List<PartsItemData>>();
        }
        // Clearing lets a repeated call rebuild the grouping from scratch.
        hashPart.Clear();

        Dictionary<int, PartsItemData> dic = PlayerDefinePartsItemTBL.GetDicData();
        if (null == dic)
        {
            Debug.LogError("파츠 테이블 없음!");
            return;
        }

        int quality = (int)GameSetting.gQuality;
        foreach( var v in dic)
        {
            if (false == hashPart.ContainsKey(v.Value.eType))
            {
                List<PartsItemData> newbie = new List<PartsItemData>();
                hashPart.Add(v.Value.eType, newbie);
            }

            List<PartsItemData> list;
            if ( true == hashPart.TryGetValue(v.Value.eType, out list) )
            {
                // An item already in its group is skipped, so its resources are loaded only once.
                if ( list.Contains(v.Value) )
                {
                    continue;
                }
                else
                {
                    list.Add(v.Value);

                    viewer.resourceMgr.LoadPartsMesh(v.Value);
                    viewer.resourceMgr.LoadPartsMaterial(v.Value, quality);
                    viewer.resourceMgr.LoadPartsTexture(v.Value, quality);
                }
            }
        }
    }

    public bool GetTypeOfParts( PlayerEquipParts eType, out List<PartsItemData> list )
    {
        if ( null == hashPart )
        {
            // Before LoadData has run, callers get an empty list and false.
            list = new List<PartsItemData>();
            return false;
        }

        return hashPart.TryGetValue(eType, out list);
    }
}
