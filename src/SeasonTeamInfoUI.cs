using UnityEngine;

/// <summary>
/// Team info panel with no content; its Apply does nothing.
/// </summary>
public class SeasonTeamInfoUI : UIBase 
{
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// 정리
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// 초기화
	/// </summary>
	private bool Initialize()
	{
		return true;
	}

	/// <summary>
	/// 내용 갱신하기
	/// </summary>
	public void Apply()
	{
	}
}
