/*
 * Builds preset column layouts for cast and personnel-status plans. Every column comes from the
 * activity list creator and is then tagged with a ColumnFunction, Cast or PersStatus. Every
 * content likewise comes from the creator for a field name, with its footer flag set. Converter
 * setting objects are serialized to strings and stored on the contents, and captions and footer
 * formats come from resources. Each method lays out its columns in the order created, and optional
 * flags add or drop footer rows and trailing columns.
 */
using Common.Logging;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Plan.CastAndPersStatusPlan;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Plan
{
    /// <summary>
    /// CastAndPersStatusPlanService.
    /// </summary>
    /// <seealso cref="ICastAndPersStatusPlanService" />
    [UsedImplicitly]
    public class CastAndPersStatusPlanService : ICastAndPersStatusPlanService
    {
        /// <summary>
        /// The m_activity list creator
        /// </summary>
        private readonly IActivityListCreator m_activityListCreator;

        /// <summary>
        /// The m_converter field settings serializer service
        /// </summary>
        private readonly IConverterFieldSettingsSerializerService m_converterFieldSettingsSerializerService;

        /// <summary>
        /// Initializes a new instance of the <see cref="CastAndPersStatusPlanService" /> class.
        /// </summary>
        /// <param name="activityListCreator">The activity list creator.</param>
        /// <param name="converterFieldSettingsSerializerService">The converter field settings serializer service.</param>
        public CastAndPersStatusPlanService(IActivityListCreator activityListCreator, IConverterFieldSettingsSerializerService converterFieldSettingsSerializerService)
        {
            // Both dependencies are stored without null checks.
            m_activityListCreator = activityListCreator;
            m_converterFieldSettingsSerializerService = converterFieldSettingsSerializerService;
        }

        /// <summary>
        /// Creates the columns for personell status.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <param name="showHeaderRow">if set to <c>true</c> [show header row].</param>
        public void CreatePersStatusColumns(ts_DataCastAndPersStatusPlan plan, bool showHeaderRow = false)
        {
            // Captions appear only when showHeaderRow is set, otherwise headers are empty. isCast
            // is false, so every personnel-status column is tagged PersStatus. The six widths add
            // up to 191.
            var col1 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_StartColumnCaption : string.Empty, 38, plan, false);
            ts_DataPlanColumnContent pcc_startdate = CreateContent(col1, "startdate");

            var pcc_start = CreateContent(col1, "startforced");

            // "t" is the standard .NET short-time format specifier. The one settings object is
            // serialized for both the forced start and the forced end content.
            var settings = new DynamicDateTimeConverterFieldSetting
            {
                XmlSetting = new DynamicDateTimeConverterFieldInnerSetting
                {
                    DateTimeFormat = "t"
                }
            };
            pcc_start.ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(DynamicDateTimeConverterFieldSetting));

            // A footer content that counts the status entries through OutputFunction.Count and
            // shows the count with the footer resource format.
            var pcc_status = CreateContent(col1, "persStatusList", true);
            var persStatusFooterSettings = new PersStatusListConverterFieldSettings
            {
                XmlSettings = new PersStatusListConverterFieldInnerSettings
                {
                    OutputFunction = OutputFunction.Count
                }
            };
            pcc_status.ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(persStatusFooterSettings, typeof(PersStatusListConverterFieldSettings));
            pcc_status.ContentFormat = Resources.CastAndPersStatusPlanService_PersStatus_Footer;

            var col2 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_EndColumnCaption : string.Empty, 38, plan, false);
            // The end column mirrors the start column, with a date line and a forced end time but
            // no footer.
            ts_DataPlanColumnContent pcc_enddate = CreateContent(col2, "enddate");

            var pcc_end = CreateContent(col2, "endforced");
            pcc_end.ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(DynamicDateTimeConverterFieldSetting));

            var col3 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_TypeColumnCaption : string.Empty, 28, plan, false);
            CreateContent(col3, "statusname");

            var col4 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_NoteColumnCaption : string.Empty, 57, plan, false);
            CreateContent(col4, "Note");

            var col5 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_StatusColumnCaption : string.Empty, 18, plan, false);
            CreateContent(col5, "approvedStatusName");

            var col6 = CreateColumn(showHeaderRow ? Resources.CastAndPersStatusPlanService_PersStatus_DaysColumnCaption : string.Empty, 12, plan, false);
            CreateContent(col6, "creditableDaysCount");
        }

        /// <summary>
        /// Creates the columns for cast.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <param name="withFee">if set to <c>true</c> [with fee].</param>
        /// <param name="withSum">if set to <c>true</c> [with sum].</param>
        /// <param name="numberFormat">The number format.</param>
        /// <param name="showHeaderRow">if set to <c>true</c> [show header row].</param>
        /// <param name="showWorkingTime">if set to <c>true</c> [show working time].</param>
        public void CreateCastColumns(ts_DataCastAndPersStatusPlan plan, bool withFee = false, bool withSum = true, string numberFormat = "N2", bool showHeaderRow = false, bool showWorkingTime = false)
        {
            // The cast layout uses the default isCast, so its columns are tagged Cast. The base
            // widths 8, 32, 62, 76 and 11 add up to 189, and the optional fee and working-time
            // columns add 11 each.
            var col1 = CreateColumn(
                showHeaderRow ? Resources.CastAndPersStatusPlanService_Cast_DayColumnCaption : string.Empty,
                8,
                plan);
            // The day column gets a date content with the "ddd." format string passed to the
            // creator.
            m_activityListCreator.CreateDateContent(col1, "ddd.");

            // With withSum set, the day column gains two footer rows: one counts Performance
            // activities, the other Rehearsal plus BuildingRehearsal activities.
            if (withSum)
            {
                var pcc_activities = CreateContent(col1, "activities", true);
                var progPerformnces = new ActivityConverterFieldSetting
                {
                    XmlSetting = new ActivityConverterFieldInnerSetting
                    {
                        Categories = new CollectionWithFunctions<ActivityTypeCategory>
                        {
                            ActivityTypeCategory.Performance
                        },
                        OutputStyle = ListOutputFunction.Count
                    }
                };
                pcc_activities.ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(progPerformnces, typeof(ActivityConverterFieldSetting));
                pcc_activities.ContentFormat = Resources.CastAndPersStatusPlanService_CreateCastColumns_PerformanceSum_Format;
                
                var progRehearsals = new ActivityConverterFieldSetting
                {
                    XmlSetting = new ActivityConverterFieldInnerSetting
                    {
                        Categories = new CollectionWithFunctions<ActivityTypeCategory>
                        {
                            ActivityTypeCategory.Rehearsal,
                            ActivityTypeCategory.BuildingRehearsal
                        },
                        OutputStyle = ListOutputFunction.Count
                    }
                };
                // A second footer content is created; reusing the variable leaves the first one
                // already attached to the column.
                pcc_activities = CreateContent(col1, "activities", true);
                pcc_activities.ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(progRehearsals, typeof(ActivityConverterFieldSetting));
                pcc_activities.ContentFormat = Resources.CastAndPersStatusPlanService_CreateCastColumns_RehearsalSum_Format;
            }

            var col2 = CreateColumn(
                showHeaderRow ? Resources.CastAndPersStatusPlanService_Cast_DateColumnCaption : string.Empty,
                32,
                plan);
            m_activityListCreator.CreateDateContent(col2, "d");
            // The times content from the creator has its ContentPath overwritten to "start".
            m_activityListCreator.CreateTimesContent(col2).ContentPath = "start";

            var col3 = CreateColumn(
                showHeaderRow ? Resources.CastAndPersStatusPlanService_Cast_ProductionColumnCaption : string.Empty,
                62, plan);
            CreateContent(col3, "title");
            // The type-short content carries a format that places its value in parentheses
            // followed by a space.
            CreateContent(col3, "activity.typeshort").ContentFormat = "([Value]) ";
            CreateContent(col3, "stage.name");

            var col4 = CreateColumn(
                showHeaderRow ? Resources.CastAndPersStatusPlanService_Cats_RoleColumnCaption : string.Empty,
                76,
                plan);
            CreateContent(col4, "roles");

            var col5 = CreateColumn(
                showHeaderRow ? Resources.CastAndPersStatusPlanService_Cast_StatusColumnCaption : string.Empty,
                11,
                plan);
            CreateContent(col5, "CastStatus");

            // The fee column has no caption, even with showHeaderRow. It shows FeeSum in the body
            // and feeSum in the footer, both serialized with numberFormat, whose default "N2" is
            // the standard two-decimal number format.
            if (withFee)
            {
                var numberSettings = new DynamicNumberConverterFieldSettings
                {
                    XmlSetting = new NumberValueParameter
                    {
                        Format = numberFormat
                    }
                };
                var col6 = CreateColumn(
                    string.Empty,
                    11, plan);
                CreateContent(col6, "FeeSum").ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(numberSettings, typeof(DynamicNumberConverterFieldSettings));
                CreateContent(col6, "feeSum", true).ConverterSettings = m_converterFieldSettingsSerializerService.GetSettingsString(numberSettings, typeof(DynamicNumberConverterFieldSettings));
            }

            // An optional working-time column without a caption, placed last.
            if (showWorkingTime)
            {
                var col7 = CreateColumn(
                    string.Empty,
                    11, plan);
                CreateContent(col7, "workingtime");
            }
        }

        /// <summary>
        /// Creates the column.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="width">The width.</param>
        /// <param name="plan">The plan.</param>
        /// <param name="isCast">if set to <c>true</c> [is cast].</param>
        /// <returns>ts_DataPlanColumn.</returns>
        [NotNull]
        private ts_DataPlanColumn CreateColumn([NotNull][Framework.Annotations.LocalizationRequiredAttribute] string header, int width, ts_DataPlanLayout plan, bool isCast = true)
        {
            // The creator builds the column with its caption and width, and Function is set
            // afterwards.
            var col = m_activityListCreator.CreateColumn(plan, header, width);
            col.Function = isCast ? ColumnFunction.Cast : ColumnFunction.PersStatus;
            return col;
        }

        /// <summary>
        /// Creates the content.
        /// </summary>
        /// <param name="col">The col.</param>
        /// <param name="fieldname">The fieldname.</param>
        /// <param name="isFooter">if set to <c>true</c> [is footer].</param>
        /// <returns>ts_DataPlanColumnContent.</returns>
        private ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname, bool isFooter = false)
        {
            // Settings.IsFooter is set explicitly after creation so that the flag always matches
            // isFooter, whatever the creator has done with it.
            var pcc = m_activityListCreator.CreateContent(col, fieldname, isFooter);
            pcc.Settings.IsFooter = isFooter;
            return pcc;
        }
    }
}
