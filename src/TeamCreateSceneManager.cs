
/// <summary>
/// State machine over the five team-creation steps. Initialize binds it to the scene and registers
/// one step object per type, and the base ChangeState switches between them. Destroy tears down
/// only once, since it clears scene. OnBack tears down when no step is active and otherwise defers
/// to the current step.
/// </summary>
public class TeamCreateSceneManager : TStateManager<TeamCreateSubScene.Type> {
	#region Properties
	public TeamCreateScene scene { get; set; }
	public TeamCreateSceneUI sceneUI { get { return this.scene.sceneUI; } }
	public TeamCreateSubScene currentScene { get { return this.currentObject as TeamCreateSubScene; } }
	#endregion

	#region Public Functions

	public bool Initialize(TeamCreateScene obj) {
		this.scene = obj;
		if (null == this.scene) {
			return false;
		}

		Initialize();

		Add(TeamCreateSubScene.Type.TeamSelect, new TeamSelectScene(this.scene));
		Add(TeamCreateSubScene.Type.TeamName, new TeamNameSelectScene(this.scene));
		Add(TeamCreateSubScene.Type.PlayerSelect, new PlayerSelectScene(this.scene));
		Add(TeamCreateSubScene.Type.TeamNation, new TeamNationSelectScene(this.scene));
		Add(TeamCreateSubScene.Type.Final, new TeamCreateFinalScene(this.scene));

		return true;
	}

	public void Destroy() {
		if (null != this.scene) {
			base.Destroy();
			this.scene = null;
		}
	}

	public bool OnBack() {
		if (this.currentScene == null) {
			base.Destroy();
			this.scene = null;
			return false;
		}
		else {
			return this.currentScene.OnBack();
		}
	}
	#endregion
}
