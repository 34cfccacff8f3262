/*
 * Shows one player's card in small, front and back views, along with text labels. Start sets the
 * language to Korean, initializes app data, hides the views and sets currID to -1, meaning nothing
 * is shown. Accept builds a card from the player's ID; when that fails nothing changes, otherwise
 * the views and labels are filled and shown.
 */
using SmallCardItem = Card.SmallCardItem;
using UnityEngine;

public class PlayerCardChecker : MonoBehaviour {

    public SmallCardItem smallCard;
    public FrontCardItem frontCard;
    public BackCardItem backCard;

    public UILabel name;
    public UILabel team;
    public UILabel year;
    public UILabel kind;
    public UILabel id;

    // Use this for initialization
    void Start () {

        GameSetting.Name_Language = GameSetting.LANGUAGE.KOR;

        AppData.Initialize();
        smallCard.SetActive(false);
        frontCard.SetActive(false);
        backCard.SetActive(false);
        currID = -1;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public int currID { get ; private set; }
    public void Accept(PlayerData player)
    {
        PlayerBase newbie = PlayerFactory.BuildNewCard(player.playerID);
        if (null != newbie)
        {
            currID = player.playerID;
            smallCard.Apply(newbie);
            frontCard.Apply(newbie);
            backCard.Apply(newbie);

            name.text = player.fullName;
            team.text = Manage.Utility.GetString(player.teamNo);
            year.text = player.year.ToString();
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.kind);
            // When the kind has no table entry, the kind label keeps its previous text.
            if (null != kindData)
            {
                kind.text = Manage.Utility.GetString(kindData.stringID);
            }
            
            id.text = player.playerID.ToString();
            

            smallCard.SetActive(true);
            frontCard.SetActive(true);
            backCard.SetActive(true);
        }
    }
}
