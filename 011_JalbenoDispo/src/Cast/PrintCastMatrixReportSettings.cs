/*
 * Holds the options for printing a cast matrix report as a plain property bag that a property grid
 * can show, with localized names, descriptions, categories and yes/no converters supplied by
 * attributes. The constructor sets the defaults, and ActivityColumsNumber is the only property
 * with logic: its getter falls back to 8 for any stored value outside 1 to 60. ActivityFilter,
 * ModulGroups and RoleType are hidden from the grid and skipped by XmlSerializer, so any caller
 * that needs them has to fill them in code rather than through the grid or saved XML.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// PrintCastMatrixReportSettings
    /// </summary>
    public class PrintCastMatrixReportSettings
    {
        /// <summary>
        /// Upper bound for ActivityColumsNumber; a stored value above it, such as 61, reads back as
        /// 8, not as 60.
        /// </summary>
        private const int MaxActivityColumns = 60;

        /// <summary>
        /// Raw backing value for ActivityColumsNumber; it may hold any int, including 0 or
        /// negatives, because the setter does not check it and only the getter applies the range.
        /// </summary>
        private int m_activityColumnsNumber;

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public PrintCastMatrixReportSettings()
        {
            // Cast and production team names start with the same format string, so both lists are
            // formatted alike until one of them is changed.
            PersonNameFormatTeam = "N";
            PersonNameFormat = "N";
            // Only these three switches default to true; ShowPersonStatus, WithCover, ShowStage,
            // ShowStatus, ShowHighlight and ShowContractStatus keep the bool default of false, and
            // WithCanceled keeps its enum default.
            ShowRehersalstart = true;
            ShowSubscription = true;
            PrintProductionTeam = true;
            // Same value as the getter's fallback, so a new instance reads 8 whether or not this
            // assignment ran.
            ActivityColumsNumber = 8;
            // ActivityFilter gets an instance here, while ModulGroups and RoleType are left null,
            // so code reading those two sets must allow for null.
            ActivityFilter = new ActivityFilter();
            CastFilter = CastFieldFilter.MainCast;
        }

        #endregion Ctor

        #region Themen
        /// <summary>
        /// PDN_3-1052_001
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_ShowPersonStatus_DisplayName")]
        [LocalizedDescription("PrintCastMatrixSettings_ShowPersonStatus_Description")]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool ShowPersonStatus { get; set; }

        /// <summary>
        /// ActivityFilter
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ActivityFilter ActivityFilter { get; set; }

        /// <summary>
        /// ModulGroups
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public HashSet<ts_DataOwnerGroup> ModulGroups { get; set; }

        /// <summary>
        /// Hidden from the property grid and skipped by XmlSerializer like the two sets above; it
        /// stays null until a caller assigns it.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public HashSet<ts_DataRoleType> RoleType { get; set; }

        /// <summary>
        /// With Cover
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_WithCover_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public bool WithCover { get; set; }

        /// <summary>
        /// With Canceled
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_WithCanceled_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public CastMatrix.WithCanceled WithCanceled { get; set; }

        /// <summary>
        /// With Subscription
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_ShowSubscription_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public bool ShowSubscription { get; set; }

        /// <summary>
        /// ShowStage
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_ShowStage_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("PrintCastMatrixSettings_ShowStage_DisplayName")]
        public bool ShowStage { get; set; }
        
        /// <summary>
        /// ShowRehearsalstart
        /// </summary>
        [LocalizedDisplayName("PrintCastMatrixSettings_ShowRehersalstart_DisplayName")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public bool ShowRehersalstart { get; set; }

        /// <summary>
        /// The Person name Format
        /// PDN_3-1052_002 liess für Cast still stehen
        /// </summary>
        [LocalizedDescription("PrintCastMatrixSettings_NameFormat_Description")]
        [LocalizedDisplayName("PrintCastMatrixSettings_PersonNameFormat_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public string PersonNameFormat { get; set; }

        /// <summary>
        /// The PersonName format für Production Team
        /// PDN_3-1052_003 liess für Team still stehen
        /// </summary>
        [LocalizedDescription("PrintCastMatrixSettings_NameFormat_Description")]
        [LocalizedDisplayName("PrintCastMatrixSettings_PersonNameFormatTeam_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public string PersonNameFormatTeam { get; set; }

        /// <summary>
        /// PrintProductionTeam
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PrintCastMatrixSettings_PrintProductionTeam_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public bool PrintProductionTeam { get; set; }

        /// <summary>
        /// Activity columns Number per page
        /// </summary>
        [LocalizedDescription("PrintCastMatrixSettings_ActivityColumsNumber_Description")]
        [LocalizedDisplayName("PrintCastMatrixSettings_ActivityColumsNumber_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public int ActivityColumsNumber
        {
            get
            {
                // Accepts only 1 to 60: a stored 0, -3 or 75 all read as 8, while 12 reads as 12.
                // Anything that reads through the getter, XmlSerializer included, sees the
                // corrected value and not the raw field.
                if (m_activityColumnsNumber > 0 && m_activityColumnsNumber <= MaxActivityColumns)
                {
                    return m_activityColumnsNumber;
                }

                // Fallback column count, matching the constructor default.
                return 8;
            }
            set
            {
                // Stores the value unchecked; range handling is left to the getter, so the raw
                // field can differ from what is read back.
                m_activityColumnsNumber = value;
            }
        }

        /// <summary>
        /// ShowStatus
        /// </summary>
        [LocalizedDescription("PrintCastMatrixReportSettings_ShowStatus_Description")]
        [LocalizedDisplayName("PrintCastMatrixReportSettings_ShowStatus_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public bool ShowStatus { get; set; }

        /// <summary>
        /// ShowHighlight
        /// </summary>
        [LocalizedDescription("PrintCastMatrixReportSettings_ShowHighlight_Description")]
        [LocalizedDisplayName("PrintCastMatrixReportSettings_ShowHighlight_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public bool ShowHighlight { get; set; }

        /// <summary>
        /// ShowContractStatus
        /// </summary>
        [LocalizedDescription("PrintCastMatrixReportSettings_ShowContractStatus_Description")]
        [LocalizedDisplayName("PrintCastMatrixReportSettings_ShowContractStatus_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Format_CategoryCaption")]
        public bool ShowContractStatus { get; set; }

        /// <summary>
        /// cast filter
        /// </summary>
        [LocalizedDescription("PrintCastMatrixReportsetting_CastFilter_Description")]
        [LocalizedDisplayName("PrintCastMatrixReportsetting_CastFilter_DisplayName")]
        [LocalizedCategory("PrintCastMatrixSettings_Settings_CategoryCaption")]
        public CastFieldFilter CastFilter { get; set; }
        #endregion
    }
}
