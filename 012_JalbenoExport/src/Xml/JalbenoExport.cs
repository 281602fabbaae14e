/*
 * Writes one indented XML file for a plan export. The root "Jalbeno" element carries format,
 * version, creation time and user. Below it come the export period, the productions, the
 * performances with their cast, and finally an Artists list. The Artists list is built from the
 * people met while writing cast, so the order of calls in DoExport matters: m_persIds is reset at
 * the start of each export, filled by WriteCast inside WriteActivities, and only then read by
 * WritePersons. Progress is reported separately for productions and performances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Xml
{
    [ExportPage("Jalbeno.Export.Forms.Forms.GeneralSettingsPage, TS_Export.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
    // ReSharper disable InconsistentNaming
    public class JalbenoExport : ActivityExportBase
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Distinct persons seen in cast entries during the current export, as judged by
        /// ts_DataPerson equality. It is reset in DoExport and is meaningful only between
        /// WriteActivities and WritePersons.
        /// </summary>
        private HashSet<ts_DataPerson> m_persIds;

        [LocalizationRequired(false)]
        public override string Name
        {
            get { return "Jalbeno"; }
        }

        public override string Version
        {
            get { return "1.0"; }
        }

        public override string Revision
        {
            // Revision only appears in the leading XML comment, after FullName.
            get { return "3"; }
        }

        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>
        /// The file name comes from the export's name. For example, resolved path "Exports" and
        /// name "Weekly" give "Exports\Weekly.xml". An existing file of that name is replaced by
        /// the new writer.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            string path = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

            using (XmlWriter writer = GetNewWriter(path))
            {
                // Cleared per run so that persons from an earlier export on the same instance are
                // not listed again.
                m_persIds = new HashSet<ts_DataPerson>();

                writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);

                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);

                // Local time with minute precision, in a fixed format independent of culture.
                writer.WriteAttributeString("CreatedAt", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);
                WriteSettings(writer, settings);

                // Performances are loaded for ExportPeriod. Cast is fetched only for those whose
                // date also falls within CastExportPeriod, so performances outside it are written
                // without Cast elements.
                ts_DataActivity_C activities = GetActivityData(settings.ExportPeriod);
                var lstActivitiies = activities.Where(n => settings.CastExportPeriod.ContainsDate(n.Date, false)).ToList();
                // Cast rows are grouped per activity. WriteActivities looks them up with the
                // activity objects of the same collection.
                var dict = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, lstActivitiies).GroupBy(n => n.Activity).ToDictionary(n => n.Key, n => n.ToList());
                
                WriteProductions(writer, activities.LoadStuecke(true, false, true));
                WriteActivities(writer, activities, dict);
                
                // Must follow WriteActivities, because m_persIds is only filled while cast is
                // written.
                WritePersons(writer);

                // Closes the root element. Disposing the writer at the end of the using block
                // flushes the file before the path is returned.
                writer.WriteEndElement();
            }

            return new ExportResult { ExportedFiles = new[] { path } };
        }

        private static void WriteSettings(XmlWriter writer, IPlanExport settings)
        {
            writer.WriteStartElement("Exportsettings");

            // Only ExportPeriod is recorded. CastExportPeriod does not appear in the file.
            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));

            writer.WriteEndElement();
        }

        private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions)
        {
            int count = productions.Count;
            int index = 0;
            // Progress runs from 0 to count. For 3 productions the calls are (0,3), (1,3), (2,3),
            // (3,3).
            ReportProgress(index, count, null);

            writer.WriteStartElement("Productions");
            foreach (ts_DataProduction production in productions)
            {
                ReportProgress(++index, count, null);

                writer.WriteStartElement("Production");

                // Ids use the invariant culture so their digits do not depend on the machine's
                // locale.
                writer.WriteAttributeString("ProductionId", production.ProductionId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Title", production.OriginalTitle);

                writer.WriteElementStringIfNotEmpty("Language", production.Language);

                // The Genre element is always written, so every production is expected to have a
                // genre.
                writer.WriteStartElement("Genre");
                writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("GenreName", production.Genre.Name);
                writer.WriteEndElement();

                writer.WriteElementStringIfNotEmpty("Writer", production.Creator);

                writer.WriteElementStringIfNotEmpty("Text1", production.L10);
                writer.WriteElementStringIfNotEmpty("Text2", production.L20);
                writer.WriteElementStringIfNotEmpty("Text3", production.L30);
                writer.WriteElementStringIfNotEmpty("Text4", production.L40);
                writer.WriteElementStringIfNotEmpty("Text5", production.L50);
                writer.WriteElementStringIfNotEmpty("Text6", production.L60);

                // Dates not after the start of BaseDatePeriod are treated as unset, and ModifiedAt
                // is then omitted.
                if (production.LastModified > ts_DateTime.BaseDatePeriod.Start)
                {
                    writer.WriteElementStringIfNotEmpty("ModifiedAt", production.LastModified.ToString("yyyy-MM-dd HH:mm"));
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void WriteActivities(XmlWriter writer, ts_DataActivity_C activities, Dictionary<ts_DataActivity, List<CastOrProductionTeamExportModel>> castDict)
        {
            // Count() is used because ts_DataActivity_C is enumerated here through LINQ. Progress
            // then follows the same pattern as productions.
            int count = activities.Count();
            int index = 0;
            ReportProgress(index, count, null);

            writer.WriteStartElement("Performances");
            foreach (ts_DataActivity activity in activities)
            {
                ReportProgress(++index, count, null);

                writer.WriteStartElement("Performance");

                writer.WriteAttributeString("PerformanceId", activity.ActivityId.ToString(CultureInfo.InvariantCulture));

                writer.WriteAttributeString("Date", activity.Date.ToString("yyyy-MM-dd"));
                writer.WriteAttributeString("Start-Time", activity.Start.ToString("HH:mm"));
                writer.WriteAttributeString("End-Time", activity.End.ToString("HH:mm"));
                // The external id attribute appears only when the value is non-empty.
                if (!string.IsNullOrEmpty(activity.ExterneSpielplanID))
                {
                    writer.WriteAttributeString("ExternalPerformanceId", activity.ExterneSpielplanID);
                }
                writer.WriteAttributeString("Title", activity.OriginalTitle);

                writer.WriteElementStringIfNotEmpty("ProductionId", activity.ProductionId.ToString(CultureInfo.InvariantCulture));

                writer.WriteStartElement("Stage");
                writer.WriteAttributeString("StageId", activity.LocationId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("StageName", activity.Stage.Name);
                writer.WriteEndElement();

                writer.WriteElementStringIfNotEmpty("PlanningStatus", activity.ActivityStatus.Status.ToString());

                writer.WriteStartElement("EventType");
                writer.WriteAttributeString("EventTypeId", activity.ActivityTypeId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("EventTypeName", activity.ActivityType.Name);
                writer.WriteElementStringIfNotEmpty("EventTypePublishName", activity.ActivityType.PrintName);
                // Boolean values are written with bool.ToString(), so they appear as "True" or
                // "False".
                writer.WriteElementStringIfNotEmpty("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString());
                writer.WriteEndElement();

                writer.WriteElementStringIfNotEmpty("IsBookable", activity.PublishVK.ToString());
                writer.WriteElementStringIfNotEmpty("IsPublished", activity.PublishWeb.ToString());

                // Booking status is optional. Both the details and the sale state must be present,
                // otherwise the element is omitted.
                if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
                {
                    writer.WriteStartElement("BookingStatus");
                    writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
                    writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
                    writer.WriteEndElement();
                }

                if (activity.EffectivPriceCategory != null)
                {
                    writer.WriteStartElement("PriceCategory");
                    writer.WriteAttributeString("PriceCategoryId", activity.EffectivPriceCategory.PriceCategoryId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("PriceCategoryCode", activity.EffectivPriceCategory.ShortName);
                    writer.WriteEndElement();
                }

                if (activity.Subscriptions.Count > 0)
                {
                    writer.WriteStartElement("Subscriptions");
                    // All subscription names are joined into one attribute, for example "A, B" for
                    // two subscriptions, and each one also gets its own child element.
                    writer.WriteAttributeString("SubscriptionNames", activity.Subscriptions.JoinToString(", ", aa => aa.Subscription.Name));

                    foreach (ts_DataActivitySubscription subscription in activity.Subscriptions)
                    {
                        writer.WriteStartElement("Subscription");
                        writer.WriteAttributeString("SubscriptionId", subscription.zuAboNr.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("SubscriptionName", subscription.Subscription.Name);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                ts_DataPressetext pressetext = activity.Pressetext;

                // Press-text fields are written directly into Performance, with the same element
                // names as in a Production. They are skipped when the text is flagged as not for
                // the press or is empty.
                if (!pressetext.NotInPress && !pressetext.IsEmpty())
                {
                    writer.WriteElementStringIfNotEmpty("Title", pressetext.OriginalTitle);
                    writer.WriteElementStringIfNotEmpty("Writer", pressetext.Creator);
                    writer.WriteElementStringIfNotEmpty("Text1", pressetext.L10);
                    writer.WriteElementStringIfNotEmpty("Text2", pressetext.L20);
                    writer.WriteElementStringIfNotEmpty("Text3", pressetext.L30);
                    writer.WriteElementStringIfNotEmpty("Text4", pressetext.L40);
                    writer.WriteElementStringIfNotEmpty("Text5", pressetext.L50);
                    writer.WriteElementStringIfNotEmpty("Text6", pressetext.L60);

                }
                List<CastOrProductionTeamExportModel> castLst;
                // Activities outside CastExportPeriod, or without cast, have no entry here and get
                // no Cast elements.
                if (castDict.TryGetValue(activity, out castLst))
                {
                    // Cast is written in ascending CastOrderIndex.
                    foreach (var cast in castLst.OrderBy(n => n.CastOrderIndex)) WriteCast(writer, cast);
                }
                if (activity.LastModified > ts_DateTime.BaseDatePeriod.Start)
                {
                    writer.WriteElementStringIfNotEmpty("ModifiedAt", activity.LastModified.ToString("yyyy-MM-dd HH:mm"));
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void WriteCast(XmlWriter writer, CastOrProductionTeamExportModel cast)
        {
            // Entries without a role or a person are skipped entirely, so such a person is also
            // not added to the Artists list.
            if (cast.Role == null || cast.Person == null)
                return;
            
            writer.WriteStartElement("Cast");
            writer.WriteAttributeString("Role", cast.Role.RoleExport);
            writer.WriteAttributeString("LeadingTeamId", cast.Role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("IsStarRole", cast.Role.IsStarRole.ToString());
            writer.WriteAttributeString("IsProductionTeam", cast.Role.IsProductionTeam.ToString());
            writer.WriteAttributeString("IsActor", cast.Role.RoleType.IsSoli.ToString());
            writer.WriteAttributeString("Ordernumber", cast.CastOrderIndex.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ArtistId", cast.Person.PersonId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", cast.Person.LastName);
            writer.WriteAttributeString("Firstname", cast.Person.FirstName);

            // Records the person so that WritePersons emits one Artist for each distinct person,
            // however many roles they play.
            if (!m_persIds.Contains(cast.Person))
            {
                m_persIds.Add(cast.Person);
            }
                
            writer.WriteEndElement();
        }

        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            // Loads activities of every base category, leaves out locked ones, and preloads the
            // booking status and subscriptions that WriteActivities reads for each activity.
            var af = new ActivityFilter(period)
                     {
                         BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.All,
                         WithLocked = false,
                         Preload = ActivityFilter.PreLoading.BookingStatus | ActivityFilter.PreLoading.Subscriptions
                     };
           
            return new ts_DataActivity_C(ts_evt.aktConnection, af, null);
        }

        private void WritePersons(XmlWriter writer)
        {
            writer.WriteStartElement("Artists");
            // Artists follow HashSet enumeration order, which is not tied to cast order.
            foreach (ts_DataPerson person in m_persIds)
            {
                writer.WriteStartElement("Artist");

                writer.WriteAttributeString("ArtistId", person.PersonId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Firstname", person.FirstName);
                writer.WriteAttributeString("Name", person.LastName);
                writer.WriteElementStringIfNotEmpty("Salutation", person.DataAnrede.Name);

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static XmlWriter GetNewWriter(string fileName)
        {
            // The target directory is created first, because XmlWriter.Create fails when the
            // folder does not exist.
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
                        
            var set = new XmlWriterSettings { Indent = true, IndentChars = "    " };
            // The caller owns the returned writer and must dispose it. DoExport does so with
            // using.
            return XmlWriter.Create(fileName, set);
        }

        public override IExportFileFormat[] SupportedExportFormats
        {
            // A new single-entry array is returned on each call.
            get { return new IExportFileFormat[] { new JalbenoXmlExportFileFormat() }; }
        }
    }
}
