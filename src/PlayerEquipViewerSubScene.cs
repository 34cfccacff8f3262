/*
 * Gives each equipment-viewer sub-scene its type and its root and back flags, and logs entering
 * and leaving. Enter also switches AppScene to the sub-scene type's numeric value, and subclasses
 * override the empty hooks.
 */
using UnityEngine;

/// <summary>
/// Base of the equipment viewer's sub-scenes; the shared choice and the UI are read through the
/// owning scene.
/// </summary>
public class PlayerEquipViewerSubScene : IState, TSceneManager<PlayerEquipViewerSubScene.Type>.IScene
{
	public enum Type
	{
		EquipSelect,
	}

	public PlayerEquipViewerScene scene { get; private set; }
	/// <summary>
	/// Read through scene on every access, so scene, set by the constructor, must not be null when
	/// these are used.
	/// </summary>
	public PlayerEquipViewerSceneUI sceneUI { get { return scene.sceneUI; } }
	public PlayerEquipViewer.SetInfo setInfo { get { return scene.setInfo; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public PlayerEquipViewerSubScene( PlayerEquipViewerScene root, Type type, bool bRootScene, bool bBackScene )
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public virtual void Enter()
	{
		Debug.Log( string.Format( "[EquipViewer] sub.scene.{0} enter!", sceneType.ToString() ) );
		// The enum value is passed as an int, so EquipSelect gives 0.
		AppScene.Change( (int)sceneType );
	}

	public virtual void Exit()
	{
		Debug.Log( string.Format( "[EquipViewer] sub.scene.{0} exit!", sceneType.ToString() ) );
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// By default the back action is reported as not handled.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}

	public virtual void Adjust()
	{
	}
}
