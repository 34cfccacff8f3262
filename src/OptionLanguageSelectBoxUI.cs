/*
 * Pops up a language picker with two toggle groups, one for GameSetting.Language and one for
 * GameSetting.Name_Language. Open activates the box through MainUI, selects the stored values and
 * keeps the caller's two callbacks. Each change handler stores the first selected index and calls
 * its callback. Closing through Shuts or OnClose only deactivates the box.
 */
using System;
using UnityEngine;

public class OptionLanguageSelectBoxUI : UIBase
{
    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    private UIToggle[] Toggle_Language;

    [SerializeField]
    private UIToggle[] Toggle_NameLanguage;

    public System.Action ChangeLanguageAction;
    public System.Action ChangeNameLanguageAction;

    public static OptionLanguageSelectBoxUI Open(System.Action onChangeLanguage, System.Action onChangeNameLanguage)
    {
        // If MainUI yields null, nothing is set and null is returned to the caller.
        OptionLanguageSelectBoxUI ui = MainUI.ActiveUI<OptionLanguageSelectBoxUI>(UI.OptionLanguageSelectBoxUI, new UIResc("Option/OptionLanguageSelectBoxUI"));
        if (ui != null)
        {
            ui.Apply();
            ui.ChangeLanguageAction = onChangeLanguage;
            ui.ChangeNameLanguageAction = onChangeNameLanguage;
        }
        return ui;
    }


    public override void Init()
    {
        base.Init();
        SetString();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void Apply()
    {
        // The toggle indexes are LANGUAGE values, so each toggle array needs an entry for every
        // value its setting may hold.
        Toggle_Language[(int)GameSetting.Language].value = true;
        Toggle_NameLanguage[(int)GameSetting.Name_Language].value = true;
    }

    private void SetString()
    {
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Title, 991076);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Sub_Title, 991077);
        // Each language row shows its language's name, 991025 + its GameSetting.LANGUAGE value, as
        // the common options screen does.
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Name_Language, 900081);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Language_Korean, 991025);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Language_English, 991026);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Language_Japanese, 991027);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Language_taiwan, 991029);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Language_China, 991028);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Name_Language_Korean, 991025);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Name_Language_English, 991026);
        Unit.StringUIs.SetLabel(stringUIs, (int)Unit.StringUI.Name_Language_Japanese, 991027);
    }

    public void OnChangeLanguage()
    {
        // The first toggle that is on decides, and its index is cast to LANGUAGE. The labels are
        // rebuilt afterwards even when no toggle was on.
        for (int i = 0; i < Toggle_Language.Length; i++)
        {
            if (Toggle_Language[i].value)
            {
                GameSetting.Language = (GameSetting.LANGUAGE)i;

                if (ChangeLanguageAction != null)
                    ChangeLanguageAction();

                break;
            }
        }
        SetString();
    }

    public void OnChangeNameLanguage()
    {
        for (int i = 0; i < Toggle_NameLanguage.Length; i++)
        {
            if (Toggle_NameLanguage[i].value)
            {
                // Only the stored value and the callback change here; the box's labels are not
                // rebuilt.
                GameSetting.Name_Language = (GameSetting.LANGUAGE)i;

                if (ChangeNameLanguageAction != null)
                    ChangeNameLanguageAction();

                break;
            }
        }
    }

    public void OnClickSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
