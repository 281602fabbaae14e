/*
 * Cleaning rule that clears old duty-roster data by running a stored procedure. It passes the end
 * date, the number of expired months and the year-closed flag from the settings, plus an info-only
 * flag supplied by the caller.
 */
using System.Data.SqlClient;
using Jalbeno.Core.DataCleaning;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DataCleaning
{
	public class DutyRosterDataCleaningRule : StoredProcedureDataCleaningRule<DutyRosterDataCleaningRuleSettings>
	{
		#region Overrides of StoredProcedureDataCleaningRule<DutyRosterDataCleaningRuleSettings>

		public override string Id => "DutyRosterCleaningRule";

		public override string SettingsControlTypeName => "Jalbeno.Perso.Forms.DataCleaning.DutyRosterDataCleaningRuleSettingsControl, RalviVia.Forms";

		public override string Name => Resources.DutyRosterDataCleaningRule_Name;

		/// <summary>
		/// This value is lower than the 20 used by the time-account month rule.
		/// </summary>
		public override int OrderIndex => 10;

		protected override string StoredProcedureName => "ClearOldDutyRosterData";

		protected override SqlParameter[] GetStoredProcedureParameters(DutyRosterDataCleaningRuleSettings settings,
			bool infoOnly)
		{
			// These parameter names and SQL types must match those declared by the stored
			// procedure.
			var settingParameter = new SqlParameter("@enddate", System.Data.SqlDbType.DateTime)
			{
				Value = settings.EndDate
			};

			var monthParameter = new SqlParameter("@monthclosedfor", System.Data.SqlDbType.Int)
			{
				Value = settings.ExpiredMonths
			};

			var yearClosedParameter = new SqlParameter("@YearClosed", System.Data.SqlDbType.Bit)
			{
				Value = settings.YearClosed
			};

			// Unlike the other values, infoOnly comes from the caller rather than from the
			// settings.
			var infoOnlyStorageParameter = new SqlParameter("@infoOnly", System.Data.SqlDbType.Bit)
			{
				Value = infoOnly
			};

			return new[]
			{
				settingParameter, monthParameter, yearClosedParameter, infoOnlyStorageParameter
			};
		}

		#endregion Overrides of StoredProcedureDataCleaningRule<DutyRosterDataCleaningRuleSettings>
	}
}
