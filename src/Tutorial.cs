/*
 * Tracks one tutorial's progress through an ordered list of steps. Add appends steps, Start sets
 * the current index, End advances it and sets isEnd once it passes the last step, and tutorial
 * returns the current step.
 */
using System.Collections.Generic;

public class Tutorial
{
    public int index { get; private set; }
    public TutorialInfoData data = null;
    public bool isEnd { get; private set; }
    public bool bComplete = false;

    private List<ITutorial> lstDatas = new List<ITutorial>();

    public Tutorial(TutorialInfoData _data)
    {
        data = _data;
    }

    public int length
    {
        get
        {
            // Zero when no steps have been added.
            return ((true == isActive) ? lstDatas.Count : 0);
        }
    }

    public bool isActive
    {
        get
        {
            return ((null != lstDatas) && (0 < lstDatas.Count) ? true : false);
        }
    }

    public ITutorial tutorial
    {
        get
        {
            return ((true == isActive) ? lstDatas[index] : null);
        }
    }

    /// <summary>
    /// Clears the steps and rewinds, but leaves data and bComplete untouched.
    /// </summary>
    public void Reset()
    {
        if (null == lstDatas)
            lstDatas = new List<ITutorial>();

        if (null != lstDatas)
            lstDatas.Clear();

        index = 0;

        isEnd = false;
    }

    public void Add(ITutorial tutorial)
    {
        if (null == lstDatas)
            lstDatas = new List<ITutorial>();
        
        lstDatas.Add(tutorial);
    }

    public void Start()
    {
        Start(index);
    }

    public void Start(int idx)
    {
        index = idx;
    }

    public void End()
    {
        index++;

        // With three steps, End at index 2 moves to 3, and 3 <= 3 marks the tutorial ended.
        if (lstDatas.Count <= index)
        {
            SetEnd(true);
        }
    }

    public void SetEnd(bool bEnd)
    {
        isEnd = bEnd;
    }
}
