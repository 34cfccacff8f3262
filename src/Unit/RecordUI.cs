/*
 * Shows one player statistic as a value label plus a name label, choosing the value by enum_Type
 * and by the kind of IRecord given. Apply routes Real records to ApplyReal and every other record,
 * including null, to ApplyGame, then writes the name for enum_Type. ApplyGame prefers the matching
 * batter or pitcher record, falls back to a TotalRecord and prints zero when neither applies.
 * ApplyReal covers a smaller set of types and prints a dash for the rest. Counts print as
 * integers, rate stats with fixed decimals.
 */
using UnityEngine;

namespace Unit
{
	[System.Serializable]
	public class RecordUI
	{
		/// <summary>
		/// Selects which statistic this row shows; both Apply paths switch on it, and it also picks
		/// the name text.
		/// </summary>
		public UnitEnum.PlayerRecord enum_Type;

	    /// <summary>
	    /// Public so PlayerRecordUI.AddUI can assign the labels directly instead of going through
	    /// FindUIs.
	    /// </summary>
	    public UILabel label_Value;

		public UILabel label_Name;

        /// <summary>
        /// Looks up both labels by fixed child names under root, replacing any labels assigned
        /// earlier.
        /// </summary>
        public void FindUIs(Transform root)
		{
			this.label_Value = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordValue");
			this.label_Name = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordName");
		}
		
		/// <summary>
		/// PlayerRecordUI.Apply calls this on every row with the same record, so each row picks its
		/// own field out of one shared record.
		/// </summary>
		public void Apply(IRecord record)
		{
			// Only a non-null record tagged RecordType.Real takes the real-stats path; null goes
			// to ApplyGame, which then prints zeros.
			if (record != null && record.recordType == RecordType.Real)
			{
				this.ApplyReal(record);
			}
			else
			{
				this.ApplyGame(record);
			}
			// The name is written after the value on both paths and depends only on enum_Type, not
			// on the record.
			UIUtil.SetLabel(this.label_Name, Manage.Utility.GetRecordName(this.enum_Type));
		}

		/// <summary>
		/// The label text here depends on both enum_Type and which of the batter, pitcher or total
		/// records was passed.
		/// </summary>
		private void ApplyGame(IRecord record)
		{
			// At most one of batterRecord, pitcherRecord and totalRecord ends up non-null, chosen
			// by recordType; any other recordType leaves all three null.
			TotalRecord totalRecord = null;
			BatterRecord batterRecord;
			if (record != null && record.recordType == RecordType.Batter)
			{
				// The as cast yields null if the object is not a BatterRecord, and batter rows
				// then print the zero text.
				batterRecord = (record as BatterRecord);
			}
			else
			{
				batterRecord = null;
			}
			PitcherRecord pitcherRecord;
			if (record != null && record.recordType == RecordType.Pitcher)
			{
				pitcherRecord = (record as PitcherRecord);
			}
			else
			{
				pitcherRecord = null;
			}
			// A TotalRecord serves both batter and pitcher rows, so it is the fallback in every
			// case below.
			if (record != null && record.recordType == RecordType.Total)
			{
				totalRecord = (record as TotalRecord);
			}
			// Batter rows read batterRecord first, then totalRecord, then print "0"; so a
			// PitcherRecord shown in a B_ row prints "0", because neither of those is set.
			switch (this.enum_Type)
			{
			case UnitEnum.PlayerRecord.B_Game:
				// For example, a BatterRecord or TotalRecord holding 12 games prints "12", and a
				// null record prints "0".
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Game).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Game).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Bat:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Bat).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Bat).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_SacrificeHit:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Hit1:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Hit1).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Hit1).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Hit2:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Hit2).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Hit2).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Hit3:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Hit3).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Hit3).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Homerun:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Homerun).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Homerun).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_RBI:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.RBI).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.RBI).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Runs:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Runs).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Runs).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_StrikeOut:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.StrikeOut).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.StrikeOut).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_Balls:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.Balls).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.Balls).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_BallD:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.BallD).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.BallD).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_StealTry:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.StealTry).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.StealTry).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_StealSuccess:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(BatterRecord.Type.StealSuccess).ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_AB:
				// AB and HIT are read as properties rather than through GetRecord.
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.AB.ToString() : ((totalRecord == null) ? "0" : totalRecord.AB.ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_HIT:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.HIT.ToString() : ((totalRecord == null) ? "0" : totalRecord.HIT.ToString()), null);
				break;
			case UnitEnum.PlayerRecord.B_AVG:
				// Rates use three fixed decimals: an AVG of 0.3 prints "0.300", and the no-record
				// fallback is the literal "0.000" so the format matches.
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.AVG.ToString("0.000") : ((totalRecord == null) ? "0.000" : totalRecord.AVG.ToString("0.000")), null);
				break;
			case UnitEnum.PlayerRecord.B_OBP:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.OBP.ToString("0.000") : ((totalRecord == null) ? "0.000" : totalRecord.OBP.ToString("0.000")), null);
				break;
			case UnitEnum.PlayerRecord.B_SLG:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.SLG.ToString("0.000") : ((totalRecord == null) ? "0.000" : totalRecord.SLG.ToString("0.000")), null);
				break;
			case UnitEnum.PlayerRecord.B_OPS:
				UIUtil.SetLabel(this.label_Value, (batterRecord != null) ? batterRecord.OPS.ToString("0.000") : ((totalRecord == null) ? "0.000" : totalRecord.OPS.ToString("0.000")), null);
				break;
			// Every non-batter type lands here, and the nested switch handles pitcher rows with
			// the same order of preference: pitcherRecord, then totalRecord, then "0".
			default:
				switch (this.enum_Type)
				{
				case UnitEnum.PlayerRecord.P_Game:
					// TotalRecord is queried with PitcherRecord.Type keys here, as it was with
					// BatterRecord.Type keys in the batter rows.
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Game).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Game).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Outs:
					// P_Outs shows the raw count from the record, separate from the P_Inning text.
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Outs).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Outs).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Win:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Win).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Win).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Lose:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Lose).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Lose).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Hold:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Hold).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Hold).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Save:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Save).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Save).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_OpponentBat:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_SacrificeHit:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_PHit:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.PHit).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.PHit).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_PHomerun:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.PHomerun).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.PHomerun).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_PRuns:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.PRuns).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.PRuns).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_PStrikeOut:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Balls:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.Balls).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.Balls).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_BallD:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.BallD).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.BallD).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_QS:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.QS).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.QS).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_CG:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.CG).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.CG).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_SHO:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.GetRecord(PitcherRecord.Type.SHO).ToString() : ((totalRecord == null) ? "0" : totalRecord.GetRecord(PitcherRecord.Type.SHO).ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_Inning:
					// Innings come as a preformatted string from InningString rather than as a
					// number.
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.InningString : ((totalRecord == null) ? "0" : totalRecord.InningString), null);
					break;
				case UnitEnum.PlayerRecord.P_BSD:
					// The pitcher record exposes this value as BSD, while the total record names
					// it P_BSD.
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.BSD.ToString() : ((totalRecord == null) ? "0" : totalRecord.P_BSD.ToString()), null);
					break;
				case UnitEnum.PlayerRecord.P_ERA:
					// ERA and WHIP use two decimals, so an ERA of 3.5 prints "3.50"; OBA keeps
					// three like the batter rates.
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.ERA.ToString("0.00") : ((totalRecord == null) ? "0.00" : totalRecord.ERA.ToString("0.00")), null);
					break;
				case UnitEnum.PlayerRecord.P_OBA:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.OBA.ToString("0.000") : ((totalRecord == null) ? "0.000" : totalRecord.OBA.ToString("0.000")), null);
					break;
				case UnitEnum.PlayerRecord.P_WHIP:
					UIUtil.SetLabel(this.label_Value, (pitcherRecord != null) ? pitcherRecord.WHIP.ToString("0.00") : ((totalRecord == null) ? "0.00" : totalRecord.WHIP.ToString("0.00")), null);
					break;
				default:
					// Any type not handled by either switch shows "0".
					UIUtil.SetLabel(this.label_Value, "0");
					break;
				}
				break;
			}
		}


        /// <summary>
        /// Shows records of kind Real, which expose values through PlayerBaseRecord keys; only the
        /// types listed below have a mapping, and each case returns right after setting the label.
        /// </summary>
        private void ApplyReal(IRecord record)
		{
			// Unlike ApplyGame there is no fallback record: the same RealRecord answers both
			// batter and pitcher rows.
			switch (this.enum_Type)
			{
			case UnitEnum.PlayerRecord.B_Homerun:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOMERUN).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.B_RBI:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.RBI).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.B_Runs:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.Runs).ToString() : "0");
				return;
			// B_StealSuccess reads the SB key rather than a key named after the row type.
			case UnitEnum.PlayerRecord.B_StealSuccess:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.SB).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.B_AB:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.AB).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.B_HIT:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.HIT).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.B_AVG:
				// Real AVG, OBP and SLG also print three decimals, so 0.25 shows as "0.250".
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.AVG).ToString("0.000") : "0.000");
				return;
			case UnitEnum.PlayerRecord.B_OBP:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.OBP).ToString("0.000") : "0.000");
				return;
			case UnitEnum.PlayerRecord.B_SLG:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.SLG).ToString("0.000") : "0.000");
				return;
			case UnitEnum.PlayerRecord.B_Balls:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.Balls).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Win:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.WIN).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Lose:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.LOSE).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Hold:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOLD).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Save:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.SAVE).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Inning:
				// Innings again come from a preformatted InningString.
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).InningString : "0");
				return;
			// P_PStrikeOut reads the SO key, and P_Balls below reads P_Balls rather than the Balls
			// key used for batters.
			case UnitEnum.PlayerRecord.P_PStrikeOut:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.SO).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_Balls:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.P_Balls).ToString() : "0");
				return;
			case UnitEnum.PlayerRecord.P_ERA:
				// ERA and WHIP print two decimals, as in ApplyGame.
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.ERA).ToString("0.00") : "0.00");
				return;
			case UnitEnum.PlayerRecord.P_WHIP:
				UIUtil.SetLabel(this.label_Value, (record != null) ? (record as RealRecord).GetRecord(PlayerBaseRecord.WHIP).ToString("0.00") : "0.00");
				return;
			}
			// Reached only when no case above matched, so types without a real-record mapping,
			// such as B_Game, B_Hit1 or P_Outs, show "-" instead of "0".
			UIUtil.SetLabel(this.label_Value, "-");
		}
		
        /// <summary>
        /// Changes only the type; the labels are not refreshed until Apply runs again.
        /// </summary>
        public void SetType(UnitEnum.PlayerRecord type)
		{
			this.enum_Type = type;
		}
	}
}
