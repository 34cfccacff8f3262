/*
 * Draws a minimap showing the batter and up to three base runners. Apply works out the stadium
 * extent from four base positions and reads the minimap widget's size, so it must run before any
 * position is set; until then both sizes are zero. Refresh then sends the current batter to item
 * slot 3 and the runners on first, second and third to slots 0, 1 and 2. Each setter checks the
 * player and its slot, and hides the slot when a check fails. Positions are scaled from world x/z
 * to widget units by the ratio of minimap size to stadium size.
 */
using UnityEngine;
using Match;
using Manage;

namespace GameUI
{
	public class MinimapUI : UIBase
	{
		[SerializeField]
		private UIWidget widget_Minimap;
		[SerializeField]
		private MinimapItemUI[] item_MinimapItem;

		public Vector2 stadiumSize { get; private set; }
		public Vector2 minimapSize { get; private set; }
		public Vector2 minimapHB { get; private set; }

		private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

		public void Apply()
		{
			base.Init ();
			Vector3[] posBases = new Vector3[4];
			for (int i=0; i<posBases.Length; i++) {
				posBases[i] = Match.Utility.GetBasePos ((BaseType)i);
			}
			// Width is the x distance between base 0 and base 2, and height is the z distance
			// between base 1 and base 3. For example, bases at x=30 and x=-30 give a width of 60.
			float width = (posBases [0].x - posBases [2].x);
			float height = (posBases [1].z - posBases [3].z);
			stadiumSize = new Vector2 (width, height);

			if (widget_Minimap != null) 
			{
				minimapSize = new Vector2 (widget_Minimap.width, widget_Minimap.height);
				// The widget's local position is stored as a Vector2, so its z value is dropped.
				minimapHB = widget_Minimap.transform.localPosition;
			}
		}

		public void Refresh()
		{
			SetBatterPlayer (gameMgr.attackTeam.curBatter);
			SetBatterPosition (gameMgr.attackTeam.curBatter);
			SetRunnerPlayer (0, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_1B));
			SetRunnerPosition (0, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_1B));
			SetRunnerPlayer (1, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_2B));
			SetRunnerPosition (1, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_2B));
			SetRunnerPlayer (2, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_3B));
			SetRunnerPosition (2, gameMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_3B));
		}

		/// <summary>
		/// Slot 3 follows the batter: it shows the batter icon while he is hitting, and switches to
		/// the runner rules once he starts running.
		/// </summary>
		public void SetBatterPlayer(Player batter)
		{
			if (batter == null || batter.aiAttack == null 
				|| IsAvailable () == false || IsAvailable (3) == false) {
				item_MinimapItem [3].isActive = false;
				return;
			} 

			// This relies on the enum's numeric order: every status below run counts as still at
			// bat.
			if ((int)batter.aiAttack.GetActionStatus() < (int)AttackStatus.run) {
				item_MinimapItem [3].isActive = true;
				item_MinimapItem [3].SetBatter ();
				return;
			} 

			SetRunnerPlayer (3, batter);
		}

		public void SetBatterPosition(Player batter)
		{
			if (batter == null || batter.aiAttack == null 
				|| IsAvailable () == false || IsAvailable (3) == false) {
				item_MinimapItem [3].isActive = false;
				return;
			} 

			if ((int)batter.aiAttack.GetActionStatus() < (int)AttackStatus.run) {
				item_MinimapItem [3].isActive = true;
				// A batter who is still at bat is drawn at the minimap origin.
				item_MinimapItem [3].SetPosition (Vector2.zero);
				return;
			} 

			SetRunnerPosition (3, batter);
		}

		/// <summary>
		/// nBase is the slot index: 0 to 2 for runners on base, and 3 for a batter who has turned
		/// runner.
		/// </summary>
		public void SetRunnerPlayer(int nBase, Player runner)
		{
			if (runner == null || runner.aiAttack == null 
				|| IsAvailable () == false || IsAvailable (nBase) == false
				|| IsShowRunner (runner) == false) {

				item_MinimapItem [nBase].isActive = false;
				return;
			}

			item_MinimapItem [nBase].isActive = true;
			item_MinimapItem [nBase].SetRunner ();
			// The shown stat is C_Speed rounded to the nearest whole number.
			item_MinimapItem [nBase].SetStat (Mathf.RoundToInt (runner.playerStatus.GetStatus (PlayerStatusType.C_Speed)));
		}

		public void SetRunnerPosition(int nBase, Player runner)
		{
			if (runner == null || runner.aiAttack == null 
				|| IsAvailable () == false || IsAvailable (nBase) == false
				|| IsShowRunner (runner) == false) {

				item_MinimapItem [nBase].isActive = false;
				return;
			} 

			item_MinimapItem [nBase].isActive = true;
			// Example: a foot x of 15, a minimap width of 120 and a stadium width of 60 give a
			// minimap x of 15 * 2 = 30. z maps to y in the same way.
			Vector3 curPos = runner.GetFootStepPos ();
			Vector2 pos = new Vector2 (curPos.x * (minimapSize.x / stadiumSize.x), 
				                  curPos.z * (minimapSize.y / stadiumSize.y));
			item_MinimapItem [nBase].SetPosition (pos);
		}

		/// <summary>
		/// This is true only when the slot array exists and holds at least one entry.
		/// </summary>
		private bool IsAvailable()
		{
			return item_MinimapItem != null && item_MinimapItem.Length > 0;
		}

		private bool IsAvailable(int nBase)
		{
			// This checks that the index is in range and the slot is assigned. It assumes the
			// array is non-null, so the parameterless overload must be checked first.
			if (item_MinimapItem.Length <= nBase || item_MinimapItem [nBase] == null) {
				return false;
			}

			return true;
		}

		private bool IsShowRunner(Player runner)
		{
			if (runner == null) {
				return false;
			}

			// 아웃 또는 홈 입성이면 운영X
			if (runner.aiAttack.isOut
				|| runner.aiAttack.isScore) {
				return false;
			}

			// A runner whose run state is None is not drawn.
			if (runner.runState == E_RUN_STATE.None) {
				return false;
			}

			return true;
		}
	}

	// 미니맵의 1개 Item dp UI
	[System.Serializable]
	public class MinimapItemUI
	{
		[SerializeField]
		private GameObject gameObject;
		[SerializeField]
		private UILabel label_Stat;//주루일 경우 주력한수, 타자에서는 안 보여줌
		[SerializeField]
		private UISprite sprite_Runner;//주루표시
		[SerializeField]
		private UISprite sprite_Batter;//타격표시


		/// <summary>
		/// Returns null when no GameObject is assigned; SetPosition relies on this to do nothing.
		/// </summary>
		public Transform transform 
		{
			get
			{
				if (gameObject != null) 
				{ 
					return gameObject.transform; 
				}

				return null;
			}
		}
		public bool isActive
		{
			get
			{
				// Reads activeSelf, so a hidden parent does not make this false. The setter does
				// nothing when no object is assigned.
				return gameObject != null ? gameObject.activeSelf : false;
			}
			set
			{
				if (gameObject != null)
				{
					gameObject.SetActive (value);
				}
			}
		}

		public void SetBatter()
		{
			UIUtil.SetActive (sprite_Batter, true);
			UIUtil.SetActive (sprite_Runner, false);
			UIUtil.SetActive (label_Stat, false);
		}

		public void SetRunner()
		{
			UIUtil.SetActive (sprite_Batter, false);
			UIUtil.SetActive (sprite_Runner, true);
			UIUtil.SetActive (label_Stat, true);
		}

		public void SetStat(int stat)
		{
			// This turns the label back on even if SetBatter had hidden it, so call it only for
			// runners.
			UIUtil.SetActive (label_Stat, true);
			UIUtil.SetLabel (label_Stat, stat.ToString());
		}

		/// <summary>
		/// Vector2 arguments convert implicitly to a Vector3 with z set to 0.
		/// </summary>
		public void SetPosition(Vector3 position)
		{
			if (transform != null) 
			{
				transform.localPosition = position;
			}
		}
	}
}
