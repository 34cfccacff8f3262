/*
 * Wraps a menu button around an IData object that supplies its label and handles its click. Apply
 * stores the data, shows its name and, when the data asks for a menu list, initializes and
 * refreshes it. OnAction sends each click to the data applied last.
 */
using System;
using UnityEngine;

public class ClubMenuButtonUI : UIBase
{
    public interface IData
    {
        bool IsMenuList();
        string GetName();
        void OnAction();
    }

    public UILabel label_Name;
    public Unit.MenuListUI unit_MenuList;
    public IData data;

    /// <summary>
    /// A null argument returns at once, so the data and label applied before stay in place.
    /// </summary>
    public void Apply(IData data)
    {
        if (data == null)
            return;

        this.data = data;

        // Both IData types below return false here, so with them the menu list is never
        // initialized.
        if (data.IsMenuList() && unit_MenuList != null)
        {
            unit_MenuList.Init();
            unit_MenuList.Refresh();
        }
        
        if (label_Name != null)
        {
            UIUtil.SetLabel(label_Name, data.GetName());
        }   
    }

    public void OnAction()
    {
        if (this.data != null) this.data.OnAction();
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public class SearchScene : IData
    {
        public string buttonName;
        public Action onAction;

        public SearchScene(int nameNO, Action onAction)
        {
            // The name is looked up once, when the object is built.
            this.buttonName = Manage.Utility.GetString(nameNO);
            this.onAction = onAction;
        }

        public string GetName()
        {
            return buttonName;
        }

        public bool IsMenuList()
        {
            return false;
        }

        public void OnAction()
        {
            if (onAction != null)
                onAction();
        }
    }

    public class MainScene : IData
    {
        public Action onAction;

        public MainScene(Action onAction)
        {
            this.onAction = onAction;
        }

        public string GetName()
        {
            // Returns a fixed literal rather than a string-table lookup.
            return "점령전";
        }

        public bool IsMenuList()
        {
            return false;
        }

        public void OnAction()
        {
            if (onAction != null)
                onAction();
        }
    }
}
