using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    ///     Settings for cash commands export service
    /// </summary>
    public class CashCommandsSettings
    {
        private List<CashCommandRemarksSettings> m_remarkSettings;
        private ts_DataCostUnit m_defaultPersoCostUnit;

        /// <summary>
        ///     A format that is uses for the cash command description (if a description is not  set for the command)
        /// </summary>
        [LocalizedDisplayName("CashCommandsSettings_CashCommandDescriptionFormat")]
        [LocalizedDescription("CashCommandsSettings_CashCommandDescriptionFormat_Description")]
        public string CashCommandDescriptionFormat { get; set; }

        /// <summary>
        ///     Determine whether the date that should be used for the cash position is the last date that is sent to the cash
        ///     (true), or the first date of all services (false)
        /// </summary>
        [LocalizedDisplayName("CashCommandsSettings_CashPositionDateIsLastActivity")]
        [LocalizedDescription("CashCommandsSettings_CashPositionDateIsLastActivity_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool CashPositionDateIsLastActivity { get; set; }

        /// <summary>
        ///     Use the rehearsal period dates for the contract note if the services are moved by the rehearsal period and started
        ///     on a different date as visible in Touris (Affects Event, ServiceUsage and ServiceAgreement exports)
        /// </summary>
        [LocalizedDisplayName("CashCommandsSettings_PrintRehearsalPeriodInNote")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool PrintRehearsalPeriodInNote { get; set; }

        /// <summary>
        ///     Should the rehearsal positions be grouped
        /// </summary>
        [LocalizedDisplayName("CashCommandsSettings_GroupRehearsalPositions")]
        [LocalizedDescription("CashCommandsSettings_GroupRehearsalPositions_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool GroupRehearsalPositions { get; set; }

        /// <summary>
        ///     Settings for the remarks
        /// </summary>
        [LocalizedDisplayName("CashCommandsSettings_RemarkSettings")]
        [LocalizedDescription("CashCommandsSettings_RemarkSettings_Description")]
        public List<CashCommandRemarksSettings> RemarkSettings
        {
            get
            {
                // Created on first access, so callers never get null, even after the setter was
                // given null.
                return m_remarkSettings ?? (m_remarkSettings = new List<CashCommandRemarksSettings>());
            }

            set => m_remarkSettings = value;
        }

        /// <summary>
        ///     Should the date and the description not be added before the booking text for the compact output? This
        ///     information is added as a remark.
        /// </summary>
        [LocalizedCategory("CashCommandsSettings_CompactOutput")]
        [LocalizedDisplayName("CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput")]
        [LocalizedDescription("CashCommandsSettings_IgnoreDateAndDescriptionForCompactOutput_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IgnoreDateAndDescriptionForCompactOutput { get; set; }

        /// <summary>
        ///     Id of the default perso cost unit
        /// </summary>
        [Browsable(false)]
        public int DefaultPersoCostUnitId { get; set; }

        /// <summary>
        ///     Default perso cost unit
        /// </summary>
        public ts_DataCostUnit DefaultPersoCostUnit
        {
            get
            {
                // An id of 0 means no default cost unit, and the lookup is skipped.
                if (m_defaultPersoCostUnit == null && DefaultPersoCostUnitId != 0)
                {
                    m_defaultPersoCostUnit = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(DefaultPersoCostUnitId);

                    // An id that no longer resolves is reset to 0, so the lookup is not repeated
                    // on every access and a saved setting no longer keeps the stale id.
                    if (m_defaultPersoCostUnit == null)
                    {
                        DefaultPersoCostUnitId = 0;
                    }
                }

                return m_defaultPersoCostUnit;
            }
            set
            {
                m_defaultPersoCostUnit = value;
                // Keeps the id in step with the object, so the id stays the persisted form of this
                // setting.
                DefaultPersoCostUnitId = value == null ? 0 : value.CostUnitId;
            }
        }
    }
}
