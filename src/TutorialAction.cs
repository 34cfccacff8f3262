/*
 * Base for tutorial step runners. The constructor builds a queue of step numbers from the step
 * table, and the subclass chosen by Get dequeues one number per Play call. The subclass acts on
 * the object given to SetData and reports back through CompleteAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class TutorialAction
{
    protected object ActionObject;

    public Action<int> CompleteAction;

    protected int currentIndex;
    protected TutorialUI parent;

    protected List<TutorialStepData> list = new List<TutorialStepData>();
    protected Queue<int> queue = new Queue<int>();
    public int currentType = -1;

    /// <summary>
    /// Queued numbers count only steps whose action is 1; they are not list indices. For example,
    /// actions 0,1,1,0,1 with CurrentTutorialSubIndex 2 skip list index 1 and queue 1 and 2.
    /// </summary>
    public TutorialAction(TutorialInfoTBL.TYPE type, TutorialUI _parent)
    {
        parent = _parent;
        list = TutorialStepTBL.GetData(type);
        int index = 0;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].action == 1)
            {
                //デバッグで続きから実行した時に　終わってるやつは除く
                if (Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex > i)
                {
                    index++;
                }
                else
                {
                    queue.Enqueue(index++);
                }
            }
        }
    }

    public bool IsEnd()
    {
        return currentIndex == 0 ? true : false;
    }

    /// <summary>
    /// CompleteAction must be set before this runs. Stop reports the index and then resets, so
    /// IsEnd turns true. Pause reports but keeps currentIndex and currentType, so Update keeps
    /// polling.
    /// </summary>
    protected void Stop()
    {
        CompleteAction(currentIndex);
        currentIndex = 0;
        currentType = -1;
    }

    protected void Pause()
    {
        CompleteAction(currentIndex);
    }

    public void Resume()
    {
        currentIndex = 0;
        currentType = -1;
    }
    public abstract void Play(int index);
    public abstract void Update();

    /// <summary>
    /// Any type without a case returns null.
    /// </summary>
    public static TutorialAction Get(TutorialInfoTBL.TYPE type, TutorialUI ui)
    {
        TutorialAction ret = null;
        switch (type)
        {
            case TutorialInfoTBL.TYPE.Roaster:
                ret = new TutorialAction_Roaster(type, ui);
                break;
            case TutorialInfoTBL.TYPE.Enchant:
                ret = new TutorialAction_Enchant(type, ui);
                break;
            case TutorialInfoTBL.TYPE.Training:
                ret = new TutorialAction_Training(type, ui);
                break;
            case TutorialInfoTBL.TYPE.InGame:
                ret = new TutorialAction_InGame(type, ui);
                break;

        }

        return ret;
    }

    public void SetData(object ob)
    {
        ActionObject = ob;
    }
}
