#region

using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes;

#endregion

namespace Jalbeno.Export
{
	/// <summary>
	///     Exposes constat values for ExportSettings column names.
	/// </summary>
	public static class ExportSettingsHelper
	{
		/// <summary>
		/// Column name under which the extended filter settings are stored.
		/// </summary>
		public const string ExtendedFilterSettingsFieldName = "ExtendedFilterSettings";
	}
}
