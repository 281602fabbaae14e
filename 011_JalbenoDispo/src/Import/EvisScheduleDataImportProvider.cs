/*
 * Imports schedule entries from an XML export file into the activities of one production.
 * Configure caches the production from the settings, and ImportFromFile needs it already set.
 * ImportFromFile then loads the document, logs its paging descriptor, and flattens each Entity
 * element into a row of a string DataTable. Each row is validated into an EvisImportData, and the
 * activities of the covered period are loaded and grouped by external schedule ID. Each item then
 * creates, updates, or deletes and recreates activities, and that grouping dictionary is updated
 * as it goes. HasMoreFilesToDownLoad reads the same paging descriptor and moves the "offset" query
 * parameter of a download URI to the next page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;
using Jalbeno.Core;
using Jalbeno.Core.ExceptionReporting;
using Jalbeno.Core.Features;
using Jalbeno.Core.Import;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Dispo.Import
{
    /// <summary>
    /// Import provider whose only instance state is the production set by Configure and the
    /// activity service given to the constructor; both are read during ImportFromFile.
    /// </summary>
    [FeatureReference("jalbeno.dispo.import.evisscheduledataimport")]
    public class EvisScheduleDataImportProvider : IScheduleDataImportProvider
    {
        #region Constants

        /// <summary>
        /// Value returned by Id.
        /// </summary>
        public const string ImportProviderId = "EvisScheduleDataImportProvider";

        #endregion

        #region Private Class: EvisImportData

        /// <summary>
        /// One Entity row that passed validation, with its stage, type and status already resolved.
        /// Date holds only the day; Start and End hold times of day that UpdateActivityData
        /// combines with it.
        /// </summary>
        private class EvisImportData
        {
            #region Constructors

            public EvisImportData() {}

            #endregion

            #region Public Properties

            /// <summary>
            /// External schedule ID, matched case-insensitively against ExterneSpielplanID of the
            /// loaded activities.
            /// </summary>
            public string Id { get; set; }
            public DateTime Date { get; set; }
            public TimeSpan Start { get; set; }
            public TimeSpan End { get; set; }
            /// <summary>
            /// Resolved from the ev_rooms_jalbeno_ID column.
            /// </summary>
            public ts_DataLocation Stage { get; set; }
            /// <summary>
            /// Resolved from the activity_status_jalbeno_ID column.
            /// </summary>
            public ts_DataActivityType ActivityType { get; set; }
            /// <summary>
            /// From booking_status_jalbeno_ID, or the default normal status when no master-data
            /// status has that enum value.
            /// </summary>
            public ts_DataActivityStatus ActivityStatus { get; set; }
            public string Note { get; set; }
            /// <summary>
            /// ProjectName is used as the artistic note only when WorkTitle is empty.
            /// </summary>
            public string ProjectName { get; set; }
            public string WorkTitle { get; set; }

            #endregion
        }

        #endregion

        #region Private Class: ListDescriptorData

        /// <summary>
        /// Paging values read from the ListDescriptor element of one export file.
        /// </summary>
        private class ListDescriptorData
        {
            #region Public Properties

            public int FullSize { get; set; }
            public int CurrentSize { get; set; }
            public int Offset { get; set; }
            public int Limit { get; set; }

            /// <summary>
            /// True while entities remain past this page, e.g. FullSize 250, Offset 100,
            /// CurrentSize 100 gives 200 &lt; 250, so true; Offset 200 with CurrentSize 50 gives
            /// 250, so false.
            /// </summary>
            public Boolean HasMoreData
            {
                get
                {
                    return this.Offset + this.CurrentSize < this.FullSize;
                }
            }

            /// <summary>
            /// Advances by Limit, not CurrentSize: Offset 100 with Limit 100 gives 200.
            /// </summary>
            public int NextOffset
            {
                get
                {
                    return this.Offset + this.Limit;
                }
            }

            #endregion
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Null until Configure runs; UpdateActivityData dereferences it for every imported item.
        /// </summary>
        private ts_DataProduction m_production;
        /// <summary>
        /// Supplies the check object and the overlap check in CheckActivity.
        /// </summary>
        private IActivityService m_activityService;

        #endregion

        #region Constructors

        /// <summary>
        /// The activity service is stored unchanged for later overlap checks.
        /// </summary>
        public EvisScheduleDataImportProvider(IActivityService activityService)
        {
            m_activityService = activityService;
        }

        #endregion

        #region Public Properties

        public string Id
        {
            get
            {
                return ImportProviderId;
            }
        }

        public string Name
        {
            get
            {
                return Resources.EvisScheduleDataImportProvider_Name;
            }
        }

        public string Description
        {
            get
            {
                return Resources.EvisScheduleDataImportProvider_Description;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// File name and extension used for downloaded and imported export files.
        /// </summary>
        public string GetDownloadTargetFileName()
        {
            return "evis_export.xml";
        }

        public string GetImportFileExtension()
        {
            return ".xml";
        }

        /// <summary>
        /// The controller is bound to this very instance, so it works with the production this
        /// instance was configured with.
        /// </summary>
        public IScheduleDataImportController CreateImportController()
        {
            ScheduleDataImportController importController = new ScheduleDataImportController();
            importController.SetProvider(this);
            return importController;
        }

        /// <summary>
        /// Returned as an assembly-qualified type name string, so this class holds no reference to
        /// the settings control type.
        /// </summary>
        public string GetSettingsControlTypeName()
        {
            return "Jalbeno.Dispo.Forms.Import.EvisScheduleDataImportSettingsControl, GardeNix.Forms";
        }       

        /// <summary>
        /// Counts in the result: NumSkipped for invalid rows and for cancelled entries with no
        /// existing activity, NumImported for created or updated activities, NumDeleted for
        /// cancelled existing ones, and NumErrors for items that threw. A failure while loading the
        /// document, descriptor or entity table is logged and returns the result with nothing
        /// imported.
        /// </summary>
        public FileImportResult ImportFromFile(string fileName, Encoding fileEncoding, IDataImportSettings settings, StringBuilder logBuilder, StringBuilder warningsBuilder)
        {
            EvisScheduleDataImportProviderSettings providerSettings = (EvisScheduleDataImportProviderSettings)((ScheduleDataImportSettings)settings).ScheduleDataImportProviderSettings;

            FileImportResult result = new FileImportResult();

            logBuilder.AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_ImportingFile, fileName));

            #region Load document

            XDocument document;

            try
            {
                // Malformed XML or an unreadable file throws here and cancels the whole import.
                document = XDocument.Load(fileName);
            }
            catch (Exception exception)
            {
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ErrorLoadingFile);
                AppendExceptionLogText(logBuilder, exception);
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ImportWillBeCanceled);
                return result;
            }

            #endregion

            #region Load/log List Descriptor

            try
            {
                // The descriptor is read only to log its values; it does not limit which entities
                // are imported, but a missing or non-numeric descriptor still cancels the import.
                ListDescriptorData listDescriptorData = this.LoadListDescriptorData(document);
                logBuilder.AppendLine("\tFullSize=" + listDescriptorData.FullSize.ToString(CultureInfo.InvariantCulture));
                logBuilder.AppendLine("\tCurrentSize=" + listDescriptorData.CurrentSize.ToString(CultureInfo.InvariantCulture));
                logBuilder.AppendLine("\tOffset=" + listDescriptorData.Offset.ToString(CultureInfo.InvariantCulture));
                logBuilder.AppendLine("\tLimit=" + listDescriptorData.Limit.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception exception)
            {
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ErrorLoadingListDescriptorData);
                AppendExceptionLogText(logBuilder, exception);
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ImportWillBeCanceled);
                return result;
            }

            #endregion

            #region Load data

            DataTable table;

            try
            {
                // Every Entity becomes one string row; see LoadData.
                table = LoadData(document);
            }
            catch (Exception exception)
            {
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ErrorLoadingEntityData);
                AppendExceptionLogText(logBuilder, exception);
                logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ImportWillBeCanceled);
                return result;
            }

            #endregion

            #region Verify data

            logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_VerifyData);

            List<EvisImportData> validData = new List<EvisImportData>();

            // Counts Entity rows from 1 so the log can point at the rejected element.
            int lineNumber = 0;
            foreach (DataRow dataRow in table.Rows)
            {
                lineNumber++;

                string id;
                ValidationResult validationResult;
                // Returns null when invalid; id is set even then so the log can name the entity.
                EvisImportData importData = this.GetImportData(dataRow, out validationResult, out id);

                if (!validationResult.IsValid)
                {
                    logBuilder.AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_ElementContainsInvalidData, lineNumber.ToString().Add(id, " (ID=", ")")));
                    foreach (string validationError in validationResult.ValidationErrors)
                    {
                        logBuilder.AppendLine("\t" + validationError);
                    }

                    result.NumSkipped++;
                    continue;
                }

                validData.Add(importData);
            }

            #endregion

            // Returns before any database query when every row was rejected.
            if (validData.Count == 0)
            {
                // There is no valid data, so there is no need to import data.
                return result;
            }

            // The load period starts one day before the earliest import date, e.g. dates D and D+4
            // give the period D-1 to D+4, so activities of the preceding day are also loaded for
            // matching and overlap checks.
            DateTime minDate = validData.Min(d => d.Date).AddDays(-1);
            DateTime maxDate = validData.Max(d => d.Date);

            // Load Activities of the import period from database
            ActivityFilter activityFilter = new ActivityFilter
            {
                Status = null,
                WithLocked = true
            };
            activityFilter.Preload |= ActivityFilter.PreLoading.LastUserPassw | ActivityFilter.PreLoading.Data;
            activityFilter.Period = new Zeitraum(minDate, maxDate);

            // Loaded once per file; the same collection is used for matching by external ID and as
            // the candidate set in every overlap check.
            ts_DataActivity_C allActivities = new ts_DataActivity_C(DataClasses.Global.ts_evt.aktConnection, activityFilter);

            // Activities without an external ID are left out. Keys compare case-insensitively, so
            // "ab1" and "AB1" fall into one group, and a group with more than one activity
            // triggers delete-and-recreate in ImportData.
            Dictionary<string, List<ts_DataActivity>> allExternalActivities = allActivities.Where(a => !string.IsNullOrEmpty(a.ExterneSpielplanID)).GroupBy(a => a.ExterneSpielplanID, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.ToList(), StringComparer.OrdinalIgnoreCase);

            logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_DataIsImporting);
            foreach (EvisImportData importData in validData)
            {
                try
                {
                    // Each item has its own try, so one failing item is counted and logged while
                    // the loop continues; items saved before it stay saved.
                    ImportData(logBuilder, warningsBuilder, importData, allExternalActivities, ref result, allActivities);
                }
                catch (Exception exception)
                {
                    result.NumErrors++;
                    logBuilder.AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ErrorImportingData);
                    AppendExceptionLogText(logBuilder, exception);
                }
            }

            return result;
        }

        /// <summary>
        /// Every descendant element of an Entity becomes a string column named after its local
        /// name, nested ones included; a parent element's value is the concatenated text of its
        /// children. If a name repeats within one entity, the last value wins.
        /// </summary>
        public static DataTable LoadData(XDocument document)
        {
            DataTable dataTable = new DataTable();

            foreach (XElement element in document.XPathSelectElements("/EntityContainer/Entities/Entity"))
            {
                // Create row and add it to the table now for best performance
                DataRow dataRow = dataTable.NewRow();
                // Columns added later for names first seen in a later entity leave DBNull in the
                // cells of rows added earlier.
                dataTable.Rows.Add(dataRow);

                foreach (XElement subElement in element.Descendants())
                {
                    string columnName = subElement.Name.LocalName;

                    if (!dataTable.Columns.Contains(columnName))
                    {
                        dataTable.Columns.Add(columnName, typeof(string));
                    }

                    dataRow[columnName] = subElement.Value;
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Configures the specified settings which are normally map to
        /// the specific settings of a provider.
        /// </summary>
        public void Configure(IDataImportSettings settings)
        {
            EvisScheduleDataImportProviderSettings providerSettings = (EvisScheduleDataImportProviderSettings)((ScheduleDataImportSettings)settings).ScheduleDataImportProviderSettings;

            // ProductionId must have a value, or .Value throws InvalidOperationException; a
            // production ID that is not found leaves m_production null.
            this.m_production = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(providerSettings.ProductionId.Value);
        }

        /// <summary>
        /// Parses the xml document and reads all list descriptor data
        /// </summary>
        /// <param name="document">The loaded xml document</param>
        /// <returns>all data of the list descriptor</returns>
        private ListDescriptorData LoadListDescriptorData(XDocument document)
        {
            // The absolute path requires EntityContainer as root; a missing ListDescriptor or
            // child element throws NullReferenceException, and non-numeric text throws
            // FormatException.
            XElement listDescriptor = document.XPathSelectElement("/EntityContainer/ListDescriptor");

            return new ListDescriptorData
            {
                FullSize = Convert.ToInt32(listDescriptor.Element("FullSize").Value),
                CurrentSize = Convert.ToInt32(listDescriptor.Element("CurrentSize").Value),
                Offset = Convert.ToInt32(listDescriptor.Element("Offset").Value),
                Limit = Convert.ToInt32(listDescriptor.Element("Limit").Value)
            };
        }

        /// <summary>
        /// Loads the file itself, for callers that only have the downloaded file path.
        /// </summary>
        private ListDescriptorData LoadListDescriptorData(string targetFile)
        {
            XDocument document = XDocument.Load(targetFile);
            return this.LoadListDescriptorData(document);
        }

        /// <summary>
        /// Reads the just-downloaded page and, when more data remains, rewrites the offset
        /// parameter of uri and returns true; uri is left unchanged when it returns false. Example:
        /// Offset 0, Limit 100, CurrentSize 100, FullSize 250 gives true and offset=100.
        /// </summary>
        public bool HasMoreFilesToDownLoad(string targetFile, ref Uri uri)
        {
            ListDescriptorData listDescriptorData = this.LoadListDescriptorData(targetFile);
            if (!listDescriptorData.HasMoreData)
            {
                return false;
            }

            // new offset for next call
            int nextOffset = listDescriptorData.NextOffset;

            // build new uri with new offset
            UriBuilder uriBuilder = new UriBuilder(uri);
            // Parsing keeps all other query parameters; the indexer below replaces an existing
            // offset or adds one.
            var queryParams = HttpUtility.ParseQueryString(uriBuilder.Query);

            queryParams["offset"] = nextOffset.ToString();
            uriBuilder.Query = queryParams.ToString();
            // The ref parameter carries the new URI back to the caller.
            uri = uriBuilder.Uri;

            return true;
        }

        public IScheduleDataImportProviderSettings GetNewSettings()
        {
            return new EvisScheduleDataImportProviderSettings();
        }

        /// <summary>
        /// Logs the configured production ID and e-mail receivers; an unset ProductionId throws
        /// here as in Configure.
        /// </summary>
        public void LogCustomConfiguration(StringBuilder logBuilder, IDataImportSettings settings)
        {
            ScheduleDataImportSettings dispoSettings = (ScheduleDataImportSettings)settings;
            EvisScheduleDataImportProviderSettings providerSettings = (EvisScheduleDataImportProviderSettings)dispoSettings.ScheduleDataImportProviderSettings;

            logBuilder.AppendFormat(Resources.EvisScheduleDataImportProvider_LogText_Production, providerSettings.ProductionId.Value).AppendLine();
            logBuilder.AppendFormat(Resources.EvisScheduleDataImportProvider_LogText_EmailReceivers, dispoSettings.EmailReceivers).AppendLine();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Wraps the full exception text between "=====" lines so it stands apart in the import
        /// log.
        /// </summary>
        private static void AppendExceptionLogText(StringBuilder stringBuilder, Exception exception)
        {
            ExceptionInfo exceptionInfo = ExceptionInfoBuilder.BuildInfo(exception);
            stringBuilder
                .AppendLine()
                .AppendLine("=====")
                .AppendLine(exceptionInfo.FullText)
                .AppendLine("=====");
        }

        /// <summary>
        /// Chooses by how many loaded activities share the item's external ID: none creates a new
        /// activity, more than one deletes them all and creates a new one, and exactly one is
        /// updated, or deleted when the imported status is a cancel status.
        /// </summary>
        private void ImportData(StringBuilder logBuilder, StringBuilder warningsBuilder, EvisImportData importData, Dictionary<string, List<ts_DataActivity>> allExternalActivities, ref FileImportResult importResult, ts_DataActivity_C allActivities)
        {
            logBuilder.AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_ImportingElement, importData.Id));

            // A missing key is handled like an empty list.
            List<ts_DataActivity> externalActivities = allExternalActivities.GetOrDefault(importData.Id);
            if (externalActivities == null || externalActivities.Count == 0)
            {
                logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_NoActivityFound);

                ImportNewActivity(logBuilder, warningsBuilder, importData, ref importResult, allActivities, allExternalActivities);
                return;
            }

            // These deletions are not added to NumDeleted; only the following create is counted.
            if (externalActivities.Count > 1)
            {
                string activityIdsText = externalActivities.JoinToString(", ", a => "ID=" + a.ActivityId);

                logBuilder.Append("\t").AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_ActivityFound, activityIdsText));
                logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_MultiDayActivitiesCanNotBeUpdated).Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ActivitiesWillBeDeletedAndImportedAgain);

                // Walking backwards keeps RemoveAt from shifting entries not yet visited; the
                // emptied list stays in the dictionary and ImportNewActivity then appends the new
                // activity to it.
                for (int i = externalActivities.Count - 1; i >= 0; i--)
                {
                    ts_DataActivity externalActivity = externalActivities[i];
                    logBuilder.Append("\t").AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_FoundActivityWillBeDeleted, externalActivity.ActivityId));

                    externalActivity.Delete();
                    externalActivities.RemoveAt(i);
                }

                ImportNewActivity(logBuilder, warningsBuilder, importData, ref importResult, allActivities, allExternalActivities);
                return;
            }

            // Exactly one activity carries this external ID.
            ts_DataActivity foundActivity = externalActivities[0];
            logBuilder.Append("\t").AppendLine(String.Format(Resources.EvisScheduleDataImportProvider_LogText_ActivityWithIdFound, foundActivity.ActivityId));

            UpdateActivity(logBuilder, warningsBuilder, importData, externalActivities, foundActivity, ref importResult, allActivities);
        }

        /// <summary>
        /// Either deletes the matched activity for a cancel status or rewrites its fields, checks
        /// overlaps and saves it. Removing it from the shared list means a later entry with the
        /// same ID in the file finds no activity and creates a new one.
        /// </summary>
        private void UpdateActivity(StringBuilder logBuilder, StringBuilder warningsBuilder, EvisImportData importData, List<ts_DataActivity> externalActivities, ts_DataActivity externalActivity, ref FileImportResult importResult, ts_DataActivity_C allActivities)
        {
            if (importData.ActivityStatus.IsCancelStatus)
            {
                logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ActivityIsCanceledAndWillBeDeleted);

                externalActivities.Remove(externalActivity);
                externalActivity.Delete();

                importResult.NumDeleted++;
                return;
            }

            logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_UpdatingActivity);

            // Fields are updated before the overlap check so the check sees the new period;
            // warnings never stop the save.
            UpdateActivityData(externalActivity, importData, logBuilder);
            CheckActivity(logBuilder, warningsBuilder, externalActivity, allActivities);

            externalActivity.Save();

            importResult.NumImported++;
        }

        /// <summary>
        /// Runs the activity service's overlap check and copies any messages to the log with their
        /// type and to the warnings text, grouped under the activity's string form. Messages never
        /// block saving.
        /// </summary>
        private void CheckActivity(StringBuilder logBuilder, StringBuilder warningsBuilder, ts_DataActivity activity, ts_DataActivity_C allActivities)
        {
            // TaskList for check valid data
            CheckObject<ts_DataActivity> checkObject = m_activityService.GetActivityCheckObject(activity);

            var activityPeriod = activity.Period;
            // The period is read once; the candidates are the non-deleted loaded activities whose
            // period overlaps it, evaluated lazily when the service enumerates them.
            IEnumerable<ts_DataActivity> couldOverlappedActivities = allActivities.Where(a => !a.IsDeleted && activityPeriod.OverlapsWith(a.Period));

            m_activityService.CheckActivityOverlapping(activity, null, couldOverlappedActivities, checkObject);

            // With no messages, nothing is written to either builder.
            if (checkObject.Messages.Count == 0)
            {
                // No messages found, so nothing must be done.
                return;
            }

            // The activity's string form heads its group of warnings, and a blank line follows the
            // group.
            warningsBuilder.AppendLine(activity.ToString());

            foreach (Message message in checkObject.Messages)
            {
                logBuilder.AppendFormat("\t" + message.Type.ConvertToString() + ": " + message.Description).AppendLine();
                warningsBuilder.AppendFormat(message.Description).AppendLine();
            }

            warningsBuilder.AppendLine();
        }

        /// <summary>
        /// Creates, fills, checks and saves a new activity, then registers it under its external
        /// ID. A later entry with the same ID in the same file then finds this activity and updates
        /// it instead of creating a second one. Cancelled entries are skipped rather than created.
        /// </summary>
        private void ImportNewActivity(StringBuilder logBuilder, StringBuilder warningsBuilder, EvisImportData importData, ref FileImportResult importResult, ts_DataActivity_C allActivities, Dictionary<string, List<ts_DataActivity>> externalActivities)
        {
            // A cancelled entry with no matching activity has nothing to delete, so it is only
            // counted as skipped.
            if (importData.ActivityStatus.IsCancelStatus)
            {
                logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_ActivityIsCanceledAndWillBeSkipped);
                importResult.NumSkipped++;
                return;
            }

            logBuilder.Append("\t").AppendLine(Resources.EvisScheduleDataImportProvider_LogText_CreatingNewActivity);

            // A new activity comes from the data cache and is then filled by the same
            // UpdateActivityData used for updates.
            ts_DataActivity activity = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataActivity_C, ts_DataActivity>();

            UpdateActivityData(activity, importData, logBuilder);
            CheckActivity(logBuilder, warningsBuilder, activity, allActivities);

            try
            {
                // On failure the catch tries to remove anything already stored and rethrows, so
                // ImportFromFile counts the error.
                activity.Save();
            }
            catch
            {
                //Delete Activity and Detail if State is not New (Save is not called or failed)
                if (!activity.IsNew)
                {
                    // The details object is deleted first, and only when it is not new.
                    if (activity.AuffDetails != null && !activity.AuffDetails.IsNew)
                    {
                        try
                        {
                            activity.AuffDetails.Delete();
                        }
                        catch
                        {
                        }
                    }

                    // Each delete has its own empty catch, so a failed cleanup step does not hide
                    // the original exception rethrown below.
                    try
                    {
                        activity.Delete();
                    }
                    catch
                    {
                    }
                }

                // Throw exception to main-import method
                throw;
            }

            List<ts_DataActivity> currentExternalActivities;
            // The dictionary uses the case-insensitive comparer set up in ImportFromFile, so an ID
            // differing only in case joins the existing list.
            if (externalActivities.TryGetValue(activity.ExterneSpielplanID, out currentExternalActivities))
            {
                currentExternalActivities.Add(activity);
            }
            else
            {
                externalActivities.Add(activity.ExterneSpielplanID, new List<ts_DataActivity>
                {
                    activity
                });
            }

            // Counted only after the save and registration succeeded.
            importResult.NumImported++;
        }

        /// <summary>
        /// Compares each field with the value derived from the import and sets and logs only the
        /// ones that differ, as "old=&gt;new". It serves new and existing activities alike.
        /// </summary>
        private void UpdateActivityData(ts_DataActivity activity, EvisImportData importData, StringBuilder logBuilder)
        {
            #region Production

            // Requires Configure to have run; a null m_production throws here.
            if (activity.ProductionId != m_production.ProductionId)
            {
                logBuilder.Append("\t").AppendFormat("Production: {0}=>{1}", activity.ProductionId, m_production.ProductionId).AppendLine();
                activity.Production = m_production;
            }

            #endregion

            #region ActivityType

            ts_DataActivityType activityType = importData.ActivityType;

            if (activity.ActivityType != activityType)
            {
                logBuilder.Append("\t").AppendFormat("ActivityType: {0}=>{1}", activity.ActivityType?.ActivityTypeId, activityType.ActivityTypeId).AppendLine();
                activity.ActivityType = activityType;
            }

            #endregion

            #region Location

            ts_DataLocation stage = importData.Stage;

            if (activity.Stage != stage)
            {
                logBuilder.Append("\t").AppendFormat("Stage: {0}=>{1}", activity.Stage?.LocationId, stage.LocationId).AppendLine();
                activity.Stage = stage;
            }

            #endregion

            #region Time Begin / End

            // Times are laid onto the imported day. Example: day D, start 22:00, end 01:30 gives
            // an end before the start, which is moved to D+1 at 01:30; equal start and end stay
            // unchanged.
            DateTime start = importData.Date.Add(importData.Start);
            DateTime end = importData.Date.Add(importData.End);

            // End before Start => End on next day
            if (end < start)
            {
                end = end.AddDays(1);
            }

            if (activity.Start != start)
            {
                logBuilder.Append("\t").AppendFormat("Start: {0}=>{1}", activity.Start, start).AppendLine();
                activity.Start = start;
            }

            if (activity.End != end)
            {
                logBuilder.Append("\t").AppendFormat("End: {0}=>{1}", activity.End, end).AppendLine();
                activity.End = end;
            }

            #endregion

            #region Print Begin / End

            // Print times always come from the activity type defaults, so values set by hand are
            // overwritten on every import.
            if (activity.PrintStartTime != activityType.DefaultPrintStartTime)
            {
                logBuilder.Append("\t").AppendFormat("PrintStartTime: {0}=>{1}", activity.PrintStartTime, activityType.DefaultPrintStartTime).AppendLine();
                activity.PrintStartTime = activityType.DefaultPrintStartTime;
            }

            if (activity.PrintEndTime != activityType.DefaultPrintEndTime)
            {
                logBuilder.Append("\t").AppendFormat("PrintEndTime: {0}=>{1}", activity.PrintEndTime, activityType.DefaultPrintEndTime).AppendLine();
                activity.PrintEndTime = activityType.DefaultPrintEndTime;
            }

            #endregion

            #region ArtisticNote

            // WorkTitle wins when non-empty, otherwise ProjectName, which validation guarantees is
            // non-empty.
            string artisticNote = !string.IsNullOrEmpty(importData.WorkTitle) ? importData.WorkTitle : importData.ProjectName;

            if (activity.ArtisticNote != artisticNote)
            {
                logBuilder.Append("\t").AppendFormat("Title: {0}=>{1}", activity.ArtisticNote, artisticNote).AppendLine();
                activity.ArtisticNote = artisticNote;
            }

            #endregion

            #region Status

            if (activity.ActivityStatus != importData.ActivityStatus)
            {
                logBuilder.Append("\t").AppendFormat("Status: {0}=>{1}", activity.ActivityStatus?.Name, importData.ActivityStatus.Name).AppendLine();
                activity.ActivityStatus = importData.ActivityStatus;
            }

            #endregion

            #region Note

            if (activity.LongNote != importData.Note)
            {
                logBuilder.Append("\t").AppendFormat("NoteLong: {0}=>{1}", activity.LongNote, importData.Note).AppendLine();
                activity.LongNote = importData.Note;
            }

            #endregion

            #region Details

            // An activity without details gets a new details object, which then holds the external
            // ID.
            if (activity.AuffDetails == null)
            {
                //Create new Detail-Object
                activity.AuffDetails = DataClasses.Global.ts_evt.DataCache.GetDataNew<ts_DataActivityDetails_C, ts_DataActivityDetails>();
            }

            // The external ID is written on every new activity and whenever it differs, e.g. only
            // in case.
            if (activity.AuffDetails.ExterneSpielplanID != importData.Id)
            {
                logBuilder.Append("\t").AppendFormat("ExternalId: {0}=>{1}", activity.AuffDetails.ExterneSpielplanID, importData.Id).AppendLine();
                activity.AuffDetails.ExterneSpielplanID = importData.Id;
            }

            #endregion
        }

        /// <summary>
        /// Records an error for null or empty text but still returns the value, so the caller keeps
        /// collecting every error of the row.
        /// </summary>
        [CanBeNull]
        private string GetStringValue(DataRow dataRow, string fieldId, ref List<string> validationErrors)
        {
            string value = (string)dataRow[fieldId];
            if (string.IsNullOrEmpty(value))
            {
                validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_FieldHasNoValue, fieldId));
            }

            return value;
        }

        /// <summary>
        /// Returns null and records an error for empty or non-integer text; NumberStyles.Integer
        /// accepts a sign and surrounding whitespace, so " -5 " parses to -5 while "12a" is
        /// reported as wrong format.
        /// </summary>
        [CanBeNull]
        private int? GetIntValue(DataRow dataRow, string fieldId, ref List<string> validationErrors)
        {
            string value = (string)dataRow[fieldId];
            if (String.IsNullOrEmpty(value))
            {
                validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_FieldHasNoValue, fieldId));
            }
            else
            {
                int intValue;
                // Parsed with the invariant culture so the result does not depend on the machine's
                // regional settings.
                if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                {
                    validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_FieldHasWrongFormat, fieldId));
                }
                else
                {
                    return intValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns DateTime.MinValue with a recorded error when the text is empty or malformed; the
        /// caller rejects the row in that case, so MinValue never reaches an activity.
        /// </summary>
        private DateTime GetDateTimeValue(DataRow dataRow, string fieldId, ref List<string> validationErrors)
        {
            DateTime dateTimeValue = DateTime.MinValue;
            string value = (string)dataRow[fieldId];
            if (string.IsNullOrEmpty(value))
            {
                validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_FieldHasNoValue, fieldId));
            }
            else
            {
                // Only the exact pattern dd.MM.yyyy HH:mm:ss is accepted, e.g. a day followed by
                // "19:30:00"; a missing seconds part is a format error.
                if (!DateTime.TryParseExact(value, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeValue))
                {
                    validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_FieldHasWrongFormat, fieldId));
                }
            }

            return dateTimeValue;
        }

        /// <summary>
        /// Reads and checks every field of one row and collects all errors before deciding. On any
        /// error it returns null with a failed result; otherwise it returns the resolved data.
        /// </summary>
        [CanBeNull]
        private EvisImportData GetImportData(DataRow dataRow, out ValidationResult validationResult, out string id)
        {
            List<string> validationErrors = new List<string>();
            id = this.GetStringValue(dataRow, "ID", ref validationErrors);
            string projectName = this.GetStringValue(dataRow, "ev_project_name", ref validationErrors);
            // Optional per row: DBNull becomes null without an error, but the column must exist in
            // the table.
            string workTitle = dataRow["ev_project_worktitel"] as string;
            DateTime date = this.GetDateTimeValue(dataRow, "date", ref validationErrors);
            // A row whose date lies in no season is rejected.
            if (ts_DataSeason_C.GetSeasonFromDate(date) == null)
            {
                validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_NoMatchingSeasonFound, date));
            }

            // Only the time of day of these values is used below; their date parts are ignored.
            DateTime startTime = this.GetDateTimeValue(dataRow, "time_start", ref validationErrors);
            DateTime endTime = this.GetDateTimeValue(dataRow, "time_end", ref validationErrors);

            ts_DataLocation stage = null;
            int? stageId = this.GetIntValue(dataRow, "ev_rooms_jalbeno_ID", ref validationErrors);
            if (stageId.HasValue)
            {
                stage = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(stageId.Value);
                if (stage == null)
                {
                    validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_NoMatchingStageFound, stageId.Value));
                }
            }

            ts_DataActivityType activityType = null;
            // The activity type is looked up from the activity_status_jalbeno_ID column.
            int? activityTypeId = this.GetIntValue(dataRow, "activity_status_jalbeno_ID", ref validationErrors);
            if (activityTypeId.HasValue)
            {
                activityType = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(activityTypeId.Value);
                if (activityType == null)
                {
                    validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_NoMatchingActivityTypeFound, activityTypeId.Value));
                }
            }

            // Because a missing or malformed booking status already rejects the row, this default
            // is kept only when the enum value is defined but no master-data status carries it.
            ts_DataActivityStatus activityStatus = ts_DataActivityStatus_C.GetDefaultNormalStatus();
            int? bookingStatusID = this.GetIntValue(dataRow, "booking_status_jalbeno_ID", ref validationErrors);
            if (bookingStatusID.HasValue)
            {
                // The number is narrowed to short before becoming the enum, and IsDefined then
                // rejects values that name no member.
                ts_AuffStatus activityStatusType = (ts_AuffStatus)(short)bookingStatusID.Value;
                if (!EnumHelpers.IsDefined(activityStatusType))
                {
                    validationErrors.Add(String.Format(Resources.EvisScheduleDataImportProvider_ValidationErrors_NoMatchingActivityStatusFound, bookingStatusID.Value));
                }
                else
                {
                    // Takes the first master-data status whose Status equals the enum value.
                    ts_DataActivityStatus foundActivityStatus = DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>().FirstOrDefault(s => s.Status == activityStatusType);
                    if (foundActivityStatus != null)
                    {
                        activityStatus = foundActivityStatus;
                    }
                }
            }

            // Unlike the work title, a note column that no entity had is tolerated and gives null.
            string note = dataRow.Table.Columns.Contains("note") ? dataRow["note"] as string : null;

            // Any collected error rejects the whole row.
            if (validationErrors.Count > 0)
            {
                validationResult = ValidationResult.Failed(validationErrors);
                return null;
            }

            validationResult = ValidationResult.Succeeded();
            // Date keeps only the day, and Start and End keep only the times of day, for
            // recombination in UpdateActivityData.
            return new EvisImportData
            {
                Id = id,
                Date = date.Date,
                Start = startTime.TimeOfDay,
                End = endTime.TimeOfDay,
                Stage = stage,
                ActivityType = activityType,
                ActivityStatus = activityStatus,
                ProjectName = projectName,
                Note = note,
                WorkTitle = workTitle
            };
        }

        #endregion
    }
}
