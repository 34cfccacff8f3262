using UnityEngine;

public partial class SeasonScene : IScene
{

}
