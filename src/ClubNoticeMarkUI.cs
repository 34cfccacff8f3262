/*
 * Registers this mark with NoticeMarkManager on Start and unregisters it on destroy. It shows or
 * hides its game object according to the manager's active state for its club notice type. Refresh
 * repeats the Start logic, and SetType only stores the new type, so visibility changes after a
 * type change only on the next Refresh or Start.
 */
using UnityEngine;

public class ClubNoticeMarkUI : MonoBehaviour, INoticeMark
{
    [SerializeField]
    private ClubNoticeType eType = ClubNoticeType.None;

    public ClubNoticeType Notice { get { return eType; } }

    public NoticeMarkType markType { get { return NoticeMarkType.Club; } }

    // Use this for initialization
    void Start()
    {
        // Without a manager instance the mark is neither registered nor toggled and keeps its
        // current active state.
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(eType));
        }
    }

    void OnDestroy()
    {
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.DeleteNoticeMarkUI(this);
        }
    }

    public void Refresh()
    {
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(eType));
        }
    }

    public void SetType(ClubNoticeType type)
    {
        eType = type;
    }
}
