using UnityEngine;

/// <summary>
/// 통합UI - 카드 정면 그룹
/// </summary>
public class PRCardFrontGroupUI : UIBase
{
	#region Inspector

	/// <summary> 참조 : 카드FRONT UI 더미 </summary>
	[SerializeField]
	private GameObject			go_CardDummy = null;

	/// <summary> 프리팹 : 카드FRONT UI </summary>
	[SerializeField]
	private GameObject			prefab_FrontCard = null;

	/// <summary> 참조 : '카드EFFECT' 이미지BODY UI </summary>
	[SerializeField]
	private GameObject			go_EffectBody = null;

	/// <summary> 참조 : '카드EFFECT' 이미지BG UI </summary>
	[SerializeField]
	private GameObject			go_EffectBG = null;

	#endregion

	#region UI Methods

	/// <summary>
	/// UI 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// UI 정리
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// UI 숨기기
	/// </summary>
	/// <returns></returns>
	public override bool Shuts()
	{
		return true;
	}

	#endregion

	#region Public Methods [ SET UI ]

	/// <summary>
	/// UI 정보 세팅 : 카드 정면
	/// </summary>
	/// <param name="playerUID">DB 인게임ID</param>
	/// <param name="enchant"></param>
	public void SetCardFrontInfo(int playerUID, int enchant)
	{
		// The card is always built from the ID and enchant and never looked up by instance.
		PlayerBase player = PlayerFactory.BuildNewCard(playerUID, enchant, 0);
		if(player == null)
		{
			Debug.LogWarning("!---PLAYERBASE NULL---!");
			Debug.Break();
			return;
		}

		CardUI card = UIUtil.GetPrefab<CardUI>(go_CardDummy, prefab_FrontCard);
		if (null != card)
		{
			UIUtil.SetActive(card, true);
			card.Apply(player);
		}

		// Every new card starts with its effect hidden, and ActiveCardEffect turns it on later,
		// once the confirm animation starts.
		UIUtil.SetActive(this.go_EffectBody, false);
		UIUtil.SetActive(this.go_EffectBG, false);

	}

	/// <summary>
	/// 카드EFFECT 이미지 활성화
	/// </summary>
	public void ActiveCardEffect()
	{
		UIUtil.SetActive(this.go_EffectBody, true);
		UIUtil.SetActive(this.go_EffectBG, true);
	}
	#endregion

}
