using UnityEngine;

#region 装備セット効果(EquipSetEffectData)
/// <summary>
/// 装備セット効果(EquipSetEffectData)
/// </summary>
public class EquipSetEffectData
{
	/// <summary>固悠IDナンバー</summary>
	public int UID;
	/// <summary>セットナンバー(複数可)</summary>
	public int setUID;
	/// <summary>装備パーツID</summary>
	public int partsUID;

	/// <summary>(パーツ)色</summary>
	public Color partsEffectRimColor;
	/// <summary>(パーツ)輪郭ライトのかかり具合</summary>
	public float partsEffectRimPower;
	/// <summary>(装備)装備メッシュに使われるテクスチャ名</summary>
	public string itemEffectTexture;
	/// <summary>(装備)装備メッシュに加算される色</summary>
	public Color itemEffectTintColor;
	/// <summary>(装備)効果のスケール</summary>
	public float itemEffectSize;
}
#endregion
