/*
 * Displays a score as a row of digit items, with the ones digit at index 0, and animates the
 * visible digits when the score changes. AnimateScoreUI splits the score into digits, shows only
 * the digits the score reaches and passes each item its digit. Each AnimateScoreItem keeps its old
 * digit in label_Pre until an animation event writes the new digit into its other labels, and the
 * row is then laid out again.
 */
using UnityEngine;

namespace GameUI
{
	public class AnimateScoreUI : UIBase
	{
		#region [Variable_영역]

		#region [inspactor]
		[SerializeField] private AnimateScoreItem[]	item_Score;
		#endregion

		#endregion


		#region [Method_영역]

		public int currScore { get; private set; }
		public int prevScore { get; private set; }

		public bool isChanged { get { return ( currScore == prevScore ) ? false : true; } }

		public void LateUpdate()
		{
			UIUtil.MarkAsChanged(this);
		}

		#region [public]
		public void Init(int score)
		{
			if( null == item_Score ) return;

			this.prevScore = score;
			this.currScore = score;

			// Index 0 is the ones digit. Digit 0 is always shown, and higher digits are shown only
			// when the score reaches them.
			int[] values = SeperateScore(score);
			for( int i=0; i<this.item_Score.Length; ++i )
			{
				this.item_Score[i].Start(values[i]);
				this.item_Score[i].SetActive(( 0 == i || 0 <= values[i] ));
			}

			Reposition();
		}

		/// <summary>
		/// prevScore takes the old current score first, so isChanged compares old with new.
		/// Visibility is set before PlayAnimation, which skips hidden items. On a change every
		/// visible digit animates, even one whose digit stayed the same. Layout is not updated here
		/// but later, in OnAnimationEvent.
		/// </summary>
		public void Apply(int score)
		{
			if( null == item_Score ) return;

			this.prevScore = this.currScore;
			this.currScore = score;

			int[] values = SeperateScore(score);
			for( int i=0; i<this.item_Score.Length; ++i )
			{
				this.item_Score[i].SetActive(( 0 == i || 0 <= values[i] ));
				// A zero in a middle digit stays shown by the SetActive above. For example, 105
				// shows 1, 0, 5.
				this.item_Score[i].Apply(values[i]);

				// score가 바뀐 경우 각 자리의 animation을 실행
				if( isChanged ) this.item_Score[i].PlayAnimation();
			}
		}

		/// <summary>
		/// Every item moves to the x stored at the highest visible digit index in its own position
		/// table. For 105 that index is 2. Nothing moves if no item is visible.
		/// </summary>
		public void Reposition()
		{
			if( null == item_Score ) return;

			for( int i=item_Score.Length-1; 0<=i; --i )
			{
				if( item_Score[i].isActive )
				{
					for( int j=0; j<item_Score.Length; ++j )
						this.item_Score[j].Reposition(i);

					break;
				}
			}
		}

		public void OnAnimationEvent(int idx)
		{
			if( null == item_Score ) return;

			this.item_Score[idx].OnAnimationEvent();

			for( int i=item_Score.Length-1; 0<=i; --i )
			{
				if( item_Score[i].isActive )
				{
					this.item_Score[idx].Reposition(i);
					break;
				}
			}

			Reposition();
		}
		#endregion

		#region [private]
		/// <summary>
		/// Digits go ones first, with -1 above the top digit, and slot 0 gets 0 for a zero or
		/// negative score. With four items, 105 gives 5, 0, 1, -1, and 12345 gives 5, 4, 3, 2,
		/// dropping the higher digit.
		/// </summary>
		private int[] SeperateScore(int score)
		{
			if( null == this.item_Score ) return null;

			int v = score;
			int[] result = new int[this.item_Score.Length];

			for( int i=0; i<result.Length; ++i )
			{
				if( 0 < v )
				{
					result[i] = v % 10;
					v /= 10;
				}
				else result[i] = ( 0 == i ) ? 0 : -1;
			}

			return result;
		}
		#endregion

		#endregion
	}

	[System.Serializable]
	public class AnimateScoreItem
	{
		[SerializeField] private GameObject gameObject;

		[SerializeField] private UILabel	label_Pre;
		[SerializeField] private UILabel	label_Cur;
		[SerializeField] private UILabel	label_Eff;

		/// <summary>
		/// Indexed by the highest visible digit index of the row, so it needs an entry for every
		/// item index.
		/// </summary>
		[SerializeField] private float[]	float_Position;

		public int preScore { get; private set; }
		public int curScore { get; private set; }

		public bool isActive { get { return ( null == this.gameObject ) ? false : this.gameObject.activeSelf; } }
		public Animation animation { get { return ( null == this.gameObject ) ? null : this.gameObject.GetComponent<Animation>(); } }

		public void Start(int score)
		{
			this.preScore = score;
			this.curScore = score;

			UIUtil.SetLabel(label_Pre, ( 0 <= preScore ) ? preScore.ToString() : " ");

			UIUtil.SetColor(label_Pre, 1f);
			UIUtil.SetActive(label_Cur, false);
			UIUtil.SetActive(label_Eff, false);
		}

		/// <summary>
		/// label_Pre gets the previous digit. The new digit appears only when OnAnimationEvent
		/// runs.
		/// </summary>
		public void Apply(int score)
		{
			this.preScore = this.curScore;
			this.curScore = score;

			UIUtil.SetLabel(label_Pre, ( 0 <= preScore ) ? preScore.ToString() : " ");
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(this.gameObject, bActive);
		}

		public void PlayAnimation()
		{
			if( !isActive ) return;

			UIUtil.SetLabel(label_Cur, " ");
			UIUtil.SetLabel(label_Eff, " ");

			UIUtil.SetActive(label_Cur, true);
			UIUtil.SetActive(label_Eff, true);

			if( null != animation ) animation.Play();
		}

		public void Reposition(int idx)
		{
			if( null != this.gameObject )
			{
				Vector3 pos = this.gameObject.transform.localPosition;
				pos.x = float_Position[idx];
				this.gameObject.transform.localPosition = pos;
			}
		}

		public void OnAnimationEvent()
		{
			UIUtil.SetLabel(label_Cur, ( 0 <= curScore ) ? curScore.ToString() : " ");
			UIUtil.SetLabel(label_Eff, ( 0 <= curScore ) ? curScore.ToString() : " ");
		}
	}
}
