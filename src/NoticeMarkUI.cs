/*
 * Shows or hides its own GameObject for one NoticeType. On Start and on Refresh it registers with
 * NoticeMarkManager and takes the stored flag, and it unregisters when destroyed; reporting
 * NoticeMarkType.Main lets the manager cast it back and read Notice.
 */
#region

using UnityEngine;

#endregion

public class NoticeMarkUI : MonoBehaviour, INoticeMark
{
    [SerializeField] private NoticeType eType = NoticeType.None;

    private void Start()
    {
        if (NoticeMarkManager.Inst != null)
        {
            NoticeMarkManager.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(NoticeMarkManager.Inst.GetActiveNoticeState(eType));
        }
    }

    private void OnDestroy()
    {
        if (NoticeMarkManager.Inst != null)
            NoticeMarkManager.Inst.DeleteNoticeMarkUI(this);
    }

    public void Refresh()
    {
        if (NoticeMarkManager.Inst != null)
        {
            NoticeMarkManager.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(NoticeMarkManager.Inst.GetActiveNoticeState(eType));
        }
    }

    /// <summary>
    /// Visibility follows the new type only at the next Refresh or CheckNoticeMark.
    /// </summary>
    public void SetType(NoticeType type)
    {
        eType = type;
    }

    #region INoticeMark

    public NoticeType Notice
    {
        get { return eType; }
    }

    public NoticeMarkType markType
    {
        get { return NoticeMarkType.Main; }
    }

    #endregion
}
