/*
 * Shows a buff's tooltip text, moves its triangle over the matching buff column, and hides itself
 * once closeTimer expires. Apply opens the panel and arms the timer. Update polls the timer every
 * frame and then calls OnClick_Close, the same method a tap uses.
 */
using UnityEngine;
using Homerun;

public class HomerunBuffTooltipUI : UIBase
{
    [SerializeField]
    private UILabel label_BuffDesc;

    [SerializeField]
    private UISprite sprite_Triangle;

    private ExpireTimer closeTimer = new ExpireTimer();


	#region override function.
    public override void Init()
    {
        base.Init();
        closeTimer = new ExpireTimer();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Update()
    {
        if (closeTimer.isExpire)
            OnClick_Close();
    }
	#endregion

    public void Apply(BuffItemEffectType buffType)
    {
        // The panel is made visible before the table lookup, so a missing row leaves it open with
        // its previous text and without rearming the timer.
        SetActive(true);

        var data = HomerunBuffItemTBL.GetData((int)buffType);
        if (data == null)
            return;

        UIUtil.SetLabel(label_BuffDesc, Manage.Utility.GetString(data.buffToolTipStringID));
        SetTriangelPos(buffType);
        closeTimer.Active(2);
    }

    private void SetTriangelPos(BuffItemEffectType buffType)
    {
        if (sprite_Triangle == null)
            return;

        float useXPos = 0f;
        // The four x offsets are symmetric around 0, and any other type leaves the triangle at x
        // 0.
        switch (buffType)
        {
            case BuffItemEffectType.Buff_Power: useXPos = -133f; break;
            case BuffItemEffectType.Buff_Combo_Add: useXPos = -42f; break;
            case BuffItemEffectType.Buff_Combo_Shield: useXPos = 42f; break;
            case BuffItemEffectType.Buff_Time: useXPos = 133f; break;
        }
        sprite_Triangle.transform.localPosition = new Vector3(useXPos, -22, 0);
    }

    public void OnClick_Close()
    {
        SetActive(false);
    }
}
