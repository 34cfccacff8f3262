using UnityEngine;

public class MatchMenuButtonItem : UIBase {



    /// <summary>
    /// 메뉴 종류들입니다.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// The order of the values matters if this enum is stored as an integer on serialized
        /// prefabs.
        /// </summary>
        None,

        Change_Simul,

        Change_View,

        Change_Manual,

        Change_Camera,

        Change_Player,

        Time,
    }



    //----- Prefab or Object Variables -----
    /// <summary>
    /// 메뉴 종류
    /// </summary>
    [SerializeField]
    Type                enum_Type;

    /// <summary>
    /// 버튼 오브젝트
    /// </summary>
    [SerializeField]
    UIButton            button_Object;

    /// <summary>
    /// 설명
    /// </summary>
    [SerializeField]
    UILabel             label_Desc;

    /// <summary>
    /// This field is serialized here but not read anywhere in this class.
    /// </summary>
    [SerializeField]
    UISprite            sprite_Reservation;



    /// <summary>
    /// 버튼이 등장할 때 호출 됩니다.
    /// </summary>
    public void Enter()
    {
    }

    /// <summary>
    /// 버튼을 누르면 호출 됩니다.
    /// </summary>
    public void Execute()
    {
    }

    /// <summary>
    /// 버튼이 사라질 때 호출 됩니다.
    /// </summary>
    public void Exit()
    {
    }
}
