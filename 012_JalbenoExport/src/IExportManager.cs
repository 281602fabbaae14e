using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Export
{
	/// <summary>
	/// The export manager is an internally used class.
	/// </summary>
	/// <remarks>Use its interface.</remarks>
	public interface IExportManager
	{
		/// <summary>
		/// Each provider must register a new instance of their export provider with the manager.
		/// </summary>
		/// <param name="export">The export provide to register.</param>
		void RegisterActivityExport([NotNull] IActivityExport export);

		/// <summary>
		/// This method is used to unregister an export provider.
		/// </summary>
		/// <param name="export">The export provider to unregister.</param>
		/// <remarks>Not used so far.</remarks>
		void UnregisterActivityExport([NotNull] IActivityExport export);

		/// <summary>
		/// Returns a list of all registered activity exports.
		/// </summary>
		[NotNull]
		IActivityExport[] GetRegisteredActivityExports();

		/// <summary>
		/// Gets a single export provider instance.
		/// </summary>
		/// <param name="name">Name of the export provider without the "TS_" prefix. Case insensitive.</param>
		/// <returns>Returns the export provider instance -or- Null if the instance was not found.</returns>
		[CanBeNull]
		IActivityExport GetActivityExport([NotNull] string name);

		/// <summary>
		/// Returns a new, empty export definition instance. Usually called when the user tries to create a new export.
		/// </summary>
		/// <returns>The requested export definition instance.</returns>
		[NotNull]
		ts_DataPlanExport GetNew();

		/// <summary>
		/// Returns a list of all defined exports.
		/// </summary>
		/// <returns>The list of export definitions</returns>
		[NotNull]
		IList<ts_DataPlanExport> GetExportList();

		/// <summary>
		/// Returns a list of provides which are considered to be an upgrade for the passed in provider.
		/// </summary>
		/// <param name="provider">The provider to look for possible upgrades.</param>
		/// <returns>The list of possible upgrades. May be empty</returns>
		/// <remarks>The method returns an empty list if <paramref name="provider"/> is Null.</remarks>
		[NotNull]
		IEnumerable<IActivityExport> GetPossibleUpgrades([NotNull] IActivityExport provider);
	}
}
