/*
 * Draws one hall-of-fame card for a single category and period, weekly or total: the top record
 * holder with team emblem and colour, and the player's own rank and record. Every per-period array
 * on HallofFameData is read at the index given by casting the period type to int. Apply must run
 * before OnClick, since it stores the period and the category data whose Type the click callback
 * reports.
 */
using System;
using UnityEngine;

public class HallofFameTotalRankItem : UIDragScrollView {
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel Label_TopRankCount;
    [SerializeField] private UILabel Label_TopRankName;
    [SerializeField] private UILabel Label_myRank;
    [SerializeField] private UILabel Label_myRankCount;
    [SerializeField] private UILabel[] label;
    [SerializeField] private UISprite emblem;
    [SerializeField] private UISprite select;
    [SerializeField] private UISprite select2;
    [SerializeField] private UISprite NoRank;
    [SerializeField] private UISprite sprite_Titlecolor;
    [SerializeField] private UISprite sprite_Teamcolor;

    private HallofFameManager.TYPE Type;
    private HOFTypeDefineData hofdata;

    public Action<HallofFameManager.TYPE, int> onClick;

    public void Awake() {
        UIUtil.SetLabel(label[0], 954006);
        UIUtil.SetLabel(label[1], 954007);
    }
    
    public void Apply(HallofFameData data, HallofFameManager.TYPE type) {
        Type = type;
        hofdata = data.Data;

        UIUtil.SetLabel(label_Title, Manage.Utility.GetString(data.Data.NameStringID));

        // A record of zero or below means nobody holds this period's top rank, so a dash and a
        // placeholder name are shown and the team colour strip is hidden.
        if (data.TopRankRecord[(int)type] <= 0) {
            UIUtil.SetLabel(Label_TopRankCount, "-");
            UIUtil.SetLabel(Label_TopRankName, 954008);
            NoRank.gameObject.SetActive(true);
            sprite_Teamcolor.gameObject.SetActive(false);
        }
        else {
            UIUtil.SetLabel(Label_TopRankCount, Manage.Utility.GetStringFormat(954009, data.TopRankRecord[(int)type]));
            UIUtil.SetLabel(Label_TopRankName, data.TopRankName[(int)type]);
            TeamListData tldata = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(data.TopRankTeamID[(int)type]));
            // When the team lookup finds nothing, the emblem sprite is left as it was.
            if (tldata != null)
                UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(emblem), tldata.teamLogo_Temp01);
            NoRank.gameObject.SetActive(false);
            // The colour is chosen from the raw top-rank team number cast to byte, whereas the
            // emblem first maps that number to a team ID.
            sprite_Teamcolor.color = Manage.Utility.GetTeamSymbolColor((byte)data.TopRankTeamID[(int)type]);
            sprite_Teamcolor.gameObject.SetActive(true);
        }

        if (data.myRank[(int)type] <= 0) {
            UIUtil.SetLabel(Label_myRank, Manage.Utility.GetString(954010));
        }
        else {
            UIUtil.SetLabel(Label_myRank, Manage.Utility.GetStringFormat(954011, data.myRank[(int)type]));
        }

        UIUtil.SetLabel(Label_myRankCount, Manage.Utility.GetStringFormat(954009, data.myRecord[(int)type]));

        // The category title is hidden on the total card and shown for any other type; the title
        // strip colour also differs between total and other types.
        label_Title.gameObject.SetActive(type == HallofFameManager.TYPE.TOTAL ? false : true);

        sprite_Titlecolor.color = type == HallofFameManager.TYPE.TOTAL ? new Color(123f / 255f, 114f / 255f, 84f / 255f) : new Color(124f / 255f, 75f / 255f, 138f / 255f); 
    }
    UITexture SetTeamEmblem(UITexture ui, int teamID) {
        if (null == ui) {
            return null;
        }

        string ret = null;
        TeamListData data = Manage.Utility.GetTeamListData(teamID);
        if (data != null) {
            ret = data.teamEmblem;
        }

        return UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(ret));
    }

    public void OnClick() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Needs onClick to be assigned and Apply to have set hofdata.
        onClick(Type, hofdata.Type);
    }

    public void Select(bool bSelect) {

    }
}
