/*
 * Cleaning rule that clears old time-account month data by running a stored procedure. It passes a
 * cutoff date and the year-closed flag from the settings, together with the caller's info-only
 * flag.
 */
using System.Data.SqlClient;
using Jalbeno.Core.DataCleaning;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DataCleaning
{
	public class TimeAccountMonthDataCleaningRule : StoredProcedureDataCleaningRule<TimeAccountMonthDataCleaningRuleSetting>
	{
		#region Overrides of StoredProcedureDataCleaningRule<TimeAccountMonthDataCleaningRuleSetting>

		public override string Id => "TimeAccountMonthDataCleaningRule";

		public override string SettingsControlTypeName => "Jalbeno.Perso.Forms.DataCleaning.TimeAccountMonthDataCleaningRuleSettingsControl, RalviVia.Forms";

		public override string Name => Resources.TimeAccountMonthDataCleaningRule_Name;

		/// <summary>
		/// This value is higher than the 10 used by the duty-roster rule.
		/// </summary>
		public override int OrderIndex => 20;

		protected override string StoredProcedureName => "ClearOldTimeAccountMonth";

		protected override SqlParameter[] GetStoredProcedureParameters(TimeAccountMonthDataCleaningRuleSetting settings,
			bool infoOnly)
		{
			// DateBefore is sent under the @enddate name, and unlike the duty-roster rule, no
			// month count is passed.
			var settingParameter = new SqlParameter("@enddate", System.Data.SqlDbType.DateTime)
			{
				Value = settings.DateBefore
			};

			var yearClosedParameter = new SqlParameter("@YearClosed", System.Data.SqlDbType.Bit)
			{
				Value = settings.YearClosed
			};

			var infoOnlyStorageParameter = new SqlParameter("@infoOnly", System.Data.SqlDbType.Bit)
			{
				Value = infoOnly
			};

			return new[]
			{
				settingParameter, yearClosedParameter, infoOnlyStorageParameter
			};
		}

		#endregion Overrides of StoredProcedureDataCleaningRule<TimeAccountMonthDataCleaningRuleSetting>
	}
}
