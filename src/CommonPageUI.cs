using System;
using UnityEngine;

/// <summary>
/// A page control: the current page of minPage..maxPage shown as "page / max", with previous and
/// next buttons; OnClick_Next moves one page and reports it.
/// </summary>
public class CommonPageUI : UIBase
{
    [SerializeField] UILabel label_Page;
    [SerializeField] UIButton button_Prev;
    [SerializeField] UIButton button_Next;

    int minPage = 1;
    int maxPage = 1;
    Action<int> onPage;

    public int page { get; private set; }

    public void Init(int minPage, int maxPage, Action<int> onPage)
    {
        this.minPage = minPage;
        this.maxPage = Math.Max(minPage, maxPage);
        this.onPage = onPage;
        SetPage(minPage);
    }

    /// <summary>
    /// Shows the page (kept within the range) without reporting it.
    /// </summary>
    public void SetPage(int value)
    {
        page = Math.Min(Math.Max(value, minPage), maxPage);

        if (null != label_Page)
            label_Page.text = string.Format("{0} / {1}", page, maxPage);
        if (null != button_Prev)
            button_Prev.isEnabled = minPage < page;
        if (null != button_Next)
            button_Next.isEnabled = page < maxPage;
    }

    void Move(int step)
    {
        int prev = page;
        SetPage(page + step);
        if (prev != page && null != onPage)
            onPage(page);
    }

    public void OnClick_Next() { Move(1); }
}
