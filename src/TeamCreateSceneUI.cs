/*
 * Screen container for the team-creation steps: it loads the fixed background and shows or hides
 * one panel per step type. Each step type's integer value is used as that panel's slot. Each
 * panel's prefab is loaded from its resource path and parented under this object.
 */
using UnityEngine;

public class TeamCreateSceneUI : UIManager {
	#region Serializable Fields
	[SerializeField]
	UITexture texture_SceneBG;
	#endregion

	#region Override Functions
	public override void Init() {
		// Five slots, one per step type before Max, must exist before the base setup runs.
		NewBases(5);
		base.Init();

		Texture2D tex = Resources.Load(string.Format("TeamCreate/TextureBG/{0}", "TC_BG_01")) as Texture2D;
		UIUtil.SetTexture(texture_SceneBG, tex);
	}

	public override void Clear() { base.Clear(); }
	#endregion

	#region Public Functions
	public UIBase ActiveUI(TeamCreateSubScene.Type type) {
		switch (type) {
		case TeamCreateSubScene.Type.TeamSelect: return Active<TeamSelectUI>((int)type, new UIResc(AppResc.prefab_TeamSelectUI), this.gameObject);
		case TeamCreateSubScene.Type.TeamName: return Active<TeamNameSelectSceneUI>((int)type, new UIResc("TeamCreate/TeamNameSelectSceneUI"), this.gameObject);
		case TeamCreateSubScene.Type.PlayerSelect: return Active<PlayerSelectSceneUI>((int)type, new UIResc("TeamCreate/PlayerSelectSceneUI"), this.gameObject);
		case TeamCreateSubScene.Type.TeamNation: return Active<TeamNationSelectSceneUI>((int)type, new UIResc("TeamCreate/TeamNationSelectSceneUI"), this.gameObject);
		case TeamCreateSubScene.Type.Final: return Active<TeamCreateFinalSceneUI>((int)type, new UIResc("TeamCreate/TeamCreateFinalSceneUI"), this.gameObject);

		// Max or any other value shows no panel and returns null.
		default: return null;
		}
	}

	/// <summary>
	/// Hides the panel in the slot for the given step; unknown types are ignored.
	/// </summary>
	public void InActiveUI(TeamCreateSubScene.Type type) {
		switch (type) {
		case TeamCreateSubScene.Type.TeamSelect: Inactive<TeamSelectUI>((int)type); break;
		case TeamCreateSubScene.Type.TeamName: Inactive<TeamNameSelectSceneUI>((int)type); break;
		case TeamCreateSubScene.Type.PlayerSelect: Inactive<PlayerSelectSceneUI>((int)type); break;
		case TeamCreateSubScene.Type.TeamNation: Inactive<TeamNationSelectSceneUI>((int)type); break;
		case TeamCreateSubScene.Type.Final: Inactive<TeamCreateFinalSceneUI>((int)type); break;

		}
	}
	#endregion
}
