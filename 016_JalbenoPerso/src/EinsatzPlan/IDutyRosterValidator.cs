using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Validates a contract / duty day / person and returns warnings.
    /// </summary>
    public interface IDutyRosterValidator
    {
        /// <summary>
        /// Checks the rules against the given contract and date and returns resulting warnings.
        /// </summary>
        /// <param name="persoContract">The contract to validate.</param>
        /// <param name="dutyDayOrDate"><see cref="DutyDay"/> or date to handle.</param>
        /// <returns>An enumeration of warnings</returns>
        IList<IDutyRosterEntryWarning> GetWarnings([NotNull] ts_DataContractDepartment persoContract, [NotNull] object dutyDayOrDate);

        /// <summary>
        /// The underlying validation dictionary with additional validation rules.
        /// </summary>
        Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> ValidationsDictionary { get; }

        /// <summary>
        /// Call this after contracts change so that no warnings from before the change are returned
        /// from the cache.
        /// </summary>
        void RemoveCacheEntries(IEnumerable<ts_DataContract> contracts);
    }
}
