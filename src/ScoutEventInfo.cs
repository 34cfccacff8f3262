/*
 * Keeps the scouting event settings in three fixed-size arrays: one ScouterEvent and one
 * ScoutFreeEvent per scout kind, and one ScouterOptionEvent per option type. The constructor fills
 * every slot with a default object. Scout kinds are 1-based and map to index kind - 1, while
 * option types index their array directly by enum value. Setters replace whole slot objects, and
 * getters return 0 or false when an array or slot is missing.
 */
using UnityEngine;


public class ScoutEventInfo
{
    public ScouterEvent[] lstEvent;                 // 정찰종류별 EVENT 정보 , 인덱스는 정찰종류 - 1
    public ScouterOptionEvent[] lstOptionEvent;     // 체크 옵션 EVENT 정보  00 : 시간연장 01 : 랜덤랭킹 UP 02 : 전체 5% UP
    public ScoutFreeEvent[] lstFreeEvent;           // 무료 찬스 정보 , 인덱스는 정찰종류 - 1
    
    public ScoutEventInfo()
    {
        // Filling every slot with a zero-valued event means a kind with no event data reads as
        // inactive instead of null.
        this.lstEvent = new ScouterEvent[(int)SCOUTER_KIND_TYPE.SCOUTER_COUNT];
        for (int i = 0; i < (int)SCOUTER_KIND_TYPE.SCOUTER_COUNT; i++)
        {
            this.lstEvent[i] = new ScouterEvent();
        }
        
        this.lstOptionEvent = new ScouterOptionEvent[(int)SCOUTER_OPTION_TYPE.MAX];
        for (int i = 0; i < (int)SCOUTER_OPTION_TYPE.MAX; i++)
        {
            this.lstOptionEvent[i] = new ScouterOptionEvent();
        }

        this.lstFreeEvent = new ScoutFreeEvent[(int)SCOUTER_KIND_TYPE.SCOUTER_COUNT];
        for (int i = 0; i < (int)SCOUTER_KIND_TYPE.SCOUTER_COUNT; i++)
        {
            this.lstFreeEvent[i] =new ScoutFreeEvent();
        }
    }

    /// <summary>
    /// 클래스 셋팅
    /// </summary>
    /// <param name="btScoutKind">정찰 종류</param>
    public void SetScoutEventData(byte btScoutKind, ScouterEvent data)
    {
        if (this.lstEvent == null)
        {
            return;
        }

        // Kind 1 goes to index 0; a kind of 0 or above SCOUTER_COUNT falls outside the array.
        this.lstEvent[btScoutKind - 1] = data;
    }

    /// <summary>
    /// 정찰 종류에 따른 종합력 HIT 이벤트 체크
    /// </summary>
    /// <param name="btScoutKind">정찰 종류</param>
    public bool IsActiveScoutOverallEvent(byte btScoutKind)
    {
        if (this.lstEvent == null)
        {
            return false;
        }

        if (this.lstEvent[btScoutKind - 1] == null)
        {
            return false;
        }

        bool isResult = false;
        // Only the exact HIT_ENABLE value counts as active; any other byte in the field reads as
        // false.
        if (this.lstEvent[btScoutKind - 1].isActiveOverallEvent == (byte)SCOUTER_HIT_EVENT.HIT_ENABLE)
        {
            isResult = true;
        }

        return isResult;
    }

    /// <summary>
    /// 정찰 종류에 따른 종합력 최소치 반환
    /// </summary>
    public byte GetEventScoutOverallMinByType(byte btScoutKind)
    {
        if (this.lstEvent == null)
        {
            return 0;
        }

        if (this.lstEvent[btScoutKind - 1] == null)
        {
            return 0;
        }
        
        return this.lstEvent[btScoutKind - 1].overallEventMin;
    }
    
    /// <summary>
    /// 정찰 종류에 따른 종합력 최대치 반환
    /// </summary>
    public byte GetEventScoutOverallMaxByType(byte btScoutKind)
    {
        if (this.lstEvent == null)
        {
            return 0;
        }

        if (this.lstEvent[btScoutKind - 1] == null)
        {
            return 0;
        }

        return this.lstEvent[btScoutKind - 1].overallEventMax;
    }
    
    /// <summary>
    /// 정찰 종류에 따른 파견영웅 할인률
    /// </summary>
    public byte GetEventScoutDispatchSale(byte btScoutKind)
    {
        if (this.lstEvent == null)
        {
            return 0;
        }

        if (this.lstEvent[(int)(btScoutKind - 1)] == null)
        {
            return 0;
        }

        // dispatchSalePer is already a byte, so the cast leaves the value unchanged.
        return (byte)this.lstEvent[(int)(btScoutKind - 1)].dispatchSalePer;
    }

    public void SetScoutOptionEventByType(SCOUTER_OPTION_TYPE type, ScouterOptionEvent optionEvent)
    {
        if (this.lstOptionEvent == null)
        {
            return;
        }

        // A slot is replaced only if it already holds an object; because the constructor fills
        // every slot, this only skips slots that an earlier call set to null.
        if (this.lstOptionEvent[(int)type] == null)
        {
            return;
        }

        this.lstOptionEvent[(int)type] = optionEvent;
    }

    public bool IsActiveOptionEventByType(SCOUTER_OPTION_TYPE type, ref byte optionSale)
    {
        if (this.lstOptionEvent == null)
        {
            return false;
        }

        // A zero sale means there is no option event, so optionSale is left untouched and the
        // caller keeps the value it passed in.
        if (this.lstOptionEvent[(int)type].optionSale == 0)
        {
            return false;
        }

        optionSale = this.lstOptionEvent[(int)type].optionSale;

        return true;
    }

    public void SetScoutFreeEventByKind(byte btScoutKind, ScoutFreeEvent freeEvent)
    {
        if (this.lstFreeEvent == null)
        {
            return;
        }

        if (this.lstFreeEvent[(int)(btScoutKind - 1)] == null)
        {
            return;
        }

        this.lstFreeEvent[(int)(btScoutKind - 1)] = freeEvent;
    }

    public bool IsActiveFreeEventByKind(byte btScoutKind)
    {
        if (this.lstFreeEvent == null)
        {
            return false;
        }

        if (this.lstFreeEvent[(int)(btScoutKind - 1)] == null)
        {
            return false;
        }

        // Reports the flag alone; ScoutManager.IsScoutFreeEvent also requires eventRemainTime to
        // be 0.
        return this.lstFreeEvent[(int)(btScoutKind - 1)].isFreeEvent;
    }

    public int GetFreeEventExpireTimeByKind(byte btScoutKind)
    {
        if (this.lstFreeEvent == null)
        {
            return 0;
        }

        if (this.lstFreeEvent[(int)(btScoutKind - 1)] == null)
        {
            return 0;
        }

        // Returns the stored time as is, or 0 when the slot is missing, so a 0 result cannot tell
        // a missing slot from a stored zero.
        return this.lstFreeEvent[(int)(btScoutKind - 1)].eventRemainTime;
    }
}
