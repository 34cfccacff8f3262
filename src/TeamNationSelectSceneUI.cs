/*
 * Nation-choice panel: six continent toggles each rebuild the grid with that continent's nations,
 * and the first nation becomes the chosen one. Tapping a nation highlights it, shows its name and
 * stores its ID in TeamCreateManager. The continent is kept in eContinent, so each Apply reopens
 * the last continent and resets the choice to its first nation. Apply runs from Init and again
 * when the step is entered.
 */
using System;
using Unit;
using UnityEngine;

public class TeamNationSelectSceneUI : UIBase {

	#region Serializable Fields

	[SerializeField]
	Unit.StringUIs	stringUIs;

	[SerializeField]
	UIToggle[] toggle;
	
	[SerializeField]
	GameObjectPool pool;
	[SerializeField]
	UIGrid	Grid;
	[SerializeField]
	UIScrollView scroll;

	[SerializeField]
	UILabel label_select;
	#endregion
	#region Private Field
	TeamNationData.continent eContinent = TeamNationData.continent.NA;
	#endregion
	#region Field
	public Action onback;
	public Action onnext;
	#endregion
	#region Override Functions

	public override void Init() {
		Unit.StringUIs.SetLabel(stringUIs, 0, 920030);
		Unit.StringUIs.SetLabel(stringUIs, 1, 920031);
		Unit.StringUIs.SetLabel(stringUIs, 2, 920032);
		Unit.StringUIs.SetLabel(stringUIs, 3, 920013);
		Unit.StringUIs.SetLabel(stringUIs, 4, 920026);
		base.Init();
		Apply();
	}
	public override bool Shuts() {
		OnBack();
		return true;
	}

	public override void Clear() { base.Clear(); }	

	#endregion

	#region Public Functions

	public void Apply() {		
		// Toggles are indexed by continent value minus one, so the continent with value 1 uses
		// toggle 0.
		toggle[(int)eContinent - 1].value = true;
		UIUtil.SetLabel(label_select, string.Empty);
		SetState(eContinent);
	}
	#endregion

	#region Private Functions

	void SetState(TeamNationData.continent continent) {
		eContinent = continent;
		var temp = TeamCreateNationTBL.GetTeamNationBycontinent(continent);
		// Earlier entries go back to the pool before the new continent's nations are added.
		pool.Remove(Grid.gameObject);
		for(int i=0; i<temp.Count; i++) {
			var item = pool.AddChild(Grid.gameObject);
			item.GetComponent<NationItemUI>().Apply(temp[i]);
			item.GetComponent<NationItemUI>().onclick = OnSelectNation;
		}
		scroll.ResetPosition();
		Grid.Reposition();
		// Index 0 is read here, so each continent needs at least one nation entry.
		Singleton<TeamCreateManager>.Inst.nation = temp[0].nationID;
		OnSelectNation(Singleton<TeamCreateManager>.Inst.nation);
	}

	void OnSelectNation(int nationID) {
		// Each new entry starts lit by its own Apply, so every child is updated to leave only the
		// chosen ID highlighted.
		for(int i=0; i<Grid.transform.childCount; i++) {			
			Grid.GetChild(i).GetComponent<NationItemUI>().SetSelect(nationID);
		}
		var data = TeamCreateNationTBL.GetTeamNationData(nationID);
		if(data != null) {
			UIUtil.SetLabel(label_select, data.nationName);
		}
		Singleton<TeamCreateManager>.Inst.nation = nationID;
	}
	#endregion
	#region Events Functions

	public void OnToggle_NA() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.NA);
	}

	public void OnToggle_SA() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.SA);
	}

	public void OnToggle_Africa() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.AFRICA);
	}

	public void OnToggle_Europe() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.EUROPE);
	}

	public void OnToggle_Asia() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.ASIA);
	}

	public void OnToggle_Oceania() {
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetState(TeamNationData.continent.OCEANIA);
	}

	public void OnNext() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		onnext();
	}

	public void OnBack() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		onback();
	}




	#endregion
}
