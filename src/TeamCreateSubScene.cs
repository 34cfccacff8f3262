/// <summary>
/// Base for each team-creation step. It keeps the owning scene and its step type, and reads the UI
/// and protocol through the scene on every access. It gives empty Enter, Exit and Execute hooks
/// plus a back handler that returns false.
/// </summary>
public class TeamCreateSubScene : IState {

	public enum Type {
		TeamSelect = 0,
		TeamName,
		PlayerSelect,
		TeamNation,
		Final,

		Max
	};

	#region Properties
	public TeamCreateScene scene { get; private set; }
	public TeamCreateSceneUI sceneUI { get { return this.scene.sceneUI; } }
	public TeamCreateSceneProtocol sceneProtocol { get { return this.scene.sceneProtocol; } }
	public TeamCreateSubScene.Type sceneType { get; private set; }
	#endregion

	#region Constructor
	public TeamCreateSubScene(TeamCreateScene root, TeamCreateSubScene.Type eType) {
		this.scene = root;
		this.sceneType = eType;
	}
	#endregion

	public virtual void Enter() {
	}
	public virtual void Exit() {

	}
	public virtual void Execute() {
	}

	public virtual bool OnBack() {
		return false;
	}
}
