using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.DataCleaning
{
    /// <summary>
    /// Registry of clean-up rules and store of their persisted settings.
    /// </summary>
    public interface IDataCleaningService
    {
        /// <summary>
        /// Returns a list of all registered data cleaning rules.
        /// Each rule is expected to have a unique id.
        /// </summary>
        IEnumerable<IDataCleaningRule> GetAllDataCleaningRules();

        /// <summary>
        /// Loads the settings for a specified rule.
        /// </summary>
        object LoadSettings([NotNull] IDataCleaningRule cleaningRule);

        /// <summary>
        /// Saves the settings for a specified rule.
        /// </summary>
        void SaveSettings([NotNull] IDataCleaningRule cleaningRule, [CanBeNull] object settings);
    }
}
