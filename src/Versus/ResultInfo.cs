/*
 * Plain data holder for a versus season result: season number, play count, rank points and the
 * user's placement in seven ranking categories, with no logic of its own.
 */
namespace Versus
{
	//===============================================================================
	#region // Class : ResultInfo
	public class ResultInfo
	{
		public int seasonNo;

		public int playCount;
		public int rankPoint;

		#region // 순위
		public int rank_Point;		// 포인트순위
		public int rank_Successive;	// 연승순위
		public int rank_AVG;		// 팀타율순위
		public int rank_HomeRun;	// 팀홈런순위
		public int rank_ERA;		// 팀방어율순위
		public int rank_StrikeOut;	// 팀탈삼진순위
		public int rank_Team;		// 팀순위
		#endregion
	}
	#endregion
} // namespace Versus
