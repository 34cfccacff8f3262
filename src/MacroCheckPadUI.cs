/*
 * Drives a twelve-key pad: slots 0-8 and 10 hold digits, slot 9 is delete and slot 11 is OK, and
 * each ToggleUI stores a number, a key type and a callback. The owner fills the keys through
 * SetToggleInfo and switches groups on or off with the SetEnable methods. A button press goes
 * through an OnClick_ handler to OnClicToggle, which clears every key's selection mark and then
 * lets the pressed key report its stored number and type to the callback.
 */
using UnityEngine;

public class MacroCheckPadUI : UIBase
{
    /// <summary>
    /// 0 ~ 8 : [숫자]
    /// 9 : Del [삭제]
    /// 10 : [숫자]
    /// 11 : Ok [확인]
    /// </summary>
    public ToggleUI[] uiToggle;

    /// <summary>
    /// 리스트 단위에서의 데이터를 설정.
    /// </summary>
    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, System.Collections.Generic.List<int> lstNo, System.Collections.Generic.List<string> lstName)
    {
        // Only the first nine entries are used; the caller places any further entry itself.
        for (int i = 0; i < 9; i++)
            SetToggleInfo(type, onClick, i, lstNo[i], lstName[i]);
    }

    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, int index, int number, int stringID)
    {
        // Looks up the caption text by ID and forwards it to the string overload.
        SetToggleInfo( type, onClick, index, number, Manage.Utility.GetString(stringID));
    }

    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, int index, int number, string name)
    {
        uiToggle[index].type = type;
        uiToggle[index].onClickPad = onClick;
        uiToggle[index].SetNo(number);
        uiToggle[index].SetName(name);
        // Every configured key starts with the Color_10 label color.
        uiToggle[index].SetLabelColor(CustomColor.Color_10);
    }

    /// <summary>
    /// 삭제에 대한 활동 체크.
    /// </summary>
    public void SetEnableDelete(bool isEnable)
    {
        if (uiToggle.Length < 9)
            return;

        SetColorByEnable(9, isEnable);
        UIUtil.SetButton(uiToggle[9].button, isEnable);
    }

    /// <summary>
    /// 넘버 체크.
    /// </summary>
    /// <param name="isEnable"> 영역 활성화 유무. </param>
    public void SetEnableNum(bool isEnable)
    {
        // Disabling also removes selection marks and grays the keys; enabling only turns the
        // buttons back on and leaves their colors as they are.
        for (int i =0; i < 9; i ++)
        {
            if (!isEnable)
            {
                uiToggle[i].ChangeState(false, CustomColor.Color_10);
                SetColorByEnable(i, false);
            }

            UIUtil.SetButton(uiToggle[i].button, isEnable);
        }

        if (!isEnable)
        {
            // Slot 10 is the tenth digit key, handled apart from 0-8 because slot 9 is delete.
            uiToggle[10].ChangeState(false, CustomColor.Color_10);
            SetColorByEnable(10, false);
        }

        UIUtil.SetButton(uiToggle[10].button, isEnable);
    }

    /// <summary>
    /// Ok 체크.
    /// </summary>
    /// <param name="isEnable"> 영역 활성화 유무. </param>
    public void SetEnableOk(bool isEnable)
    {
        if (uiToggle.Length < 11)
            return;

        SetColorByEnable(11, isEnable);
        UIUtil.SetButton(uiToggle[11].button, isEnable);
    }

    private void SetColorByEnable(int index, bool isEnable)
    {
        // A disabled key gets a Color_04 background with a Color_05 label; an enabled one gets a
        // Color_05 background with a Color_10 label.
        uiToggle[index].SetBgColor(!isEnable ? CustomColor.Color_04 : CustomColor.Color_05);
        uiToggle[index].SetLabelColor(!isEnable ? CustomColor.Color_05 : CustomColor.Color_10);
    }

#region ButtonDelegate.

    public void OnClick_0() { OnClicToggle(0);}
    public void OnClick_1() { OnClicToggle(1);}
    public void OnClick_2() { OnClicToggle(2);}
    public void OnClick_3() { OnClicToggle(3);}
    public void OnClick_4() { OnClicToggle(4);}
    public void OnClick_5() { OnClicToggle(5);}
    public void OnClick_6() { OnClicToggle(6);}
    public void OnClick_7() { OnClicToggle(7);}
    public void OnClick_8() { OnClicToggle(8);}
    public void OnClick_9() { OnClicToggle(9);}
    public void OnClick_10() { OnClicToggle(10);}
    public void OnClick_11() { OnClicToggle(11);}

    #endregion

    private void OnClicToggle(int index)
    {
        // Clearing every key first means only the pressed key shows the Color_21 selected state
        // afterwards.
        for (int i = 0; i < uiToggle.Length; i++)
            uiToggle[i].ChangeState(false, CustomColor.Color_10);

        uiToggle[index].OnClickButton();
    }

    /// <summary>
    /// 패드 단위 설정 정보.
    /// </summary>
    [System.Serializable]
    public class ToggleUI
    {
        /// <summary>
        /// Num is 100, so NumDelete and NumOk are 101 and 102.
        /// </summary>
        public enum Type { None = 99, Num = 100, NumDelete, NumOk }

        public UIButton button;
        public UILabel label_Number;
        public UISprite sprite_Select;
        public UISprite sprite_Bg;

        public Type type = Type.Num;

        public System.Action<int, Type> onClickPad { get; set; }

        /// <summary>
        /// 버튼에 따른 넘버.
        /// </summary>
        private int index { get; set; }

        /// <summary>
        /// 넘버에 대한 대입.
        /// </summary>
        public void SetNo(int index)
        {
            // This number, not the key's slot, is what onClickPad receives, so a digit key reports
            // the digit it shows.
            this.index = index;
        }

        /// <summary>
        /// 네임에 대한 대입.
        /// </summary>
        public void SetName(string name)
        {
            UIUtil.SetLabel(label_Number, name);
        }

        public void SetLabelColor(UIColor color)
        {
            UIUtil.SetColor(label_Number, color);
        }

        public void SetBgColor(UIColor color)
        {
            UIUtil.SetColor(sprite_Bg, color);
        }

        public void ChangeState(bool isSelect, UIColor color)
        {
            UIUtil.SetColor(label_Number, color);
            UIUtil.SetActive(sprite_Select, isSelect);
        }

        public void OnClickButton()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            // Marks the key selected before calling back; with no callback set, a press only plays
            // a sound and changes the look.
            ChangeState(true, CustomColor.Color_21);

            if (null != onClickPad)
                onClickPad(index, type);
        }
    }
}
