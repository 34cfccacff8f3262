/*
 * Singleton owning one Tutorial per table type, filled by init while empty. Start resets a
 * tutorial and makes it current, End marks it ended and clears the current one, and IsTutorial
 * reports whether any tutorial is current. CompleteCount counts completed types. ApplyComplete
 * marks a type by its numeric ID, and End marks the in-game tutorial only while bCreate is set,
 * which OnTutorialTry clears after asking the player.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public class TutorialManager : Singleton<TutorialManager>
{
    public int CompleteCount = 0;

    public int CurrentTutorialSubIndex = 0;

    public bool bCreate = false;
    public bool bForceTutorialTry = false;
    public TutorialInfoTBL.TYPE CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

    public Match.DataManager matchDataMgr = null;

    public int MaxCount { get { return dicDatas.Count; } }

    Dictionary<TutorialInfoTBL.TYPE, Tutorial> dicDatas = new Dictionary<TutorialInfoTBL.TYPE, Tutorial>();

    public TutorialManager() { }

    public void init()
    {
        // If the dictionary is already filled nothing reloads, so table entries load once until
        // Clear; a repeated type in the table makes Dictionary.Add throw.
        if (dicDatas.Count != 0)
            return;

        List<TutorialInfoData> lstDatas = TutorialInfoTBL.GetData();
        for (int i = 0; i < lstDatas.Count; ++i)
        {
            Tutorial temp = new Tutorial(lstDatas[i]);
            dicDatas.Add(lstDatas[i].type, temp);
        }
    }

    public void Clear()
    {
        // Dropping the Tutorials also drops their bComplete flags; bForceTutorialTry and
        // matchDataMgr are left as they are.
        dicDatas.Clear();
        CompleteCount = 0;
        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
        CurrentTutorialSubIndex = 0;
        bCreate = false;
    }

    public Dictionary<TutorialInfoTBL.TYPE, Tutorial> Get()
    {
        return dicDatas;
    }

    public bool IsComplete()
    {
        // True when every loaded type has been counted, e.g. 5 of 5; with nothing loaded and
        // nothing counted, 0 == 0 also gives true.
        return CompleteCount == MaxCount;
    }

    public bool IsComplete(TutorialInfoTBL.TYPE type)
    {
        Tutorial temp = Find(type);
        return null != temp && temp.bComplete;
    }

    public void OnTutorialTry()
    {
        if (bCreate)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnTutorial, NotiType.Notification, 0, 992005);
            bCreate = false;
        }
    }

    /// <summary>
    /// The answer to the tutorial question: Ok starts the first menu tutorial not yet complete,
    /// whose steps lead from here through the screens that open it. The in-game tutorial is
    /// played from team creation instead, as its end returns there.
    /// </summary>
    public void OnTutorial(MsgID id)
    {
        if (MsgID.Ok != id)
            return;

        foreach (Tutorial tutorial in dicDatas.Values)
        {
            if (tutorial.bComplete || TutorialInfoTBL.TYPE.InGame == tutorial.data.type)
                continue;

            Start(tutorial.data.type);
            TutorialUI.Open(null);
            return;
        }
    }

    public void Start(TutorialInfoTBL.TYPE contents)
    {
        if (false == dicDatas.ContainsKey(contents))
        {
            Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
            return;
        }
        // Reset empties the step list, so steps must be added after Start, not before.
        dicDatas[contents].Reset();
        dicDatas[contents].Start();
        CurrentTutorial = contents;
        CurrentTutorialSubIndex = 0;
    }

    public void End(TutorialInfoTBL.TYPE contents, bool bSuccess = true)
    {
        if (false == dicDatas.ContainsKey(contents))
        {
            Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
            return;
        }
        // Ending alone does not mark completion; only the in-game tutorial with bCreate set is
        // marked below.
        dicDatas[contents].SetEnd(true);
        CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

        if(contents == TutorialInfoTBL.TYPE.InGame && bCreate)
        {
            AppScene.Load(SceneType.TeamCreateScene, (int)TeamCreateSubScene.Type.TeamName, false);
            dicDatas[contents].bComplete = true;
            CompleteCount++;
        }
    }

    public void ApplyComplete(int completeID)
    {
        // init runs first, so completions can be applied before anything else loads the table. An
        // unknown ID is ignored, and the count rises only on a type's first completion, so
        // applying the same ID twice counts once.
        init();
        Tutorial temp = Find((TutorialInfoTBL.TYPE)completeID);
        if (null == temp)
            return;

        if (false == temp.bComplete)
            CompleteCount++;

        temp.bComplete = true;
    }

    public bool IsTutorial()
    {
        return !(CurrentTutorial == TutorialInfoTBL.TYPE.NONE);
    }

    Tutorial Find(TutorialInfoTBL.TYPE type)
    {
        Tutorial temp = null;
        dicDatas.TryGetValue(type, out temp);

        return temp;
    }
}
