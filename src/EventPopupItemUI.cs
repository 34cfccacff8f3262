/*
 * One row in the event popup list. It shows an entry's title and a kind icon chosen by event type,
 * and it reports clicks to clickEvent with its stored entry.
 */
using UnityEngine;

public class EventPopupItemUI : MonoBehaviour
{
    public delegate void dgOnClickEventPopup(EventPopupData data);
    public dgOnClickEventPopup clickEvent;

    public UILabel label_Title;
    public UIToggle toggle_btn;
    public UISprite sprite_kind;
    public UISprite sprite_tag;

    private EventPopupData data;

    public void Adjust(EventPopupData d, bool bActive = false)
    {
        data = d;

        UIUtil.SetLabel(label_Title, data.title);

        EventElementType e = (EventElementType)data.eventType;
        switch (e)
        {
            case EventElementType.eEvent_Cafe:
                UIUtil.SetSprite(sprite_kind, "E_ICON_003");
                break;
            case EventElementType.eEvent_WebView:
                UIUtil.SetSprite(sprite_kind, "E_ICON_002");
                break;
            case EventElementType.eEvent_Game:
                UIUtil.SetSprite(sprite_kind, "E_ICON_001");
                break;
            default:
                // Unknown types hide the kind icon instead of setting a sprite.
                UIUtil.SetActive(sprite_kind, false);
                break;
        }
        // Allowing no checked option lets Set(false) take effect inside a toggle group; the flag
        // is restored right after.
        toggle_btn.optionCanBeNone = true;
        toggle_btn.Set(bActive);
        toggle_btn.optionCanBeNone = false;
    }

    public void OnClickEvent()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // With no handler assigned, a click only plays the sound.
        if (clickEvent != null)
        {
            clickEvent(data);
        }
    }
}
