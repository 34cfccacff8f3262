/*
 * Builds and switches the visible equipment of one baseball player model from table data.
 * Initialize destroys old parts and maps the skeleton's bones by name. It then equips the team
 * uniform (body, pants, helmets, catcher gear, cap, shoes, undershirts, number and name materials)
 * and the role parts from the player's parts row, with per-slot replacements and set items
 * supplied by the resource cache manager. Spawned parts are kept per PartsType in listParts, and
 * pants in a two-slot array; show, hide, delete and lookup calls work on those stores.
 * ActivePlayerRoleParts then shows the parts that match the player's current position, and
 * set-item parts get a material highlight and animation.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;



/// <summary>
/// Holds the equipment state of one player. player must be assigned before Initialize. In tool mode
/// partsMgr must also be assigned by the caller, because Initialize fetches it from the match only
/// when player.bTool is false.
/// </summary>
public class PlayerParts
{
    /// <summary>
    /// Creates the per-type part lists and the two pants slots. Goggle IDs start at 0, which the
    /// later 0 &lt; ID checks treat as no goggle.
    /// </summary>
    public PlayerParts()
    {
        if (listParts == null)
        {
            listParts = new List<EquipPartsData>[4];
            for (int i = 0; i < (int)PartsType.total; ++i)
                listParts[i] = new List<EquipPartsData>();
        }

        // Slot 0 holds pants equipped with bPantsGuard false and slot 1 those equipped with it
        // true; ActivePants shows one slot and hides the other.
        if (pantsObject == null)
            pantsObject = new EquipPartsData[2];

        EquipGogglePartsID = 0;
        DefaultGogglePartsID = 0;
        EquipGoggleObject = null;
        DefaultGoggleObject = null;
    }

    /// <summary>
    /// Callback type that IterateChildren calls once per visited child object.
    /// </summary>
    public delegate void ChildHandler(GameObject child);
    /// <summary>
    /// Spawns part objects and loads textures and materials. Initialize sets it outside tool mode;
    /// otherwise it must be set before any equip call.
    /// </summary>
    public ResourceCacheManager partsMgr { get; set; }
    public Player player { get; set; }
    /// <summary>
    /// One list per PartsType, indexed by (int)PartsType. Each EquipPartsData pairs a part UID, its
    /// slot type and its spawned object. Pants are kept in pantsObject and never in these lists.
    /// </summary>
    public List<EquipPartsData>[] listParts { get; private set; }
    public EquipPartsData[] pantsObject { get; private set; }

    /// <summary>
    /// Maps bone names to bone objects under playerRootDummy; LoadBiped rebuilds it and
    /// LoadScaleData reads it.
    /// </summary>
    public Dictionary<string, GameObject> hashBone;
    /// <summary>
    /// Last uniform passed to SetTeamEquip or SetTeamEquip_Viewer; AddBackInfoMaterial and
    /// CheckSwitchParts read it.
    /// </summary>
    public TeamUniformData uniformData;
    bool bEquipFootGuard = false;
    /// <summary>
    /// When true, set-part effects stay on and loop whatever the game state. Initialize sets it
    /// from the common table value, where 1 means on.
    /// </summary>
    public bool alwaysActive = false;
    public int EquipGogglePartsID { get; private set; }      // 착용한 안경
    public int DefaultGogglePartsID { get; private set; }    // 기본 머리에 딸려오는 안경
    public GameObject EquipGoggleObject { get; private set; }      // 착용한 안경
    public GameObject DefaultGoggleObject { get; private set; }
    /// <summary>
    /// Gate checked by ActiveSetItemEffect. Initialize turns it on only after all parts are placed.
    /// </summary>
    public bool playSetEffect { get; set; }

    /// <summary>
    /// Maps a set ID to the part UIDs belonging to that set. It is filled as an out value of
    /// CheckEquipParts and read by GetSetID and RegEquipSetPartsList.
    /// </summary>
    Dictionary<int, List<int>> setList = new Dictionary<int, List<int>>();
    /// <summary>
    /// Equipped parts whose UID appears in setList; the set-effect methods animate and recolor only
    /// these.
    /// </summary>
    List<EquipPartsData> equipSetPartsList = new List<EquipPartsData>();

    //기본 초기화 : 기본팀으로
    public bool Initialize(int nUniformID, bool bLow = false)
    {
        // Without a player nothing can be built, and the false return tells the caller that no
        // parts were set up.
        if (player == null)
            return false;

        // Outside tool mode the match's shared resource cache supplies the part objects.
        if (false == player.bTool)
            partsMgr = Match.Instance.gameMgr.resourceCacheMgr;

        alwaysActive = (GameCommonTBL.GetData(GameCommonData.EQUIPEFFECT_ON_OFF) == 1) ? true : false;

        bEquipFootGuard = false;

        // 파츠 리스트 초기화.
        if (listParts != null)
        {
            // DestroyImmediate removes each object at once rather than at the end of the frame.
            // Pants are not cleared here, but EquipParts destroys the old object in a slot when
            // new pants take that slot.
            for (int i = 0; i < listParts.Length; ++i)
            {
                if (null != listParts[i])
                {
                    foreach (EquipPartsData items in listParts[i])
                    {
                        Object.DestroyImmediate(items.goParts);
                    }
                    listParts[i].Clear();
                }
            }
        }

        // Biped 정보 갱신.
        LoadBiped();

        // 활성화 되지 않은 장비 오브젝트들이 정확하게 위치 잡기 위해 비활성화전에 먼저 호출해줘야 합니다.
        ActivePlayerRoleParts(true);

        // A missing uniform row stops setup after the bones are loaded, with the part lists
        // already emptied.
        TeamUniformData team = TeamUniformTBL.GetData(nUniformID);
        if (team == null)
            return false;

        // 팀원 장비착용.
        SetTeamEquip(team);

        // 선수 포지션 장비착용.
        PlayerPartsData PlayerParts = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
        // Uniform parts are already equipped at this point. A missing player parts row returns
        // false with only those parts on.
        if (PlayerParts == null)
            return false;

        SetEquipRole(PlayerParts);
        // Scaling runs after every part is parented and touches only bones found by the LoadBiped
        // call above.
        LoadScaleData(PlayerParts.nScaleUID);

        // 새롭게 선수가 나올때 마다 선착용
        ActiveUpdateOffScreen(true);

        // On first initialization set effects stay suppressed until here, because
        // ActiveSetItemEffect returns early while playSetEffect is false.
        playSetEffect = true;
        return true;
    }

    //선수 gameObject_Biped에 선수의 파츠를 착용 시킨다.
    public void SetEquipRole(PlayerPartsData partsData)
    {
        // Returns silently when either input is null.
        if (player == null || partsData == null)
            return;

        Dictionary<PlayerEquipParts, int> atkHash = null, defHash = null;
        bool isEnemyTeam = false;

        // Outside tool mode the resource cache returns per-slot replacement items for attack and
        // defense, plus the set membership. In tool mode both hashes stay null, so only the table
        // defaults are equipped.
        if (false == player.bTool)
        {
            if (Instance.dataMgr.gameMode == GameMode.Season)
            {
                Team team = player.isHomeTeam ? Instance.gameMgr.homeTeam : Instance.gameMgr.awayTeam; ;
                // Outside season mode isEnemyTeam stays false.
                isEnemyTeam = team.isMyTeam;
            }

            Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, isEnemyTeam, out atkHash, out defHash, out setList);
        }

        // When nBodyType is 0, the default lists skip the underShirtL and underShirtR slots, which
        // SetUniform then fills from the uniform's long sleeves. Each call returns the replacement
        // IDs it used. For example, defaults with head 100 and an attack hash of head 200 and
        // glass 300 return [200].
        List<int> isUsablePartsItemIDList_Atk = EquipDefaultPartsList(PartsType.Atk, atkHash, partsData.nAtkEquip, (partsData.nBodyType == 0));
        List<int> isUsablePartsItemIDList_Def = EquipDefaultPartsList(PartsType.Def, defHash, partsData.nDefEquip, (partsData.nBodyType == 0));

        if (false == player.bTool)
        {
            // Hash items not already used as replacements are equipped here as additions.
            // Continuing the example, 300 is equipped and recorded as the equipped goggle.
            EquipPartsList(PartsType.Atk, atkHash, isUsablePartsItemIDList_Atk);
            EquipPartsList(PartsType.Def, defHash, isUsablePartsItemIDList_Def);

            // The cache is queried again after equipping, which refreshes the hashes and setList
            // before the set-part list is rebuilt below.
            if (false == player.bTool)
                Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, isEnemyTeam, out atkHash, out defHash, out setList);

            // The set-part list is rebuilt from the current parts on each SetEquipRole call.
            equipSetPartsList.Clear();
            if (0 < setList.Count)
                RegEquipSetPartsList();
        }

        // 안경 별도 처리
        if (0 < EquipGogglePartsID)
            EquipGoggleObject = GetEquipPartsData(EquipGogglePartsID);

        if (0 < DefaultGogglePartsID)
            DefaultGoggleObject = GetEquipPartsData(DefaultGogglePartsID);

        // Visibility is recomputed last so that newly spawned parts follow the current role.
        ActivePlayerRoleParts(true);
    }

    /// <summary>
    /// equiplist is indexed by PlayerEquipParts value, one entry per slot; -1 entries pass through
    /// to EquipParts, which ignores them. Each entry is first recorded as the default goggle if it
    /// is a glass item. It is then swapped for the hash item of the same slot type when one exists.
    /// Only swapped IDs go into the returned list, and every resulting ID is equipped.
    /// </summary>
    public List<int> EquipDefaultPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, int[] equiplist, bool bUseUnderShirts)
    {
        List<int> isUsablePartsItemIDList = new List<int>();

        for (int eachIndex = 0; eachIndex < equiplist.Length; ++eachIndex)
        {
            int newEquipItemID = equiplist[eachIndex];
            // Stays -1 unless ReplaceEquipItem finds a replacement, so defaults that were not
            // replaced are not listed.
            int nAdd = -1;

            // 긴팔 착용 선수 너무 많아서 PartsData 프로시저에서 제외 처리
            if (true == bUseUnderShirts)
            {
                if (PlayerEquipParts.underShirtL == (PlayerEquipParts)eachIndex
                    || PlayerEquipParts.underShirtR == (PlayerEquipParts)eachIndex)
                {
                    continue;
                }
            }

            // Default 안경착용(머리에 붙어오는 형태로 인해 이런 처리를 한다.)
            CheckDefaultGoggle(newEquipItemID);

            if (null != hash)
            {
                if (0 < hash.Count)
                {
                    newEquipItemID = ReplaceEquipItem(hash, newEquipItemID, out nAdd);

                }
            }

            if (nAdd != -1)
                isUsablePartsItemIDList.Add(newEquipItemID);

            // bPantsGuard is false, so a pants default always lands in slot 0.
            EquipParts(type, newEquipItemID, false);   // 장비하기
        }

        return isUsablePartsItemIDList;
    }



    /// <summary>
    /// Equips each hash value that is not in list, the IDs already equipped as replacements. Slots
    /// whose default was absent or -1 therefore still get their hash item, and a glass item found
    /// here becomes the equipped goggle. hash must not be null; SetEquipRole calls this only
    /// outside tool mode.
    /// </summary>
    public void EquipPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, List<int> list)
    {
        foreach (var each in hash)
        {
            if (false == list.Contains(each.Value))
            {
                PartsItemData item = PlayerDefinePartsItemTBL.GetData(each.Value);

                if (null != item)
                {
                    //안경 장착 여부
                    if (item.eType == PlayerEquipParts.glass)
                        EquipGogglePartsID = each.Value;
                }
                EquipParts(type, each.Value, false);
            }
        }
    }

    // 새롭게 장착하기 위해서 기존 장비 제외 처리 및 추가 장착 처리
    public int ReplaceEquipItem(Dictionary<PlayerEquipParts, int> hash, int nPartsID, out int nAdd)
    {
        // Looks up the item's slot type and returns the hash item for that slot, with nAdd set to
        // the same ID. A -1 ID, an ID missing from the table or a slot without a replacement
        // returns nPartsID unchanged with nAdd -1. Example: nPartsID 100 of type head with hash
        // head 200 returns 200, with nAdd 200.
        if (-1 != nPartsID)
        {
            PartsItemData item = PlayerDefinePartsItemTBL.GetData(nPartsID);
            int newItemID;

            if (null != item)
            {
                if (true == hash.TryGetValue(item.eType, out newItemID))
                {
                    nAdd = newItemID;
                    if (PlayerEquipParts.glass == item.eType)           // 안경 장착 여부
                        EquipGogglePartsID = nAdd;

                    return newItemID;
                }
            }
        }

        nAdd = -1;
        return nPartsID;
    }


    //파츠 초기화
    public void ResetParts()
    {
        // Rebuilds the bone map, then destroys every listed part immediately and empties the
        // lists, and finally clears both pants slots.
        LoadBiped();

        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData each in listParts[i])
            {
                if (null != each.goParts)
                    Object.DestroyImmediate(each.goParts);
            }

            listParts[i].Clear();
        }

        // 착용 바지 초기화.
        ResetPants();
    }

    public void ResetUniform()
    {
        // Removes only the first body part of each list, leaving heads, hands and the rest in
        // place, then clears both pants slots.
        for (int i = 0; i < listParts.Length; ++i)
        {
            int nData = -1;
            int nCount = 0;

            foreach (EquipPartsData each in listParts[i])
            {
                if (null != each.goParts)
                {
                    if (PlayerEquipParts.body == each.eParts)
                    {
                        Object.DestroyImmediate(each.goParts);
                        // The index is stored and the removal done after the loop, because a List
                        // cannot be changed while foreach walks it.
                        nData = nCount;
                        break;
                    }
                }

                ++nCount;
            }

            if (-1 != nData)
                listParts[i].RemoveAt(nData);
        }

        // 착용 바지 초기화.
        ResetPants();
    }
    
    public void ResetPants()
    {
        // A slot is nulled only when it still has a live object; Unity reports destroyed objects
        // as null, so a slot whose object was already destroyed keeps its entry.
        for (int i = 0; i < pantsObject.Length; ++i)
        {
            if (null != pantsObject[i] && null != pantsObject[i].goParts)
            {
                Object.DestroyImmediate(pantsObject[i].goParts);
                pantsObject[i] = null;
            }
        }
    }

    /// <summary>
    /// Hides the first glass part in the common list, then shows one of the two goggle objects
    /// based on the stored preference. A value of 1 shows the equipped goggle and hides the default
    /// one. Any other value, including a missing key, which PlayerPrefs.GetInt reads as 0, does the
    /// reverse.
    /// </summary>
    public void ToggleDisplayGoggle()
    {
        ActiveParts(PartsType.Common, PlayerEquipParts.glass, false);

        if (1 == PlayerPrefs.GetInt("InGame_Display_Goggle"))
        {
            if (null != EquipGoggleObject)
                EquipGoggleObject.SetActive(true);

            if (null != DefaultGoggleObject)
                DefaultGoggleObject.SetActive(false);
        }
        else
        {
            if (null != EquipGoggleObject)
                EquipGoggleObject.SetActive(false);

            if (null != DefaultGoggleObject)
                DefaultGoggleObject.SetActive(true);
        }
    }

    // 머리부분에 안경으로 인해 처리 
    public bool CheckDefaultGoggle(int partsID)
    {
        // IDs of 0 or less are never goggles. A glass item records its ID as the default goggle
        // and returns true.
        if (0 >= partsID)
            return false;

        PartsItemData item = PlayerDefinePartsItemTBL.GetData(partsID);
        if (null != item)
        {
            if (PlayerEquipParts.glass == item.eType)           // 안경 착용한거 PartsID 저장.
            {
                DefaultGogglePartsID = partsID;
                return true;
            }
        }

        return false;
    }

    //파츠 착용하기
    public GameObject EquipParts(int nPartsID)
    {
        // Chooses the part list from the item's slot type. Head and hands follow the player's
        // role: batters and runners use attack, the catcher uses catcher, everyone else defense.
        // Body-type slots go to common, bats and guards to attack, and catcher gear to catcher. An
        // ID missing from the table, or a slot type not listed, returns null without spawning
        // anything.
        PartsItemData data = PlayerDefinePartsItemTBL.GetData(nPartsID);
        if (null == data)
            return null;

        switch (data.eType)
        {
            case PlayerEquipParts.head:		//머리
            case PlayerEquipParts.handL:	// 왼손
            case PlayerEquipParts.handR:	// 오른손
                switch (player.playerRole)
                {
                    case E_PLAYER_POSITION.ePP_BATTER:
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        return EquipParts(PartsType.Atk, nPartsID);

                    case E_PLAYER_POSITION.ePP_C:
                        return EquipParts(PartsType.Catcher, nPartsID);

                    default:
                        return EquipParts(PartsType.Def, nPartsID);
                }


            case PlayerEquipParts.face:		    // 얼굴
            case PlayerEquipParts.glass:		// 안경
            case PlayerEquipParts.body:		    // 몸
            case PlayerEquipParts.spike:		// 스파이크
            case PlayerEquipParts.armL:		    // 팔 L
            case PlayerEquipParts.armR:		    // 팔 R
            case PlayerEquipParts.beard:		// 턱수염
            case PlayerEquipParts.hair:
            case PlayerEquipParts.neckless:
                return EquipParts(PartsType.Common, nPartsID);


            case PlayerEquipParts.pants:		// 바지
                // PartsType.total is a placeholder here, because pants are stored in pantsObject
                // and the type is never used as a list index for them.
                return EquipParts(PartsType.total, nPartsID);

            case PlayerEquipParts.batL:
            case PlayerEquipParts.batR:
            case PlayerEquipParts.armBandL:
            case PlayerEquipParts.armBandR:
            case PlayerEquipParts.elbowGuardL:
            case PlayerEquipParts.elbowGuardR:
            case PlayerEquipParts.footGuardL:
            case PlayerEquipParts.footGuardR:
                return EquipParts(PartsType.Atk, nPartsID);

            case PlayerEquipParts.C_body:
            case PlayerEquipParts.C_footGuard:
                return EquipParts(PartsType.Catcher, nPartsID);
        }

        return null;
    }

    //타입별 파츠 착용하기
    public GameObject EquipParts(PartsType eType, int nPartsID)
    {
        // A pants mesh whose name contains _L or _R goes to pants slot 1; every other part or
        // pants mesh goes to slot 0. Both paths call through player.parts.
        PartsItemData data = PlayerDefinePartsItemTBL.GetData(nPartsID);
        if ( null != data)
        {
            if (data.szMesh.Contains("_L") || data.szMesh.Contains("_R"))
                return player.parts.EquipParts(eType, nPartsID, (data.eType == PlayerEquipParts.pants) ? true : false);
        }

        return player.parts.EquipParts(eType, nPartsID, false);
    }

    /// <summary>
    /// Spawns the part for nPartsUID under playerObject and stores it. Returns the spawned object,
    /// or null for -1, an unknown ID or a failed spawn. The item is flagged for the set effect when
    /// setEquipIDs exists and the set table has an entry for this part under the set GetSetID
    /// reports, so setList from the last CheckEquipParts call decides this. Only head, hands and
    /// underShirtHalf use eType; other listed slot types force their own list, and unlisted types
    /// are parented but not stored.
    /// </summary>
    public GameObject EquipParts(PartsType eType, int nPartsUID, bool bPantsGuard)
    {
        if (-1 == nPartsUID)
            return null;

        bool isSetEffect = ((null != player.setEquipIDs) && (null != EquipSetEffectTBL.GetData_ItemUID(GetSetID(nPartsUID), nPartsUID))) ? true : false;
        PartsItemData data = PlayerDefinePartsItemTBL.GetData(nPartsUID);

        if (null != data)
        {
            GameObject objItem = partsMgr.GetPartsObject(player.playerObject, data, isSetEffect);
            if (objItem != null)
            {
                EquipPartsData eqData = new EquipPartsData();
                eqData.nPartsUID = nPartsUID;               //파츠 인덱스
                eqData.eParts = data.eType;                //파츠 타입
                eqData.goParts = objItem;                   //파츠 오브젝트
                // Parenting happens before CheckUseOriginalScaleParts, which sets the bat's local
                // scale; other slot types keep their spawned scale.
                eqData.goParts.transform.parent = player.playerObject.transform;

                CheckUseOriginalScaleParts(data.eType, eqData.goParts.transform.parent, objItem);

                switch (data.eType)
                {
                    case PlayerEquipParts.head:		// 머리
                    case PlayerEquipParts.handL:	// 왼손
                    case PlayerEquipParts.handR:	// 오른손
                    case PlayerEquipParts.underShirtHalf: // 반팔 삭제하고 UnderShirtHalf로 통합됨
                        // AddParts refuses a UID already in that list. The duplicate spawn is then
                        // destroyed with Object.Destroy, which takes effect at the end of the
                        // frame.
                        if (false == AddParts(eType, eqData))
                            Object.Destroy(objItem);
                        break;

                    case PlayerEquipParts.face:		// 얼굴
                    case PlayerEquipParts.glass:		// 안경
                    case PlayerEquipParts.body:		// 몸
                    case PlayerEquipParts.spike:		// 스파이크
                    case PlayerEquipParts.armL:		// 팔 L
                    case PlayerEquipParts.armR:		// 팔 R
                    case PlayerEquipParts.beard:		// 턱수염
                    case PlayerEquipParts.hair:
                    case PlayerEquipParts.neckless:
                        if (false == AddParts(PartsType.Common, eqData))
                            Object.Destroy(objItem);
                        break;

                    case PlayerEquipParts.pants:		// 바지
                        // bPantsGuard picks the slot. An older object in that slot is destroyed
                        // immediately unless the cache returned the same object, and the new entry
                        // replaces it.
                        int pantsSlot = bPantsGuard ? 1 : 0;
                        if (null != pantsObject[pantsSlot] && null != pantsObject[pantsSlot].goParts && pantsObject[pantsSlot].goParts != objItem)
                            Object.DestroyImmediate(pantsObject[pantsSlot].goParts);
                        pantsObject[pantsSlot] = eqData;
                        break;

                    case PlayerEquipParts.batL:
                    case PlayerEquipParts.batR:
                    case PlayerEquipParts.armBandL:
                    case PlayerEquipParts.armBandR:
                    case PlayerEquipParts.elbowGuardL:
                    case PlayerEquipParts.elbowGuardR:
                    case PlayerEquipParts.footGuardL:
                    case PlayerEquipParts.footGuardR:
                        if (false == AddParts(PartsType.Atk, eqData))
                            Object.Destroy(objItem);
                        break;

                    case PlayerEquipParts.C_body:
                    case PlayerEquipParts.C_footGuard:
                        if (false == AddParts(PartsType.Catcher, eqData))
                            Object.Destroy(objItem);
                        break;
                    default:
                        break;
                }
                return eqData.goParts;
            }
        }
        return null;
    }

    // 이미 장착한 타입의 파츠면 false, 처음 착용하면 true 반환
    public bool AddParts(PartsType eType, EquipPartsData stData)
    {
        // Outside tool mode, a part whose UID is already in the list is rejected with false and
        // any other part is appended, so two different items of one slot type can coexist. In tool
        // mode, when the list is not empty and already holds a part of the same slot type, that
        // part is destroyed and removed before the new one is appended. An empty list always takes
        // the part.
        foreach (var each in listParts[(int)eType])
        {
            if (player.bTool && GetEquipPartsData(eType, stData.eParts, out _))
            {
                DeleteParts(eType, stData.eParts); listParts[(int)eType].Add(stData);
                return true;
            }
            else if (each.nPartsUID == stData.nPartsUID)
                return false;
        }

        listParts[(int)eType].Add(stData);
        return true;
    }

    /// <summary>
    /// Destroys and removes the first part of slot type eParts in list eType. The object is
    /// destroyed at the end of the frame but leaves the list at once. The result is true whether or
    /// not anything was found.
    /// </summary>
    public bool DeleteParts(PartsType eType, PlayerEquipParts eParts)
    {
        int nData = -1;
        EquipPartsData data;

        if (true == GetEquipPartsData(eType, eParts, out data))
        {
            for (int i = 0; i < listParts[(int)eType].Count; ++i)
            {
                if (listParts[(int)eType][i].nPartsUID == data.nPartsUID)
                {
                    Object.Destroy(listParts[(int)eType][i].goParts);
                    nData = i;
                    break;
                }
            }
        }

        if (-1 != nData)
            listParts[(int)eType].RemoveAt(nData);

        return true;
    }

    /// <summary>
    /// Removal goes by slot type: for each list holding the UID, the first part of that UID's slot
    /// type is the one deleted.
    /// </summary>
    public void DeleteParts(int nPartsUID)
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            for (int a = 0; a < listParts[i].Count; ++a)
            {
                if (listParts[i][a].nPartsUID == nPartsUID)
                    DeleteParts((PartsType)i, listParts[i][a].eParts);
            }
        }
    }

    //바지착용
    public void EquipPants(bool bFat, TeamUniformData uniform, PlayerPartsData playerparts, int forceShort = -1)
    {
        // nPantsType 1 means short pants, and a forceShort other than -1 overrides it, with 1
        // forcing short and any other value long. For example, nPantsType 1 with forceShort 0
        // gives long. bFat then picks the slim or fat variant of that length from the uniform,
        // which always goes into pants slot 0.
        bEquipFootGuard = false;
        bool isShort = (1 == playerparts.nPantsType) ? true : false;

        if (-1 != forceShort)
            isShort = (1 == forceShort) ? true : false;

        if (false == isShort)
        {
            EquipParts(PartsType.total, (bFat == false) ? uniform.nPants : uniform.nPantsFat, false);
        }
        else
        {
            EquipParts(PartsType.total, (bFat == false) ? uniform.nPantsShort : uniform.nPantsShortFat, false);
        }
    }

    /// <summary>
    /// Returns the first part whose slot type matches eType in the list chosen by eParts, or false
    /// with data set to null.
    /// </summary>
    public bool GetEquipPartsData(PartsType eParts, PlayerEquipParts eType, out EquipPartsData data)
    {
        foreach (EquipPartsData each in listParts[(int)eParts])
        {
            if (each.eParts == eType)
            {
                data = each;
                return true;
            }
        }

        data = null;
        return false;
    }


    /// <summary>
    /// Searches every part list for the UID and returns its object. Pants are not searched, and
    /// null means the part is not equipped.
    /// </summary>
    public GameObject GetEquipPartsData(int partsID)
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData each in listParts[i])
            {
                if (each.nPartsUID == partsID)
                    return each.goParts;
            }
        }

        return null;
    }

    /// <summary>
    /// Sets updateWhenOffscreen on the SkinnedMeshRenderer on each part's root object, including
    /// both pants slots. When bActive is true, skinned bounds keep updating while off camera. Parts
    /// whose renderer sits on a child object are not affected.
    /// </summary>
    public void ActiveUpdateOffScreen(bool bActive)
    {
        //Parts
        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData each in listParts[i])
            {
                if (null != each.goParts)
                {
                    SkinnedMeshRenderer render = each.goParts.GetComponent<SkinnedMeshRenderer>();
                    if (null != render)
                        render.updateWhenOffscreen = bActive;
                }
            }
        }

        //Pants
        for (int i = 0; i < pantsObject.Length; ++i)
        {
            if (null != pantsObject[i] && null != pantsObject[i].goParts)
            {
                SkinnedMeshRenderer render = pantsObject[i].goParts.GetComponent<SkinnedMeshRenderer>();
                if (null != render)
                    render.updateWhenOffscreen = bActive;
            }
        }
    }

    /// <summary>
    /// Shows every attack part, then hides both bats and all bands and guards, leaving helmets,
    /// hands and other attack parts visible; other lists are not changed.
    /// </summary>
    public void ActiveParts_BC()
    {
        for (int bc = 0; bc < listParts[(int)PartsType.Atk].Count; ++bc)
            listParts[(int)PartsType.Atk][bc].goParts.SetActive(true);

        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

        ActiveParts(PartsType.Atk, PlayerEquipParts.armBandL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.armBandR, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardR, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardR, false);
    }

    //포지션에 해당하는 파츠만 활성화 시킨다.
    public void ActivePlayerRoleParts(bool bInit = true)
    {
        // Visibility is rebuilt from scratch. Lists from index 1 up are hidden, list 0 is left as
        // it is, pants slot 0 is shown and slot 1 hidden, and then the lists matching the role are
        // shown.
        if (player == null)
            return;

        for (int i = 1; i < (int)PartsType.total; ++i)
        {
            for (int n = 0; n < listParts[i].Count; ++n)
            {
                if (listParts[i] != null && listParts[i][n] != null)
                {
                    if (null != listParts[i][n].goParts)
                    {
                        listParts[i][n].goParts.SetActive(false);
                    }
                }
            }
        }

        ActivePants(false);

        switch (player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_BATTER:			//타자
            case E_PLAYER_POSITION.ePP_RUNNER_1B:		//러너 1루
            case E_PLAYER_POSITION.ePP_RUNNER_2B:		//러너 2루
            case E_PLAYER_POSITION.ePP_RUNNER_3B:		//러너 3루
                {
                    // Batters and runners show all attack parts, and bats and side-specific gear
                    // are trimmed below; runners end with both bats and all bands and guards
                    // hidden.
                    for (int bc = 0; bc < listParts[(int)PartsType.Atk].Count; ++bc)
                        listParts[(int)PartsType.Atk][bc].goParts.SetActive(true);

                    //배트 활성화 : 타자만 
                    bool bController = (player.playerRole == E_PLAYER_POSITION.ePP_BATTER) ? true : false;

                    if (bController == true)
                    {
                        // Bats mirror the batting hand: a batter for whom isLeftHand is false
                        // shows batL, and one for whom it is true shows batR.
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, !player.isLeftHand);
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, player.isLeftHand);
                    }
                    else
                    {
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
                    }

                    //OB-파츠개선: 왼손타자는 가드, 밴드의 오른쪽을 착용한다.
                    bool bLeftGLBTHHand = false;
                    // bLeftGLBTHHand picks which side's bands and guards are shown. For batterHand
                    // LTBH or RTBH with a pitcher present, it is the opposite of the defense
                    // pitcher's throwing hand, so a left-throwing pitcher gives false and the
                    // L-side gear. In every other case it follows Utility.IsLeftHand for the
                    // batting hand.
                    if (Instance.gameMgr != null)
                    {
                        if (Instance.gameMgr.playerMgr.pitcher != null)
                        {
                            if (player.playerBase.batterHand == PlayerHand.LTBH || player.playerBase.batterHand == PlayerHand.RTBH)
                            {
                                bool pLeftHand = Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);
                                bLeftGLBTHHand = (pLeftHand == true) ? false : true;
                            }
                            else
                                bLeftGLBTHHand = (Utility.IsLeftHand(false, player.playerBase.batterHand) == true) ? true : false;
                        }
                        else
                            bLeftGLBTHHand = (Utility.IsLeftHand(false, player.playerBase.batterHand) == true) ? true : false;
                    }
                    else
                        bLeftGLBTHHand = (Utility.IsLeftHand(false, player.playerBase.batterHand) == true) ? true : false;


                    // Only the batter gets these, and only on one side: true shows the R pieces,
                    // false the L pieces.
                    ActiveParts(PartsType.Atk, PlayerEquipParts.armBandL, bController && !bLeftGLBTHHand);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.armBandR, bController && bLeftGLBTHHand);

                    ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardL, bController && !bLeftGLBTHHand);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardR, bController && bLeftGLBTHHand);

                    ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardL, bController && !bLeftGLBTHHand);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardR, bController && bLeftGLBTHHand);
                }
                break;

            case E_PLAYER_POSITION.ePP_C:
                {
                    // Catchers show the catcher list. When IsLeftHand(true, ...) is true, a
                    // right-hand catcher part is ensured and shown; if missing, it is spawned from
                    // an ID built as 30700000 plus the last digit of human.
                    for (int c = 0; c < listParts[(int)PartsType.Catcher].Count; ++c)
                        listParts[(int)PartsType.Catcher][c].goParts.SetActive(true);

                    //글러브 손 처리
                    bool bsearch = Utility.IsLeftHand(true, player.playerBase.batterHand);
                    if (true == bsearch)
                    {
                        bool findOriginHand = GetEquipPartsData(PartsType.Catcher, PlayerEquipParts.handR, out _);
                        if (false == findOriginHand)
                            EquipParts(PartsType.Catcher, 30700000 + player.playerBase.playerData.human % 10);

                        ActiveParts(PartsType.Catcher, PlayerEquipParts.handR, true);
                    }
                    // The defense hand parts are toggled even though the defense list was hidden
                    // above, so that list's handR ends up visible for every catcher.
                    ActiveParts(PartsType.Def, PlayerEquipParts.handL, false);
                    ActiveParts(PartsType.Def, PlayerEquipParts.handR, true);
                }
                break;


            case E_PLAYER_POSITION.ePP_P:				//투수
            case E_PLAYER_POSITION.ePP_1B:				//1루수
            case E_PLAYER_POSITION.ePP_2B:				//2루수
            case E_PLAYER_POSITION.ePP_3B:				//3루수
            case E_PLAYER_POSITION.ePP_SS:				//유격수
            case E_PLAYER_POSITION.ePP_LF:				//좌익수
            case E_PLAYER_POSITION.ePP_CF:				//중견수
            case E_PLAYER_POSITION.ePP_RF:				//우익수
                {
                    // Pitcher and fielders show the whole defense list.
                    for (int d = 0; d < listParts[(int)PartsType.Def].Count; ++d)
                        listParts[(int)PartsType.Def][d].goParts.SetActive(true);
                }
                break;

            // Umpires and coaches get no role list, keeping only list 0 and pants slot 0 before
            // the goggle toggle below.
            case E_PLAYER_POSITION.ePP_JUDGE_H:			//총심판
            case E_PLAYER_POSITION.ePP_JUDGE_1B:		//1루심판
            case E_PLAYER_POSITION.ePP_JUDGE_2B:		//2루심판
            case E_PLAYER_POSITION.ePP_JUDGE_3B:		//3루심판
                {
                }
                break;

            case E_PLAYER_POSITION.ePP_COACH_1B:		//1루코치
            case E_PLAYER_POSITION.ePP_COACH_3B:		//3루코치
                {
                }
                break;
        }

        // Goggles are resolved after the role lists, so the stored preference decides which goggle
        // object ends up visible.
        ToggleDisplayGoggle();

        // -1 addresses every set part. bshow is true only for the pitcher and the batter, so other
        // roles play the end clip.
        if (null != player.setEquipIDs)
            ActiveSetItemEffect(-1, ((player.playerRole == E_PLAYER_POSITION.ePP_P || E_PLAYER_POSITION.ePP_BATTER == player.playerRole) ? true : false));
    }

    /// <summary>
    /// Shows only list eType among indexes 1 and up and hides the others, leaving list 0 and pants
    /// unchanged; each shown part also has its set effect started.
    /// </summary>
    public void ActivePartsRole(PartsType eType)
    {
        for (int i = 1; i < (int)PartsType.total; ++i)
        {
            if (null != listParts[i])
            {
                foreach (EquipPartsData each in listParts[i])
                {
                    if (null != each.goParts)
                    {
                        each.goParts.SetActive((i == (int)eType) ? true : false);

                        if (i == (int)eType)
                            ActiveSetItemEffect(each.nPartsUID, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only on the first part of the slot type. Activation starts the set effect, while
    /// deactivation leaves the effect as it is.
    /// </summary>
    public void ActiveParts(PartsType eParts, PlayerEquipParts eType, bool bActive)
    {
        if (null != listParts[(int)eParts])
        {
            foreach (EquipPartsData each in listParts[(int)eParts])
            {
                if (each.eParts == eType)
                {
                    each.goParts.SetActive(bActive);

                    if (true == bActive)
                        ActiveSetItemEffect(each.nPartsUID, bActive);

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same as the slot-type overload, but matches by part UID.
    /// </summary>
    public void ActiveParts(PartsType type, int partsID, bool bActive)
    {
        if (null != listParts[(int)type])
        {
            foreach (EquipPartsData each in listParts[(int)type])
            {
                if (each.nPartsUID == partsID)
                {
                    each.goParts.SetActive(bActive);

                    if (true == bActive)
                        ActiveSetItemEffect(each.nPartsUID, bActive);

                    return;
                }
            }
        }
    }

    //기본, 투수 바지 타입 설정
    public void ActivePants(bool bEquipGuard)
    {

        // When both slots exist, one is visible: slot 1 when bEquipGuard is true, slot 0
        // otherwise.
        if (null != pantsObject[0] && null != pantsObject[0].goParts)
            pantsObject[0].goParts.SetActive(!bEquipGuard);

        if (null != pantsObject[1] && null != pantsObject[1].goParts)
            pantsObject[1].goParts.SetActive(bEquipGuard);
    }

    //팀 유니폼 갱신
    public void SetTeamEquip(TeamUniformData uniform)
    {
        if (null == uniform)
            return;

        //OB-파츠개선: 유니폼 데이터 저장
        uniformData = uniform;
        // SetUniform runs after uniformData is stored, because CheckSwitchParts and
        // AddBackInfoMaterial read that field. SetBackInfo runs after SetUniform because it
        // recolors the number and name materials that AddBackInfoMaterial installs.
        SetUniform(uniform, -1, -1);
        SetBackInfo(uniform);
    }

    /// <summary>
    /// Same as SetTeamEquip, but lets a viewer force the fat mesh and short pants; -1 leaves each
    /// choice to the player data.
    /// </summary>
    public void SetTeamEquip_Viewer(TeamUniformData uniform, int forceFat = -1, int forceShort = -1)
    {
        if (null == uniform)
            return;

        uniformData = uniform;
        SetUniform(uniform, forceFat, forceShort);
        SetBackInfo(uniform);
    }

    /// <summary>
    /// Removes the uniform-supplied parts before a new uniform is equipped in tool mode. This
    /// covers the common body and spike, the attack and defense bodies and heads, the catcher head,
    /// body, foot guard, spike and one hand, and both pants objects.
    /// </summary>
    public void ResetTeamParts()
    {
        //몸 & 바지를 뺀나머지 착용한 파츠 초기화
        DeleteParts(PartsType.Common, PlayerEquipParts.body);

        DeleteParts(PartsType.Common, PlayerEquipParts.spike);

        DeleteParts(PartsType.Atk, PlayerEquipParts.body);
        DeleteParts(PartsType.Atk, PlayerEquipParts.head);

        DeleteParts(PartsType.Def, PlayerEquipParts.body);
        DeleteParts(PartsType.Def, PlayerEquipParts.head);

        // The catcher hand removed is handR when the batting hand is not left and handL otherwise;
        // the other hand part stays.
        bool bsearch = Utility.IsLeftHand(false, player.playerBase.batterHand);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.head);
        DeleteParts(PartsType.Catcher, (bsearch == false) ? PlayerEquipParts.handR : PlayerEquipParts.handL);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.spike);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.C_body);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.C_footGuard);

        // Object.Destroy leaves the pantsObject entries in place. Unity then reports the destroyed
        // objects as null, so later goParts null checks treat them as gone.
        if (null != pantsObject[0])
            Object.Destroy(pantsObject[0].goParts);

        if (null != pantsObject[1])
            Object.Destroy(pantsObject[1].goParts);
    }

    //착용중인 팀 파츠초기화후 선수착용
    public void SetUniform(TeamUniformData uniform, int forceFat = -1, int forceShort = -1)
    {
        // In tool mode the previous uniform's parts are removed first; outside tool mode nothing
        // is removed here.
        if (player.bTool)
        {
            ResetTeamParts();
        }

        PlayerPartsData playerparts = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);

        // Without a parts row for the player, no uniform part is equipped.
        if (playerparts == null)
            return;

        // The fat choice comes from the scale ID's last digit through IsUseFatMesh, and a forceFat
        // of 1 or 0 overrides it.
        bool isFat = IsUseFatMesh(playerparts.nScaleUID);

        //forceFat = 0 : 강제 날씬.
        //forceFat = 1 : 강제 뚱뚱.
        //forceFat = -1 : 지정안함.

        if (forceFat != -1)
            isFat = (forceFat == 1) ? true : false;

        //긴 팔 or 반팔에 따른 활성부분 체크 및 착용 상태 변경
        EquipParts(PartsType.Common, (isFat == false) ? uniform.nBody : uniform.nBodyFat);
        // The body is equipped first, then pants, then the number materials. AddBackInfoMaterial
        // looks up the common body part, so it must come after the body equip.
        EquipPants(isFat, uniform, playerparts, forceShort);


        AddBackInfoMaterial();

        if (false == player.bTool)
        {
            // OB - 파츠개선 : CAP/헬멧 우선 변경 적용
            CheckSwitchParts();
        }
        else
        {
            // In tool mode the helmet follows the batting hand alone, without the pitcher check
            // CheckSwitchParts applies.
            bool bsearch = Utility.IsLeftHand(false, player.playerBase.batterHand);
            if (bsearch == true)
                EquipParts(PartsType.Atk, uniform.nHelmetL);
            else
                EquipParts(PartsType.Atk, uniform.nHelmetR);
        }
        // Catcher gear goes into the catcher list and the cap into the defense list; nCap2 is used
        // when nCapType is non-zero.
        EquipParts(PartsType.Catcher, uniform.nCHelmet);
        EquipParts(PartsType.Catcher, uniform.nCGlove);
        EquipParts(PartsType.Catcher, uniform.nCFoot);
        EquipParts(PartsType.Catcher, uniform.nCBody);
        EquipParts(PartsType.Def, (playerparts.nCapType != 0) ? uniform.nCap2 : uniform.nCap1);

        //신발 처리
        if (false == player.bTool)
        {
            // Shoes are swapped for the attack replacement when the player bats or runs, and for
            // the defense replacement otherwise, by the same per-slot lookup as ReplaceEquipItem.
            // Without a replacement the uniform shoes stay. The CheckEquipParts call here also
            // refreshes setList.
            int nReplaceShoes = uniform.nShoes;

            Dictionary<PlayerEquipParts, int> atkHash = null, defHash = null;
            bool isEnemyTeam = false;

            if (Instance.dataMgr.gameMode == GameMode.Season)
            {
                Team team = player.isHomeTeam ? Instance.gameMgr.homeTeam : Instance.gameMgr.awayTeam;
                isEnemyTeam = team.isMyTeam;
            }
            Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, isEnemyTeam, out atkHash, out defHash, out setList);
            if (player.isBatter || player.isRunner)
            {
                if (null != atkHash)
                {
                    if (0 < atkHash.Count)
                    {
                        nReplaceShoes = ReplaceEquipItem(atkHash, nReplaceShoes, out _);
                    }
                }
            }
            else
            {
                if (null != defHash)
                {
                    if (0 < defHash.Count)
                    {
                        nReplaceShoes = ReplaceEquipItem(defHash, nReplaceShoes, out _);
                    }
                }
            }

            EquipParts(PartsType.Common, (nReplaceShoes != -1) ? nReplaceShoes : uniform.nShoes);
        }
        else
        {
            EquipParts(PartsType.Common, uniform.nShoes);
        }


        // 긴팔 착용
        if (0 == playerparts.nBodyType)
        {
            // nBodyType 0 adds both long undershirt sleeves, 2 adds the half-sleeve undershirt,
            // and any other value adds neither.
            EquipParts(PartsType.Common, uniform.nUnderShirtLongL);
            EquipParts(PartsType.Common, uniform.nUnderShirtLongR);
        }
        // 반팔 착용
        else if (2 == playerparts.nBodyType)
        {
            EquipParts(PartsType.Common, uniform.nUnderShirtHalf);
        }

    }

    public void SetUniform_Low(TeamUniformData uniform)
    {
    }


    //유니폼 활성화후 배경숫자 및 선수 이름 적용
    public void SetBackInfo(TeamUniformData uniform)
    {
        // Colors and textures the number and name materials on the common body part's renderer.
        // The back stroke and back number colors are required. The front colors are required only
        // when useFrontFont is set, and the second-stroke and name-stroke colors are applied only
        // when found.
        if (null == uniform)
            return;

        TeamColorData back = TeamColorTBL.GetData(uniform.nStrokeColorBack);
        TeamColorData back_num = TeamColorTBL.GetData(uniform.nNumColorBack);

        if (null == back || null == back_num)
            return;

        TeamColorData Name = null;
        if (null == (Name = TeamColorTBL.GetData(uniform.nNameColor)) && 0 == uniform.nNameColor && true == uniform.useNameTexture)
            return;

        TeamColorData front = null, front_num = null;
        if (true == uniform.useFrontFont)
        {
            if (null == (front = TeamColorTBL.GetData(uniform.nStrokeColorFront)))
                return;

            if (null == (front_num = TeamColorTBL.GetData(uniform.nNumColorFront)))
                return;
        }

        TeamColorData back_line_Color = TeamColorTBL.GetData(uniform.nStroke2ColorBack);
        TeamColorData front_line_Color = TeamColorTBL.GetData(uniform.nStroke2ColorFront);
        TeamColorData nameStroke = TeamColorTBL.GetData(uniform.nameStrokeColor);

        int backnum = player.playerBase.playerData.backNO;

        // In the MLB project, on one fixed calendar day, the number is replaced by a fixed value
        // regardless of the player's own number.
        if (Config.ProjectType.MLB == Config.project)
        {
            if (4 == System.DateTime.Now.Month)
            {
                if (15 == System.DateTime.Now.Day)
                {
                    backnum = 42;
                }
            }
        }

        string Backtexture;
        string Fronttexture;

        bool isone = false;
        // A number of 1000 uses one special texture on both sides.
        if (backnum == 1000)
        {
            Backtexture = string.Format("{0}{1}/{2}{3}{4}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "21000");
            Fronttexture = Backtexture;
        }
        else if (backnum > 99)
        {
            // Numbers above 99 use a 310 path with backnum / 10 and a 320 path with backnum % 100
            // written as two digits; for 123 these are 12 and 23.
            int first = backnum / 10;
            int two = backnum % 100;

            Backtexture = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "310", first);
            Fronttexture = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "320", two.ToString("D2"));
        }
        else if (backnum > 9)
        {
            // Two-digit numbers split into tens and units, each with its own 2100 texture: 27 puts
            // 2 on the Backtexture path and 7 on the Fronttexture path.
            int fi = backnum / 10;
            int two = backnum % 10;

            Backtexture = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", fi);
            Fronttexture = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", two);
        }
        else
        {
            // A single digit uses one texture on both sides, and isone later shifts it by -0.35 on
            // the left materials and +0.35 on the right ones.
            Backtexture = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", backnum);
            Fronttexture = Backtexture;
            isone = true;
        }

        EquipPartsData BaseGameObject;
        // Without a common body part there are no number materials to fill.
        if (!GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out BaseGameObject))
            return;

        SkinnedMeshRenderer SkinR = BaseGameObject.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != SkinR)
        {
            // Renderer.materials returns per-renderer material instances, so these settings change
            // only this player's body. The instances are edited in place and the array is not
            // assigned back.
            Material[] matArray = SkinR.materials;

            for (int index = 0; index < matArray.Length; ++index)
            {
                // Materials are matched by name substring: NOBL and NOBR are the back number
                // halves, NOFL and NOFR the front ones, and NAME the name plate. The L materials
                // use the Backtexture path and the R materials the Fronttexture path.
                if (matArray[index].name.Contains("NOBL"))
                {
                    Texture texture = partsMgr.GetTexture(Backtexture);
                    if (null != texture)
                    {
                        matArray[index].SetColor("_Color1", back_num.color);
                        matArray[index].SetColor("_Color2", back.color);
                        if(null != back_line_Color)
                            matArray[index].SetColor("_Color3", back_line_Color.color);
                        matArray[index].SetTexture("_MainTex", texture);
                        if (isone)
                            matArray[index].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));       // 배번 위치 조정
                    }
                }
                else if (matArray[index].name.Contains("NOFL"))
                {
                    Texture texture = partsMgr.GetTexture(Backtexture);
                    if (null != texture)
                    {
                        matArray[index].SetColor("_Color1", front_num.color);
                        matArray[index].SetColor("_Color2", front.color);
                        if(null != front_line_Color)
                            matArray[index].SetColor("_Color3", front_line_Color.color);
                        matArray[index].SetTexture("_MainTex", texture);
                        if (isone)
                            matArray[index].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));       // 배번 위치 조정
                    }
                }
                else if (matArray[index].name.Contains("NOBR"))
                {
                    Texture texture = partsMgr.GetTexture(Fronttexture);
                    if (null != texture)
                    {
                        matArray[index].SetColor("_Color1", back_num.color);
                        matArray[index].SetColor("_Color2", back.color);
                        if(null != back_line_Color)
                            matArray[index].SetColor("_Color3", back_line_Color.color);
                        matArray[index].SetTexture("_MainTex", texture);
                        if (isone)
                            matArray[index].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));       // 배번 위치 조정
                    }
                }
                else if (matArray[index].name.Contains("NOFR"))
                {
                    Texture texture = partsMgr.GetTexture(Fronttexture);
                    if (null != texture)
                    {
                        matArray[index].SetColor("_Color1", front_num.color);
                        matArray[index].SetColor("_Color2", front.color);
                        if(null != front_line_Color)
                            matArray[index].SetColor("_Color3", front_line_Color.color);
                        matArray[index].SetTexture("_MainTex", texture);
                        if (isone)
                            matArray[index].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));       // 배번 위치 조정
                    }
                }
                else if (matArray[index].name.Contains("NAME"))
                {
                    // With useNameTexture false, the NONAME texture is set without colors;
                    // otherwise the player's name texture is tinted with the name color.
                    PlayerPartsData playerparts = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
                    if (playerparts != null)
                    {
                        if (false == uniform.useNameTexture)
                        {
                            Texture texture = partsMgr.GetTexture("NONAME");
                            if (null != texture)
                            {
                                matArray[index].SetTexture("_MainTex", texture);
                            }
                        }
                        else
                        {
                            Texture texture = partsMgr.GetTexture(playerparts.szNameTexture);
                            if (null != texture)
                            {
                                matArray[index].SetColor("_Color", Name.color);
                                if(null != nameStroke)
                                    matArray[index].SetColor("_Color2", nameStroke.color);
                                matArray[index].SetTexture("_MainTex", texture);
                            }
                        }
                    }
                }
            }
        }
    }

    public void SetBackInfo_Low(TeamUniformData uniform)
    {
    }

    //OB-파츠개선: 유니폼 배경숫자 재질 추가
    public void AddBackInfoMaterial()
    {
        // Places the name and number materials into fixed slots of the body renderer: 1 for the
        // name, and 2 and 3 for the back numbers. Slots 4 and 5 get the front numbers when
        // useFrontFont is set and the array has more than four entries. The body mesh needs at
        // least four materials for slots 1 to 3. The second GetMaterial arguments are the same
        // strings SetBackInfo searches material names for.
        EquipPartsData BaseGameObject;
        if (!GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out BaseGameObject))
            return;

        SkinnedMeshRenderer SkinR = BaseGameObject.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != SkinR)
        {
            Material[] matArray = SkinR.materials;

            matArray[1] = partsMgr.GetMaterial("SHD_00_NAME", "NAME");
            matArray[2] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBL");
            matArray[3] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBR");
            
            if (null != uniformData)
            {
                if (true == uniformData.useFrontFont && matArray.Length > 4)
                {
                    matArray[4] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFL");
                    matArray[5] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFR");
                }
            }

            // materials returns a copy of the array, so the edited array must be assigned back for
            // the new slots to take effect.
            SkinR.materials = matArray;
        }
    }

    public void AddBackInfomaterial_Low()
    {
    }

    public void CheckSwitchParts()
    {
        // Needs uniformData, so it works only after SetTeamEquip or SetTeamEquip_Viewer has stored
        // a uniform.
        if (null == uniformData)
            return;

        int nHelmetSearch;
        int nHelmetSearch2;
        //OB-파츠개선: 투구파츠 착용에 대한 문제점 수정(전체)
        if (Instance.gameMgr.playerMgr.pitcher != null)
        {
            // With a pitcher present, LTBH and RTBH batters wear the helmet opposite the defense
            // pitcher's throwing hand, so a left-throwing pitcher gives nHelmetR. All other cases
            // follow Utility.IsLeftHand for the batting hand, with true giving nHelmetL.
            if (player.playerBase.batterHand == PlayerHand.LTBH || player.playerBase.batterHand == PlayerHand.RTBH)
            {
                bool pLeftHand = Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);
                if (pLeftHand == true)
                {
                    nHelmetSearch = uniformData.nHelmetR;
                    nHelmetSearch2 = uniformData.nHelmetL;
                }
                else
                {
                    nHelmetSearch = uniformData.nHelmetL;
                    nHelmetSearch2 = uniformData.nHelmetR;
                }
            }
            else
            {
                if (Utility.IsLeftHand(false, player.playerBase.batterHand) == true)
                {
                    nHelmetSearch = uniformData.nHelmetL;
                    nHelmetSearch2 = uniformData.nHelmetR;
                }
                else
                {
                    nHelmetSearch = uniformData.nHelmetR;
                    nHelmetSearch2 = uniformData.nHelmetL;
                }
            }
        }
        else
        {
            if (Utility.IsLeftHand(false, player.playerBase.batterHand) == true)
            {
                nHelmetSearch = uniformData.nHelmetL;
                nHelmetSearch2 = uniformData.nHelmetR;
            }
            else
            {
                nHelmetSearch = uniformData.nHelmetR;
                nHelmetSearch2 = uniformData.nHelmetL;
            }
        }
        // Only the chosen helmet is spawned. The other is hidden if it was equipped earlier and
        // ignored otherwise. Offscreen updating is then turned on for all parts.
        EquipParts(PartsType.Atk, nHelmetSearch);

        ActiveParts(PartsType.Atk, nHelmetSearch, true);
        ActiveParts(PartsType.Atk, nHelmetSearch2, false);

        ActiveUpdateOffScreen(true);
    }

    //스케일 부분 적용
    public void LoadScaleData(int nScaleID)
    {
        // szName, localScale and localPos are parallel arrays. Each named bone found in hashBone
        // gets its scale and position, and names not in the map are skipped. An unknown scale ID
        // changes nothing. hashBone must already be built by LoadBiped.
        ScaleData data = ScaleDataTBL.GetData(nScaleID);

        if (data != null)
        {
            for (int i = 0; i < data.szName.Length; i++)
            {
                GameObject objData;
                if (hashBone.TryGetValue(data.szName[i], out objData))
                {
                    objData.transform.localScale = data.localScale[i];
                    objData.transform.localPosition = data.localPos[i];
                }
            }
        }
    }

    /// <summary>
    /// Bats get the reciprocal of the root dummy's scale on each axis, so a root scaled 1.25 gives
    /// the bat 0.8. Other slot types are left as spawned.
    /// </summary>
    public void CheckUseOriginalScaleParts(PlayerEquipParts type, Transform parentTM, GameObject targetObj)
    {
        switch (type)
        {
            case PlayerEquipParts.batL:
            case PlayerEquipParts.batR:
                Vector3 InvertScale = Vector3.one;
                InvertScale.x = InvertScale.x / player.playerRootDummy.transform.localScale.x;
                InvertScale.y = InvertScale.y / player.playerRootDummy.transform.localScale.y;
                InvertScale.z = InvertScale.z / player.playerRootDummy.transform.localScale.z;
                targetObj.transform.localScale = InvertScale;
                break;
        }
    }
    //===[Utility 함수군]===========================================================================================

    //FAT 메시 사용 체크
    //OB-파츠개선; 기존 0이 FAT 메시가 아닌 일반 메시, 3부터 FAT 메시 사용
    //+팀몸통 폭에 따른 체격별 수정 0~2는 SLIM, 3~5은 FAT (FAT 옷 착용하도록 변경함)
    public bool IsUseFatMesh(int scaleID)
    {
        // Only the last decimal digit matters: 1024 gives 4 and uses the fat mesh, while 1012
        // gives 2 and does not. A negative ID gives a non-positive remainder and counts as slim.
        if (3 > scaleID % 10)
            return false;
        else
            return true;
    }

    public int GetSetID(int partID)
    {
        // Returns the key of a set that lists partID, or 0 when none does; EquipParts passes the
        // result to the set effect table.
        foreach (KeyValuePair<int, List<int>> each in setList)
        {
            foreach (var itemUID in each.Value)
            {
                if (itemUID == partID)
                    return each.Key;
            }
        }

        return 0;
    }

    public void RegEquipSetPartsList()
    {
        // Adds every equipped part in the lists whose UID is a member of any set. A UID found in
        // several lists, or listed in several sets, is added once per match. Pants are not
        // included.
        foreach (KeyValuePair<int, List<int>> each in setList)
        {
            for (int i = 0; i < each.Value.Count; i++)
            {
                for (int eachIndex = 0; eachIndex < (int)PartsType.total; ++eachIndex)
                {
                    foreach (EquipPartsData item in listParts[eachIndex])
                    {
                        if (each.Value[i] == item.nPartsUID)
                            equipSetPartsList.Add(item);
                    }
                }
            }
        }
    }

    public void ActiveSetItemEffectEnd(bool endPlay)
    {
        // Outside tool mode, NetworkAI and SingleAI play switch the effects off instead.
        if (false == player.bTool)
        {
            // vs 대전모드는 본게임에서만 체크한다.
            if (Instance.gameMgr.curModuleType == PlayModuleType.NetworkAI || Instance.gameMgr.curModuleType == PlayModuleType.SingleAI)
            {
                SetOffEffectSetting();
                return;
            }
        }

        // Each active set part with both SetAnim and SetAnimEnd clips gets the highlight turned
        // on. With alwaysActive, SetAnim restarts. Otherwise endPlay false rewinds SetAnimEnd and
        // plays SetAnim, and endPlay true rewinds SetAnim and plays SetAnimEnd.
        foreach (EquipPartsData item in equipSetPartsList)
        {
            Animation a = item.goParts.GetComponent<Animation>();
            if (null != a && item.goParts.activeSelf)
            {
                if (item.goParts.activeSelf)
                {
                    if (null != a.GetClip("SetAnimEnd") && null != a.GetClip("SetAnim"))
                    {
                        SetPartOffEffect(item.goParts, true);
                        if (alwaysActive)
                        {
                            a.Stop();
                            a.Rewind("SetAnim");
                            a.Play("SetAnim");
                        }
                        else
                        {
                            a.Stop();
                            a.Rewind((false == endPlay) ? "SetAnimEnd" : "SetAnim");
                            a.Play((false == endPlay) ? "SetAnim" : "SetAnimEnd");
                        }
                    }
                }
                else if (false == alwaysActive)
                    SetPartOffEffect(item.goParts, false);
            }
        }
    }

    public void ActiveSetItemEffect(int partsID, bool bshow)
    {
        // Outside tool mode, the AI modes turn every set effect off and return.
        if (false == player.bTool)
        {
            // vs 대전모드는 본게임에서만 체크한다.
            if (Instance.gameMgr.curModuleType == PlayModuleType.NetworkAI || Instance.gameMgr.curModuleType == PlayModuleType.SingleAI)
            {
                SetOffEffectSetting();
                return;
            }
        }
        // Nothing plays until Initialize enables playSetEffect, and the game state check in
        // IsEnableSetItemEffect must also pass.
        if (false == playSetEffect)
            return;

        if (IsEnableSetItemEffect(false))
        {
            foreach (EquipPartsData item in equipSetPartsList)
            {
                // A partsID of -1 selects every set part; otherwise only the part with that UID is
                // selected.
                if (-1 == partsID || item.nPartsUID == partsID)
                {
                    Animation a = item.goParts.GetComponent<Animation>();
                    if (null != a)
                    {
                        if (item.goParts.activeSelf)
                        {
                            if (null != a.GetClip("SetAnimEnd") && null != a.GetClip("SetAnim"))
                            {
                                // With alwaysActive, the highlight is turned on and SetAnim loops
                                // from the start. Otherwise bshow true rewinds and plays SetAnim
                                // and false rewinds and plays SetAnimEnd, without changing the
                                // highlight.
                                if (alwaysActive)
                                {
                                    SetPartOffEffect(item.goParts, true);
                                    a.Stop();
                                    a.Rewind("SetAnim");
                                    a.Play("SetAnim");
                                }
                                else
                                {
                                    a.Stop();
                                    a.Rewind((false == bshow) ? "SetAnimEnd" : "SetAnim");
                                    a.Play((false == bshow) ? "SetAnimEnd" : "SetAnim");
                                }
                            }
                        }
                        else if (false == alwaysActive)
                            SetPartOffEffect(item.goParts, false);
                    }
                }
            }
        }
    }

    public bool IsEnableSetItemEffect(bool moduleCheck = false)
    {
        // alwaysActive overrides every other check. Otherwise effects are allowed only outside
        // tool mode, outside the AI modes, and while the game is in one of the listed states:
        // none, either admission, player status view or player change. Tool mode therefore returns
        // false unless alwaysActive is set.
        if (alwaysActive) return true;

        if (false == player.bTool)
        {
            // vs 대전모드는 본게임에서만 체크한다.
            if (Instance.gameMgr.curModuleType == PlayModuleType.NetworkAI || Instance.gameMgr.curModuleType == PlayModuleType.SingleAI)
            {
                return false;
            }

            // 체인지 체크.
            if (Instance.gameMgr.GetGameState() == StateType.None
                || Instance.gameMgr.GetGameState() == StateType.BatterAdmission
                || Instance.gameMgr.GetGameState() == StateType.PitcherAdmission
                || Instance.gameMgr.GetGameState() == StateType.PlayerStatusView
                || Instance.gameMgr.GetGameState() == StateType.ChangePlayer
                )
            {
                //OB-파츠개선: 투구/타격 선수교체를 이용할 경우 반영 안되는 문제 수정(투타공격)
                return true;
            }
        }

        return false;
    }

    public void SetOffEffectSetting()
    {
        // Returns at once in NetworkAI, so of the two AI modes that call this, only SingleAI
        // actually resets the effects.
        if (Instance.gameMgr.curModuleType == PlayModuleType.NetworkAI)
        {
            return;
        }
        foreach (EquipPartsData item in equipSetPartsList)
        {
            Animation a = item.goParts.GetComponent<Animation>();
            if (null != a && null != a.GetClip("SetAnimEnd") && null != a.GetClip("SetAnim"))
            {
                // Rewind then Stop leaves the animation at its start time. The highlight is
                // switched off even for parts without the clips.
                a.Rewind();
                a.Stop();
            }
            SetPartOffEffect(item.goParts, false);
        }
    }

    public void SetPartOffEffect(GameObject go, bool bActive)
    {
        // Works on the last two materials of the part's root renderer, so set parts need at least
        // two. When turned on, the last material gets alpha 0.11 and the second-to-last a fully
        // opaque rim at power 2.5. When turned off, alpha is 1, rim alpha 0.001 and rim power 100.
        // Offset is 4 in both cases.
        if (null != go)
        {
            SkinnedMeshRenderer objRender = go.GetComponent<SkinnedMeshRenderer>();
            if (null != objRender)
            {
                Material[] matArray = objRender.materials;
                if (bActive)
                {
                    matArray[matArray.Length - 1].SetFloat("_Alpha", 0.11f);
                    matArray[matArray.Length - 1].SetFloat("_Offset", 4f);

                    Color RimColor = matArray[matArray.Length - 2].GetColor("_RimColor");
                    RimColor.a = 1.0f;
                    matArray[matArray.Length - 2].SetColor("_RimColor", RimColor);
                    matArray[matArray.Length - 2].SetFloat("_RimPower", 2.5f);
                }
                else
                {
                    matArray[matArray.Length - 1].SetFloat("_Alpha", 1f);
                    matArray[matArray.Length - 1].SetFloat("_Offset", 4f);

                    Color RimColor = matArray[matArray.Length - 2].GetColor("_RimColor");
                    RimColor.a = 0.001f;
                    matArray[matArray.Length - 2].SetColor("_RimColor", RimColor);
                    matArray[matArray.Length - 2].SetFloat("_RimPower", 100.0f);
                }

                // The edited instance array is assigned to sharedMaterials, replacing the
                // renderer's materials with these instances.
                objRender.sharedMaterials = matArray;
            }
        }
    }

    //Biped 정보 불러오기.
    public void LoadBiped()
    {
        // The map is cleared and rebuilt on each call, so it reflects the current skeleton under
        // playerRootDummy.
        if (null == hashBone)
            hashBone = new Dictionary<string, GameObject>();

        hashBone.Clear();

        // The root is registered under Root_Dummy. Every descendant is then added by name, depth
        // first, and when two bones share a name the first one visited is kept.
        hashBone.Add("Root_Dummy", player.playerRootDummy);

        IterateChildren(player.playerRootDummy, CHCallBack, true);
    }


    public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        DoIterate(gameObject, childHandler, recursive);
    }

    /// <summary>
    /// Visits children in index order and calls the handler on a child before its own children.
    /// When recursive, it descends into each child before moving to the next sibling.
    /// </summary>
    void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        int i = 0;
        for (i = 0; i < gameObject.transform.childCount; ++i)
        {
            Transform child_t = gameObject.transform.GetChild(i);
            childHandler(child_t.gameObject);

            if (recursive)
                DoIterate(child_t.gameObject, childHandler, true);
        }
    }


    /// <summary>
    /// Keeps the first object seen for each name, so objects with the same name found later in the
    /// walk are ignored.
    /// </summary>
    void CHCallBack(GameObject child)
    {
        if (!hashBone.ContainsKey(child.name))
            hashBone.Add(child.name, child);
    }
}
