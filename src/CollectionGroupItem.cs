/*
 * Draws a selectable group tile in the collection group list. Apply stores a list of collections
 * and the click callback. It picks the logo, name and both colour strips from the group of the
 * first collection, and turns on the notice marker when any collection is in NeedReward. OnClick
 * sends the stored list back. Select highlights the tile whose list is the same instance as the
 * argument and fades the other tiles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionGroupItem : UIDragScrollView
{
    [SerializeField]
    private UILabel label_name;

    [SerializeField]
    private UITexture texture_logo;

    [SerializeField]
    private UISprite[] sprite_teamcolor;

    [SerializeField]
    private GameObject select;

    [SerializeField]
    private GameObject notice;

    [SerializeField]
    private GameObject alpha;
    
    /// <summary>
    /// Receives this tile's own collection list when the tile is clicked.
    /// </summary>
    private Action<List<CollectionData>> clickAction;

    private List<CollectionData> collectionlist;

    public void Apply(List<CollectionData> _collectionlist, Action<List<CollectionData>> _clickAction)
    {
        clickAction = _clickAction;
        collectionlist = _collectionlist;

        // Only the first entry's group is read, so the list must be non-empty.
        TeamListData teamListData = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(_collectionlist[0].GetBasicInfo().Group));
        TeamGroupData data = TeamGroupTBL.GetData(_collectionlist[0].GetBasicInfo().Group);
        // With no team data, group 31 gets red strips (0.8, 0, 0), the AL emblem and label 953007;
        // any other group gets dark blue strips (0, 0, 0.533), an emblem chosen by the project
        // flags, and label 953008.
        if (teamListData == null)
        {
            if (_collectionlist[0].GetBasicInfo().Group == 31)
            {
                sprite_teamcolor[0].color = new Color(0.8f, 0, 0);
                sprite_teamcolor[1].color = new Color(0.8f, 0, 0);
                UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("AL_256x256"));
                UIUtil.SetLabel(label_name, 953007);

            }
            else
            {
                sprite_teamcolor[0].color = new Color(0, 0, 0.53333336f);
                sprite_teamcolor[1].color = new Color(0, 0, 0.53333336f);

                if (Config.isKBO)
                    UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("KBO_256x256"));
                else
                if (Config.isCPBL)
                    UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("CPBL_256x256_PrimaryMarks"));
                else
                    UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture("NL_256x256"));

                UIUtil.SetLabel(label_name, 953008);
            }
        }
        else
        {
            // With team data, the emblem comes from the team list entry, while the full name and
            // the main colour come from TeamGroupTBL and TeamColorTBL for the same group.
            UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp02));
            UIUtil.SetLabel(label_name, Manage.Utility.GetString(data.teamNameFullNo));

            TeamColorData teamColor = TeamColorTBL.GetData(data.teamMainColorId);
            sprite_teamcolor[0].color = teamColor.color;
            sprite_teamcolor[1].color = teamColor.color;
        }

        // Returns on the first NeedReward entry with the notice shown; the notice is hidden only
        // after the whole list has been checked.
        for (int i = 0; i < collectionlist.Count; i++)
        {
            if (collectionlist[i].State == CollectionSeriesData.State.NeedReward)
            {
                notice.SetActive(true);
                return;
            }
        }
        notice.SetActive(false);
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    void OnClick()
    {
        clickAction.Invoke(collectionlist);
    }

    /// <summary>
    /// Compares lists by reference, so a different list with equal contents does not count as
    /// selected; unselected tiles drop to alpha 0.4.
    /// </summary>
    public void Select(List<CollectionData> _collectionlist)
    {
        select.SetActive(collectionlist == _collectionlist);
        alpha.GetComponent<UIWidget>().alpha = collectionlist != _collectionlist ? 0.4f : 1.0f;
    }
}
