/*
 * Copies the injected data-cleaning rules into a list once when it is constructed and returns that
 * list on request. It also keeps the settings service and a "DataCleaning" section name for its
 * other members.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Settings;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.DataCleaning
{
    [UsedImplicitly]
    public partial class DataCleaningService : IDataCleaningService
    {
        #region constants and fields

        private const string SettingsSection = "DataCleaning";

        private readonly SettingsService m_settingsService;
        private readonly List<IDataCleaningRule> m_cleaningRules;

        #endregion

        public DataCleaningService(IEnumerable<IDataCleaningRule> cleaningRules, ISettingsService settingsService)
        {
            // The cast requires the concrete SettingsService; any other ISettingsService
            // implementation throws InvalidCastException here.
            m_settingsService = (SettingsService)settingsService;
            // The rule sequence is enumerated once here, so later callers always get the same rule
            // instances.
            m_cleaningRules = cleaningRules.ToList();
        }

        [NotNull, ItemNotNull]
        public IEnumerable<IDataCleaningRule> GetAllDataCleaningRules()
        {
            return m_cleaningRules;
        }
    }
}
