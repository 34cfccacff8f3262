/*
 * Tracks home run mode state: best point, shields, buffs, special ball IDs and a burning gauge.
 * Raising the gauge animates it through TweenValue, whose callbacks write the shown value into
 * deltaBurning, and a value of 1.0 or more starts a burn that lasts a table-defined time.
 * UpdateBurning must run every frame to advance the tween and count that time down. Reset clears
 * the gauge but keeps buffs and special balls.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

namespace Match
{
	public class HRModeInfo
	{
		///▶ public Property..
		public int bestPoint			{ get; private set; }
		public int shieldCount			{ get; private set; }
		public List<HomerunBuffItemData>	buffs { get; private set; }

		public int specialGroupID		{ get; private set; }
		public List<int>	specialBalls { get; private set; }

		///▶ 연속치기(Burning)
		public bool	isBurning				{ get; private set; }
		public float burningTime			{ get; private set; }
		public float currBurning			{ get; private set; }
		public float deltaBurning			{ get; private set; }
		private float prevBurning			{ get; set; }
		///▶ 수치값조정
		private TweenValue tweenValue		{ get; set; }
		public Action onBurningStart		{ get; set; }

		public HRModeInfo()
		{
			this.buffs = new List<HomerunBuffItemData>();
			this.tweenValue = new TweenValue();
			this.specialBalls = new List<int>();
		}
		public void Reset( int bestPoint, int shieldCount, int specialGroupID )
		{
			this.bestPoint = bestPoint;
			this.shieldCount = shieldCount;
			this.specialGroupID = specialGroupID;
			ResetBurning();
		}
		public void UpdateBurning()
		{
			tweenValue.Update();
			if( this.isBurning == true ) {
				// Dividing by timeScale turns scaled deltaTime back into real seconds, so slow
				// motion does not stretch the burn. For example, timeScale 0.5 and deltaTime 0.01
				// subtract 0.02.
				this.burningTime -= Time.deltaTime/ Time.timeScale;
				if( this.burningTime < 0.0f ) {
					this.isBurning = false;
					tweenValue.Stop();
					ResetBurning();
				}
			}
		}
		public void SetBurning( float burning )
		{
			// While a burn is running, new gauge values are ignored until it ends.
			if( this.isBurning == true ) {
				return;
			}
			this.prevBurning = this.currBurning;
			this.currBurning = burning;
			// Only an increase animates, from the old value to the new one over 0.5 seconds, and
			// it ends in OnChecking. A lower or equal value updates currBurning without a tween.
			if( this.prevBurning < this.currBurning ) {
				this.tweenValue.onPlaying = OnChanging;
				this.tweenValue.onFinish = OnChecking;
				this.tweenValue.Play( this.prevBurning, this.currBurning, 0.5f );
			}

            isBurning = currBurning >= 1.0f;
            if (this.isBurning == true) {
				this.burningTime = HomerunDefineTBL.GetData( eHomerunDefine.eHomerunDefine_BurningTime );
			}
		}
		public void AddBurning( float burning )
		{
			// For example, 0.7 plus 0.4 gives 1.1, which starts a burn.
			this.SetBurning( this.currBurning + burning );
		}
		public void DecShieldCount()
		{
			this.shieldCount--;
		}
		private void ResetBurning()
		{
			this.tweenValue.Reset();
			this.tweenValue.onPlaying = OnChanging;
			this.isBurning = false;
			this.currBurning = 0.0f;
			this.deltaBurning = 0.0f;
			this.prevBurning = 0.0f;
		}
		private void OnChanging( float delta )
		{
			this.deltaBurning = delta;
		}
		private void OnChecking( float delta )
		{
			OnChanging( delta );
			// When the rise tween reaches 1.0 during a burn, a drain tween from 1 to 0 runs for
			// the burningTime still left at that moment, and onBurningStart fires.
			if( this.isBurning == true && delta >= 1.0f ) {
				this.tweenValue.onPlaying = OnChanging;
				this.tweenValue.onFinish = null;
				this.tweenValue.Play( 1.0f, 0.0f, this.burningTime );
				if( this.onBurningStart != null ) {
					this.onBurningStart();
				}
			}
		}

		public void AddSpecialBall( int ballID )
		{
			this.specialBalls.Add( ballID );
		}
		public void AdjustPowerBuff( Player player )
		{
			if( player == null ) {
				return;
			}
			for( int i = 0 ; i < this.buffs.Count ; i++ ) {
				// Only the first buff with buffID 0 is applied, as a B_Power stat bonus.
				if( this.buffs[i].buffID == 0 ) {
					player.playerBase.buffStatus.Add( PlayerAddStat.B_Power, this.buffs[i].buffEffect );
					break;
				}
			}
		}
	}
}
