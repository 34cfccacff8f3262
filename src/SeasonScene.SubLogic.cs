using UnityEngine;

public partial class SeasonScene : BaseScene
{

}
