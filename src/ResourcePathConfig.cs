/*
 * Gathers asset path strings in one static class so loading code shares them. Most values are
 * relative folder prefixes ending in a slash or full asset paths without extensions. Some are name
 * stems meant to have a suffix appended, and two are format strings with numbered placeholders.
 * The fields are writable, so reassigning one at runtime changes every later lookup that reads it.
 */
using UnityEngine;

public static class ResourcePathConfig
{
    public static string g_AniCtrlDefender          = "Animator/PlayerCommon/Defence/Animator_DEF";
    public static string g_AniCtrlAttackerL         = "Animator/PlayerCommon/Attack/Animator_Attacker_L2";
    public static string g_AniCtrlAttackerR         = "Animator/PlayerCommon/Attack/Animator_Attacker_R2";
    public static string g_AniCtrlJudge             = "Animator/PlayerCommon/Judge/Animator_Judge";
    public static string g_AniCtrlJudgeCH           = "Animator/PlayerCommon/Judge/Animator_Judge_CH";

    /// <summary>
    /// An animator layer name rather than a path.
    /// </summary>
    public static string g_AnimatorLayerDefender    = "DEFENCE_LAYER";

    public static string g_PlayerBaseModelPath          = "Player/Common/PlayerCommon";
    public static string g_PlayerLowModelPath           = "Player/Common/Player_Low";
    /// <summary>
    /// These two end in an underscore, so a suffix must be appended to form a full model path.
    /// </summary>
    public static string g_JudgeAModelPath              = "Player/Common/Judgment_A_";
    public static string g_JudgeBModelPath              = "Player/Common/Judgment_B_";
    public static string g_PathAnimatorSpecial      = "Animator/PlayerSpecial/";
    public static string g_PathPlayerMeshItem       = "Player/Item/";
    public static string g_PathPlayerMaterial       = "Player/Materials/";
    public static string g_PathPlayerTextureBackName   = "Player/Texture/BackName/";
    public static string g_PathPlayerTextureBackNumber = "Player/Texture/BackNumber/";
    public static string g_PathPlayerTextureFace       = "Player/Texture/Face/";
    public static string g_PathPlayerTextureParts      = "Player/Texture/Parts/";
    public static string g_PathPlayerTextureTeam       = "Player/Texture/Team/";
    /// <summary>
    /// The normal face and parts paths hold the same strings as the texture face and parts paths
    /// above. Only the normal team path points to its own subfolder.
    /// </summary>
    public static string g_PathPlayerNormalFace        = "Player/Texture/Face/";
    public static string g_PathPlayerNormalParts       = "Player/Texture/Parts/";
    public static string g_PathPlayerNormalTeam        = "Player/Texture/Team/00_normal/";


    public static string g_PathStadiumCommon         = "Stadium/A_Common/";
    /// <summary>
    /// Needs two string.Format arguments. {0} fills the stadium folder and {1} the texture
    /// subfolder inside it.
    /// </summary>
    public static string g_PathStadium               = "Stadium/{0}/Texture/{1}/";
    public static string g_PathLoadingTexture        = "Texture/Loading/";
    public static string g_PathEmblumTexture         = "Texture/Emblem/";
    public static string g_PathIconTexture           = "Texture/Icon/";
    public static string g_PathPlayerPhotoTexture    = "Texture/PlayerPhoto/";
    public static string g_PathTextureStadium        = "Texture/Stadium/";
    /// <summary>
    /// A format string whose {0} becomes the leading folder.
    /// </summary>
    public static string g_PathTextureStadiumOnly    = "{0}/Texture/";

    public static string g_PathPlayerEff_Run_L       = "Effect/Eff_Dust_Run_L";
    public static string g_PathPlayerEff_Run_R       = "Effect/Eff_Dust_Run_R";
    public static string g_PathPlayerEff_Sliding     = "Effect/Eff_Sliding";
    public static string g_Eff_Hit_Low               = "Effect/Eff_Hit_Low_3D";
    public static string g_Eff_Hit_Normal            = "Effect/Eff_Hit_Normal_3D";
    public static string g_Eff_Hit_Critical          = "Effect/Eff_Hit_Critical_3D";
    public static string g_Eff_Hit_Critical_UI       = "Effect/Eff_Hit_Critical_UI";
    public static string g_Eff_PitchPowderL          = "Effect/Eff_powder_01";
    public static string g_Eff_PitchPowderR          = "Effect/Eff_powder_02";
    public static string g_Eff_HomeRun               = "Effect/Eff_Ingame_HomeRun";
    public static string g_Eff_CollisionTarget       = "Effect/Eff_B_HR_POI";

    /// <summary>
    /// A subfolder under the player parts texture path.
    /// </summary>
    public static string g_Eff_SetItemTexture        = "Player/Texture/Parts/setitem/";

    /// <summary>
    /// Has no trailing slash, unlike the folder prefixes above, so a separator must be added before
    /// appending a name.
    /// </summary>
    public static string g_PathPlayerCommon        = "Player/Common";
}
