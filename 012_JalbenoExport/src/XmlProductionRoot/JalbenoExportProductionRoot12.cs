/*
 * Writes one indented XML file for an export period: the settings used, then seasons with their
 * productions, activities, sub-activities, cast and optional tours, then stages, role types and an
 * optional person list. DoExport loads activities, productions, roles and cast up front and stores
 * the cast lookups in instance fields. It then calls the writer methods in document order, and
 * those methods read the fields. Each Write method closes the elements it opens, except WriteRole,
 * whose Role element its callers close. Persons are collected in one shared set, which
 * WriteBasicCast adds to, and later merged with persons flagged for publishing to form the person
 * list. Filter and data settings are stored per export and fall back to fresh defaults when none
 * are stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot
{
    using XmlWriter = XmlWriter;

    [ExportPage(@"Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, SelteLor.Forms", 0)]
    [ExportPage(@"Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, SelteLor.Forms", 10)]
    [ExportPage(@"Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, SelteLor.Forms", 20)]
    [ExportPage(@"Jalbeno.Export.Forms.Forms.ctrlFtpSettings, SelteLor.Forms", 30)]
    public partial class JalbenoExportProductionRoot12 : ActivityExportBase
    {
        /// <summary>
        /// Format name, also written as the Format attribute of the root element.
        /// </summary>
        [LocalizationRequired(false)]
        public override string Name
        {
            get { return "Jalbeno XML"; }
        }

        /// <summary>
        /// Written as the Version attribute of the root element.
        /// </summary>
        public override string Version
        {
            get { return "12.0"; }
        }

        /// <summary>
        /// Appended after FullName in the header comment at the top of the file.
        /// </summary>
        public override string Revision
        {
            get { return "1"; }
        }

        /// <summary>
        /// DoExport reads the user's choice from ExportCastData and stores it in m_withCast.
        /// </summary>
        public override bool SupportsDisablingCastDataExport
        {
            get { return true; }
        }

        /// <summary>
        /// Bit flags combined with |, so a caller can test each filter kind on its own.
        /// </summary>
        public override ExportDataFilters SupportedDataFilters
        {
            get
            {
                return ExportDataFilters.Tour | ExportDataFilters.Persons |
                       ExportDataFilters.ProductionFieldTypes;
            }
        }

        /// <summary>
        /// Read-modify-write: loads the stored settings or defaults, replaces only the filter part
        /// and stores the whole object back, so the data settings stay as they were.
        /// </summary>
        public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
        {
            var exportSettings = export.GetJalbenoExportProductionRootSettings() ?? GetNewExportSettings();

            exportSettings.FilterSettings = filterSettings;

            export.SetJalbenoExportProductionRootSettings(exportSettings);
        }

        public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            // With nothing stored yet this returns the filter part of the defaults from
            // GetNewExportSettings, whose understudy limit is preset.
            return (export.GetJalbenoExportProductionRootSettings() ?? GetNewExportSettings()).FilterSettings;
        }

        /// <summary>
        /// Defaults for an export that has no stored settings. The nested initializer has no new,
        /// so it sets UpToUnderstudyPosition on the FilterSettings object that the settings
        /// constructor already created instead of replacing that object.
        /// </summary>
        private static JalbenoExportProductionRootSettings GetNewExportSettings()
        {
            return new JalbenoExportProductionRootSettings
            {
                FilterSettings =
                           {
                               UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast
                           }
            };
        }

        /// <summary>
        /// Same fallback as LoadExtendedFilterSettings, returning the data settings part instead.
        /// </summary>
        public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            return (export.GetJalbenoExportProductionRootSettings() ?? GetNewExportSettings()).DataSettings;
        }

        /// <summary>
        /// Counterpart of SaveExtendedFilterSettings for the data settings; the stored filter part
        /// is kept.
        /// </summary>
        public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            var exportSettings = export.GetJalbenoExportProductionRootSettings() ?? GetNewExportSettings();

            exportSettings.DataSettings = dataSettings;
            export.SetJalbenoExportProductionRootSettings(exportSettings);
        }

        /// <summary>
        /// Builds the whole file in one pass: loads data, fills the cast lookup fields, then writes
        /// the sections in a fixed order. The result lists only the one XML file, named after the
        /// export and placed in the resolved export path.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // Example: an export named Plan gives Plan.xml inside the resolved export folder.
            var fileName = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

            var exportFiles = new ExportResult
            {
                ExportedFiles = new[] { fileName }
            };

            // The using block disposes the writer, which flushes and closes the file even when a
            // later step throws.
            using (var writer = GetNewWriter(fileName))
            {
                // Must be set before anything is loaded or written, because LoadBasicCast,
                // WriteProductions and WriteActivity all read m_withCast.
                m_withCast = settings.ExportCastData;
                // xml header
                var programInfo = ProgramInformation.FromEntryAssembly();
                // The program version falls back to N/A when no program information is found for
                // the entry assembly.
                writer.WriteComment("Export by Jalbeno v" + (programInfo?.GetVersionString() ?? "N/A") + ", Provider " + FullName + "." + Revision);
                // Root element; it stays open until the WriteEndElement at the end of the using
                // block, so every section is written inside it.
                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                // Local time in the sortable s pattern, date and time joined by T, with no time
                // zone.
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                // Same fallback as the load methods, so an export that was never saved still runs
                // with default filters.
                var exportSettings = settings.GetJalbenoExportProductionRootSettings() ?? GetNewExportSettings();

                // The settings section comes first, right after the root attributes.
                WriteSettings(writer, settings, exportSettings);

                var filter = GetActivityFilter(settings.ExportPeriod, exportSettings.FilterSettings);
                // GetActivityData sets WithSubActivities to false on this filter, so only
                // top-level activities are loaded here.
                var activities = GetActivityData(filter);
                // The same filter object is then switched to the children of the loaded
                // activities; the order matters because GetActivityData changed the flag just
                // before.
                filter.WithSubActivities = true;
                filter.ParentActivities = activities;
                var subActivities = GetSubActivities(filter);

                // Productions referenced by the loaded activities.
                IList<ts_DataProduction> productions = activities.LoadStuecke(true, true, true);

                // With the web publish rule off, filteredProductions is the same list object as
                // productions, so AddRange below adds to it directly; with it on, it is a new
                // filtered list.
                IList<ts_DataProduction> filteredProductions = (exportSettings.FilterSettings.EvaluateProductionPublishInWeb
                    ? productions.Where(n => n.WebPublishProduction).ToList()
                    : productions);
                // Adds productions of seasons that include the export period, so a production can
                // be listed for its season even without activities in the period.
                filteredProductions.AddRange(GetSeasonProductions(settings, filteredProductions, exportSettings));
                productions = filteredProductions;

                HashSet<ts_DataPerson> persons;

                IList<ts_DataTour> tours;
                // Roles and cast are queried only with cast export on; otherwise only the roles
                // lookup is reset to empty.
                if (m_withCast)
                {
                    // Null means roles are not restricted by owner group.
                    var ownerGroups = exportSettings.FilterSettings.UseRoleOwnerGroupsFilter
                        ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.RoleOwnerGroups).ToList()
                        : null;

                    // With cast publish evaluation on, only productions that publish soloists or
                    // team are used to pick roles.
                    var publishedProductions = exportSettings.FilterSettings.EvaluateProductionPublishCast
                        ? productions.Where(n => n.WebPublishSoli || n.WebPublishTeam).ToList()
                        : productions;

                    // Public roles of the chosen productions, restricted to the owner groups when
                    // given.
                    IList<ts_DataRole> roles = new ts_DataRole_C(ts_evt.aktConnection, new RoleFilter
                    {
                        Productions = publishedProductions,
                        OnlyPublic = true,
                        Owners = ownerGroups
                    });

                    // Each role must also match its own production's flag: soloist roles need
                    // WebPublishSoli, all others need WebPublishTeam. Example: a production with
                    // only WebPublishSoli set keeps its soloist roles and drops the rest.
                    if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
                    {
                        roles = roles.Where(n => (n.Production.WebPublishTeam && !n.RoleType.IsSoli) ||
                                                 (n.Production.WebPublishSoli && n.RoleType.IsSoli)).ToList();
                    }

                    // Top-level and sub-activities together, narrowed to the cast export period,
                    // which is separate from the activity export period.
                    var activitiesForPeriod = activities.Union(subActivities.SelectMany(n => n.Value))
                                                        .Where(m => settings.CastExportPeriod.ContainsDate(m.Date,
                                                                   false));

                    // Published cast of those activities for non-team roles only; team roles reach
                    // the file through the basic cast in WriteProductionPart.
                    var casts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(activitiesForPeriod)
                    {
                        OnlyPublished = true,
                        Roles = roles.Where(n => !n.IsProductionTeam)
                    });
                    // LoadPersons is called on the whole collection before it is split into
                    // per-activity lists.
                    casts.LoadPersons();

                    // The same soloist and team rule as for roles, applied again to each cast
                    // entry through its role.
                    if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
                    {
                        // ToLookup then ToDictionary gives one list per activity id; activities
                        // without cast have no key, which WriteActivity handles.
                        m_castsByActivityId = casts
                                             .Where(
                                                    c =>
                                                    (c.Role.Production.WebPublishTeam &&
                                                     !c.Role.RoleType.IsSoli) ||
                                                    (c.Role.Production.WebPublishSoli && c.Role.RoleType.IsSoli))
                                             .ToLookup(n => n.ActivityId).ToDictionary(n => n.Key, n => n.ToList());
                    }
                    else
                    {
                        m_castsByActivityId =
                            casts.ToLookup(n => n.ActivityId).ToDictionary(n => n.Key, n => n.ToList());
                    }

                    // Roles per production id, used by LoadBasicCast for its query and by
                    // WriteProductionPart for the team and default cast lists.
                    m_rolesByProductionId =
                        roles.GroupBy(n => n.ProductionId).ToDictionary(n => n.Key, n => n.ToList());
                }
                else
                {
                    // Empty lookup, so WriteProductionPart finds no roles and LoadBasicCast has no
                    // roles to query.
                    m_rolesByProductionId = new Dictionary<int, List<ts_DataRole>>();
                }

                // Person data
                persons = new HashSet<ts_DataPerson>();

                // Tours are loaded only when tour data is exported; the empty list keeps tours out
                // of the progress total.
                if (exportSettings.DataSettings.ExportTourData)
                {
                    tours = LoadTours(settings, exportSettings);
                }
                else
                {
                    tours = new List<ts_DataTour>();
                }

                // Distinct stages of all loaded activities, for the top-level Stages section.
                var stages = LoadStages(activities, subActivities);

                // Must run before the person list, because writing the default casts fills
                // persons.
                WriteSeasons(writer, productions, activities, subActivities, settings, tours, exportSettings, persons);
                WriteStages(writer, stages);
                // Every role type from the master data cache, whether or not an exported role uses
                // it.
                WriteRoleTypes(writer, ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>());

                // Runs after WriteSeasons, so persons already holds everyone added while the
                // default casts were written.
                if (exportSettings.DataSettings.ExportPersonList)
                {
                    // OrderBy buffers the whole sequence, so the person query inside
                    // LoadPersonData runs once, here, before any Person element is written.
                    WritePersons(writer, LoadPersonData(persons).OrderBy(n => n.Person.KeyName));
                }

                // Closes the root element opened at the start.
                writer.WriteEndElement();
            }
            return exportFiles;
        }

        /// <summary>
        /// Finds productions of the seasons that include the export period. Returns an empty list
        /// when no season includes the period; otherwise the found productions, with cost units and
        /// time flows loaded.
        /// </summary>
        private static IList<ts_DataProduction> GetSeasonProductions(IPlanExport settings, IList<ts_DataProduction> productions, JalbenoExportProductionRootSettings exportSettings)
        {
            var overlappingSeasons = ts_DataSeason_C.GetIncludingSeasons(DatePeriod.GetDatePeriodFromDateTimePeriod(settings.ExportPeriod)).ToList();

            if (overlappingSeasons.Count <= 0)
            {
                return new List<ts_DataProduction>(0);
            }

            // The filter excludes the child production ids of every part of the productions
            // already chosen, sets NoRehearsalSeason and passes on the web publish flag, so the
            // same publish rule applies as in DoExport.
            var productionOverlap = new ProductionFilter
            {
                Seasons = overlappingSeasons,
                ExcludeProductionIds = productions.SelectMany(n => n.ProductionParts).JoinIdString(n => n.ChildProductionId),
                NoRehearsalSeason = true,
                FilterByPublishInWeb = exportSettings.FilterSettings.EvaluateProductionPublishInWeb
            };

            // Owner groups narrow the result only when that filter is switched on.
            if (exportSettings.FilterSettings.UseOwnerGroupsFilter)
            {
                productionOverlap.OwnerGroups = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.OwnerGroups);
            }

            // Runs the query on the current connection; cost units and time flows are loaded onto
            // the result because WriteCostUnits and WriteProductionPart read them later.
            var productionsInOverlappingSeasons = new ts_DataProduction_C(ts_evt.aktConnection, productionOverlap);
            productionsInOverlappingSeasons.LoadCostUnits();
            productionsInOverlappingSeasons.LoadTimeFlows();

            return productionsInOverlappingSeasons;
        }

        /// <summary>
        /// Wrapper passed from LoadPersonData to WritePersons, holding one person that the
        /// annotations mark as not null.
        /// </summary>
        private class PersonData
        {
            public PersonData([NotNull] ts_DataPerson person){
                Person = person;
            }

            [NotNull]
            public ts_DataPerson Person { get; set; }
        }

        /// <summary>
        /// Lazy iterator: nothing is queried until the sequence is enumerated. Yields the persons
        /// collected while writing plus active persons that have data in the publish field.
        /// </summary>
        private IEnumerable<PersonData> LoadPersonData(IEnumerable<ts_DataPerson> persons)
        {
            // Field data of the publish field; the person ids in it select the extra persons.
            var publishCategories = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());

            // Only active persons are loaded, with communication data preloaded.
            var personData = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(publishCategories.JoinIdString(n => n.PersonId))
            {
                ActiveInactiveFilter = FilterActiveInactivePersons.Active,
                PreLoading = PersonPreload.Communication
            });

            // Union drops persons already yielded, using ts_DataPerson equality, so a person found
            // in the cast and also flagged for publishing appears once.
            foreach (var person in persons.Union(personData))
            {
                yield return new PersonData(person);
            }
        }

        /// <summary>
        /// Stages of top-level activities first, then those of sub-activities; Union removes
        /// repeats and keeps the order of first appearance.
        /// </summary>
        private static List<ts_DataLocation> LoadStages(ts_DataActivity_C activities,
                                                        IDictionary<ts_DataActivity, List<ts_DataActivity>>
                                                            subactivities)
        {
            return activities.Select(a => a.Stage).Union(subactivities.SelectMany(
                                                                                  sa => sa.Value.Select(a => a.Stage)))
                             .ToList();
        }

        /// <summary>
        /// Returns an empty list when tour data is off, so callers get no query in that case.
        /// Otherwise it loads tours between the start and end of the export period.
        /// </summary>
        private static IList<ts_DataTour> LoadTours(IPlanExport settings, JalbenoExportProductionRootSettings exportSettings)
        {
            if (!exportSettings.DataSettings.ExportTourData)
            {
                return new List<ts_DataTour>(0);
            }

            var tourFilter = new TourFilter
            {
                Start = settings.ExportPeriod.Start,
                End = settings.ExportPeriod.End
            };

            return new ts_DataTour_C(ts_evt.aktConnection, tourFilter);
        }

        /// <summary>
        /// Top-level Stages section, written in the extended form with sort, seats and address,
        /// unlike the short stage elements inside activities and settings.
        /// </summary>
        private void WriteStages([NotNull]XmlWriter writer, [NotNull]IList<ts_DataLocation> stages)
        {
            writer.WriteStartElement("Stages");
            foreach (var stage in stages)
            {
                WriteStageElement(writer, stage, true);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The ProjectsFestivals wrapper is written even when the production belongs to no set, so
        /// it can be empty.
        /// </summary>
        private void WriteProductionSets([NotNull]System.Xml.XmlWriter writer, [NotNull]IList<ts_DataProductionSetItem> productionSetItems)
        {
            writer.WriteStartElement("ProjectsFestivals");

            foreach (var productionSetItem in productionSetItems)
            {
                WriteProductionSet(writer, productionSetItem.ProductionSet);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// One RoleType element per role type, in the order of the given list.
        /// </summary>
        private void WriteRoleTypes(XmlWriter writer, IList<ts_DataRoleType> roleTypes)
        {
            writer.WriteStartElement("RoleTypes");

            foreach (var roleType in roleTypes)
            {
                WriteRoleTypeElement(writer, roleType);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// The wrapper element name is lower-case persons, unlike the other section names.
        /// </summary>
        private void WritePersons([NotNull]XmlWriter writer, [NotNull]IEnumerable<PersonData> persons)
        {
            writer.WriteStartElement("persons");

            foreach (var person in persons)
            {
                WritePersonElement(writer, person);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads sub-activities with the filter prepared in DoExport and groups them by their
        /// parent activity object. WriteSubActivities later looks children up with the activity
        /// itself as key, so matching relies on ts_DataActivity equality between this load and the
        /// top-level load.
        /// </summary>
        private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
        {
            var baseActivities = new ts_DataActivity_C(ts_evt.aktConnection, filter);
            var parentActivities = baseActivities.GroupBy(a => a.ParentActivity);
            return parentActivities.ToDictionary(a => a.Key, a => a.ToList());
        }

        /// <summary>
        /// Echoes the settings of this run into an ExportSettings element, so a reader can see
        /// which periods and filters produced the file.
        /// </summary>
        private static void WriteSettings(
            XmlWriter writer, 
            IPlanExport settings,
            JalbenoExportProductionRootSettings exportSettings)
        {
            writer.WriteStartElement("ExportSettings");

            writer.WriteStartElement("ActivitiesExportPeriod");
            // Dates only, as yyyy-MM-dd in invariant culture.
            writer.WriteAttributeString("Start", settings.ExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("End", settings.ExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            // Boolean.ToString gives True or False, and ToLower turns that into true or false.
            writer.WriteElementString("WithCast", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());

            // The cast period and the understudy limit are written only with cast export on.
            if (settings.ExportCastData)
            {
                writer.WriteStartElement("CastExportPeriod");
                writer.WriteAttributeString("Start", settings.CastExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("End", settings.CastExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                // A null limit is written as the text No limit.
                writer.WriteElementString("UpToUnderstudyPosition", exportSettings.FilterSettings.UpToUnderstudyPosition?.ToString(CultureInfo.InvariantCulture) ?? "No limit");
            }

            // Filter elements go directly inside ExportSettings, after the periods.
            WriteExtendedFilterSettings(writer, exportSettings.FilterSettings);
            WriteExportDataSettings(writer, exportSettings.DataSettings);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only true flags produce an element; a missing element means the option was off.
        /// </summary>
        private static void WriteExportDataSettings(XmlWriter writer, ExportDataSettings dateSettings)
        {
            if (dateSettings.ExportTourData)
            {
                writer.WriteElementString("ExportTourData", "true");
            }

            if (dateSettings.ExportPersonList)
            {
                writer.WriteElementString("ExportPersonList", "true");
            }
        }
        
        /// <summary>
        /// Writes each extended filter only when it is switched on. Stages and activity statuses
        /// are stored by name and resolved to objects before writing; owner groups are stored by
        /// key.
        /// </summary>
        private static void WriteExtendedFilterSettings(XmlWriter writer, ExtendedFilterSettings extendedFilterSettings)
        {
            if (extendedFilterSettings.UseStagesFilter)
            {
                // This Stages element sits inside ExportSettings and uses the short stage form; it
                // is separate from the top-level Stages section.
                writer.WriteStartElement("Stages");

                foreach (var stage in TreeViewHelper.GetStagesByNames(extendedFilterSettings.Stages))
                {
                    WriteStageElement(writer, stage);
                }

                writer.WriteEndElement();
            }

            if (extendedFilterSettings.UseActivityStatusFilter)
            {
                writer.WriteStartElement("ActivityStatuses");

                foreach (var activityStatus in TreeViewHelper.GetActivityStatusByNames(extendedFilterSettings.ActivityStatusNames))
                {
                    WriteActivityStatusElement(writer, activityStatus);
                }

                writer.WriteEndElement();
            }

            if (extendedFilterSettings.UseActivityCategoriesFilter)
            {
                // Categories are written as a single element holding the caption text from
                // TreeViewHelper.
                writer.WriteElementString("ActivityCategories", 
                    TreeViewHelper.GetActivityTypesCaptions(extendedFilterSettings.ActivityCategories));
            }

            if (extendedFilterSettings.UseOwnerGroupsFilter)
            {
                writer.WriteStartElement("OwnerGroups");

                foreach (var ownerGroup in ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedFilterSettings.OwnerGroups))
                {
                    WriteOwnerGroupElement(writer, ownerGroup);
                }

                writer.WriteEndElement();
            }

            // As with the data settings, each evaluation flag is written only when set, and always
            // with the value true.
            if (extendedFilterSettings.EvaluateActivityNotInPress)
            {
                writer.WriteElementString("EvaluateActivityNotInPress", 
                    true.ToString(CultureInfo.InvariantCulture).ToLower());
            }
            if (extendedFilterSettings.EvaluateActivityPublishInSale)
            {
                writer.WriteElementString("EvaluateActivityPublishInSale",
                    true.ToString(CultureInfo.InvariantCulture).ToLower());
            }
            if (extendedFilterSettings.EvaluateActivityPublishInWeb)
            {
                writer.WriteElementString("EvaluateActivityPublishInWeb",
                    true.ToString(CultureInfo.InvariantCulture).ToLower());
            }
            if (extendedFilterSettings.EvaluateProductionPublishCast)
            {
                writer.WriteElementString("EvaluateProductionPublishCast",
                    true.ToString(CultureInfo.InvariantCulture).ToLower());
            }
            if (extendedFilterSettings.EvaluateProductionPublishInWeb)
            {
                writer.WriteElementString("EvaluateProductionPublishInWeb",
                    true.ToString(CultureInfo.InvariantCulture).ToLower());
            }
        }

        /// <summary>
        /// Used for the owner group filter in the settings and for a tour's owner group.
        /// </summary>
        private static void WriteOwnerGroupElement(XmlWriter writer, ts_DataOwnerGroup group)
        {
            writer.WriteStartElement("OwnerGroup");
            writer.WriteAttributeString("OwnerGroupId", group.OwnerGroupId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("OwnerGroupName", group.Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Used both in the settings section and for the status of each activity.
        /// </summary>
        private static void WriteActivityStatusElement(XmlWriter writer, ts_DataActivityStatus activityStatus)
        {
            writer.WriteStartElement("ActivityStatus");
            writer.WriteAttributeString("ActivityStatusId", activityStatus.ActivityStatusId.ToString());
            writer.WriteAttributeString("ActivityStatusName", activityStatus.Name);
            writer.WriteAttributeString("ActivityStatusTypeName", activityStatus.Status.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Season element per season overlapping the export period, each with its
        /// productions and, when enabled, its tours. The progress counter is passed through
        /// WriteProductions and WriteTours, which each return the updated value. Example: 4
        /// productions and 2 tours give a total of 6, and each written production or tour moves the
        /// counter by one.
        /// </summary>
        private void WriteSeasons(XmlWriter writer, IList<ts_DataProduction> productions, IList<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings, IList<ts_DataTour> tours, JalbenoExportProductionRootSettings exportSettings, HashSet<ts_DataPerson> persons)
        {
            var total = productions.Count + tours.Count;
            var totalSoFar = 0;

            ReportProgress(totalSoFar, total, null);

            // Loaded here because it needs m_rolesByProductionId, which DoExport fills before this
            // call; WriteProductionPart reads the result.
            m_basicCastByRoleId = LoadBasicCast(settings, exportSettings.FilterSettings);

            writer.WriteStartElement("Seasons");

            // A production or tour that belongs to several seasons is written under each of them.
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
            {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);

                var dataSettings = exportSettings.DataSettings;

                totalSoFar = WriteProductions(writer, productions, activities, subactivities, season, totalSoFar, total, dataSettings, persons);

                // Tours follow the productions of the same season.
                if (dataSettings.ExportTourData)
                {
                    totalSoFar = WriteTours(writer, tours, season, totalSoFar, total);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Tours whose period overlaps the season; a tour spanning two seasons appears in both.
        /// </summary>
        private int WriteTours(XmlWriter writer, IList<ts_DataTour> tours, ts_DataSeason season, int totalSoFar, int total)
        {
            writer.WriteStartElement("Tours");

            foreach (var tour in tours.Where(t => t.Period.OverlapsWith(season.Period)))
            {
                ReportProgress(++totalSoFar, total, null);
                WriteTour(writer, tour);
            }
            writer.WriteEndElement();

            return totalSoFar;
        }

        /// <summary>
        /// Writes one tour with dates, optional times, type, status, cost unit, host, owner group
        /// and change time.
        /// </summary>
        private void WriteTour(XmlWriter writer, [NotNull] ts_DataTour tour)
        {
            writer.WriteStartElement("Tour");

            writer.WriteAttributeString("TourId", tour.TourId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Title", tour.Title);
            writer.WriteAttributeString("DepartureDate", tour.StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            // A missing time gives an empty attribute rather than no attribute; times use 24-hour
            // HH:mm.
            writer.WriteAttributeString("DepartureTime", (tour.StartTime != null) ? tour.StartTime.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : string.Empty);
            writer.WriteAttributeString("ReturnDate", tour.EndDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ReturnTime", (tour.EndTime != null) ? tour.EndTime.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : string.Empty);

            writer.WriteElementStringIfNotEmpty("Description", tour.Description);
            writer.WriteElementStringIfNotEmpty("Note", tour.Note);

            WriteTourType(writer, tour);
            WriteTourStatus(writer, tour);

            // Tour cost units leave out the bookable period.
            WriteCostUnitElement(writer, tour.CostUnit, false);
            WriteTourHost(writer, tour.Contact);
            WriteOwnerGroupElement(writer, tour.OwnerGroup);

            // Same sortable s pattern as the CreatedOn attribute of the root element.
            writer.WriteElementStringIfNotEmpty("ModifiedOn", tour.LastModified.ToString("s", CultureInfo.InvariantCulture));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses the D and G format strings; for an enum these give the numeric value and the member
        /// name.
        /// </summary>
        private void WriteTourType(XmlWriter writer, ts_DataTour tour)
        {
            writer.WriteStartElement("TourType");
            writer.WriteAttributeString("TourTypeId", tour.TourType.ToString("D"));
            writer.WriteAttributeString("Name", tour.TourType.ToString("G"));
            writer.WriteEndElement();
        }

        /// <summary>
        /// TourHost is always written; with no contact person it stays an empty element.
        /// </summary>
        private void WriteTourHost(XmlWriter writer, ts_DataPerson host)
        {
            writer.WriteStartElement("TourHost");
            if (host != null)
            {
                writer.WriteAttributeString("TourHostId", host.PersonId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Name", host.Fullname);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// TourStatus is always written; its attributes appear only when the tour has a status.
        /// </summary>
        private static void WriteTourStatus(XmlWriter writer, ts_DataTour tour)
        {
            writer.WriteStartElement("TourStatus");
            if (tour.Status != null)
            {
                writer.WriteAttributeString("TourStatusId", tour.Status.TourStatusId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("TourStatusName", tour.Status.Name);
                writer.WriteAttributeString("TourStatusShortName", tour.Status.ShortName);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Builds the basic cast lookup by role id for the roles chosen in DoExport. It is limited
        /// to published entries in seasons overlapping the export period, up to the configured
        /// understudy limit. Without cast it returns an empty lookup, so WriteProductionPart finds
        /// no entries.
        /// </summary>
        private IDictionary<int, List<ts_DataBasicCast>> LoadBasicCast(IPlanExport settings, ExtendedFilterSettings filterSettings)
        {
            if (m_withCast)
            {
                var castExportFilter = new BasicCastFilter
                {
                    Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
                    OnlyPublished = true,
                    Roles = m_rolesByProductionId.SelectMany(n => n.Value),
                    PreLoadPersons = true,
                    BasicCasts = null,
                    UpToUnderstudyPosition = filterSettings.UpToUnderstudyPosition
                };

                var castData = new ts_DataBasicCast_C(ts_evt.aktConnection, castExportFilter);

                // Secret entries are removed before grouping, so they never reach the default cast
                // list.
                return castData.Where(aa => !aa.IsSecret).GroupBy(n => n.RoleId).ToDictionary(n => n.Key, n => n.ToList());
            }
            
            return new Dictionary<int, List<ts_DataBasicCast>>(0);
        }

        /// <summary>
        /// Writes the productions of one season: attributes, genre, part data from
        /// WriteProductionPart, the activities in that season, cost units and project or festival
        /// sets. Returns the progress counter after adding one per written production.
        /// </summary>
        private int WriteProductions(System.Xml.XmlWriter writer, IList<ts_DataProduction> productions, IList<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, ts_DataSeason season, int totalSoFar, int total, ExportDataSettings dataSettings, HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("Productions");

            // Season membership comes from the production's own Seasons collection, not from
            // activity dates.
            foreach (ts_DataProduction production in productions.Where(n => n.Seasons.Contains(season)))
            {
                ReportProgress(++totalSoFar, total, null);

                writer.WriteStartElement("Production");
                writer.WriteAttributeString("ProductionId", production.ProductionId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Title", production.OriginalTitle);
                // Booleans are written in lower case; IsInactive is added only when it is true.
                writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString(CultureInfo.InvariantCulture).ToLower());
                if (production.Abgespielt)
                {
                    writer.WriteAttributeString("IsInactive", production.Abgespielt.ToString(CultureInfo.InvariantCulture).ToLower());
                }
                // The default duration is exported only for productions that publish their end
                // time, written as hours and minutes.
                if (production.PublicEndTime)
                {
                    writer.WriteAttributeString("DefaultPerformanceDuration", production.DefaultPerformanceDuration.ToString("HH:mm", CultureInfo.InvariantCulture));
                }

                writer.WriteStartElement("Genre");
                writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("GenreName", production.Genre.Name);
                writer.WriteEndElement();

                // Language, description or field data, cast lists and time flows come from
                // WriteProductionPart, which also writes child productions.
                WriteProductionPart(writer, production, season, withCast: m_withCast, persons: persons, dataSettings: dataSettings);

                // Activities of this production whose date falls inside the season, so each season
                // shows only its own dates.
                var activitiesInProduction = activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false));

                WriteActivities(writer, activitiesInProduction, subactivities, dataSettings, persons);
                WriteCostUnits(writer, production);
                WriteProductionSets(writer, production.ProductionSetItems);

                // Uses the change time over the whole production rather than the production record
                // alone.
                writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s", CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            } 

            writer.WriteEndElement();
            return totalSoFar;
        }

        /// <summary>
        /// No CostUnits element is written when the production has none.
        /// </summary>
        private void WriteCostUnits(XmlWriter writer, ts_DataProduction production)
        {
            if (production.CostUnits.Count == 0)
            {
                return;
            }
            writer.WriteStartElement("CostUnits");
            foreach (var costUnit in production.CostUnits.Select(n => n.CostUnit))
            {
                WriteCostUnitElement(writer, costUnit, true);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a cost unit; each bookable date is added only when addBookablePeriod is true and
        /// that date is set. The quoted dashes give the same yyyy-MM-dd text as the other dates.
        /// </summary>
        private static void WriteCostUnitElement(XmlWriter writer, ts_DataCostUnit costUnit, bool addBookablePeriod = true)
        {
            writer.WriteStartElement("CostUnit");
            writer.WriteAttributeString("CostUnitId", costUnit.CostUnitId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Number", costUnit.Number);
            writer.WriteAttributeString("Description", costUnit.Description);
            if (addBookablePeriod)
            {
                if (costUnit.BookableFrom.HasValue)
                {
                    writer.WriteAttributeString("BookableFrom", costUnit.BookableFrom.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
                }
                if (costUnit.BookableTo.HasValue)
                {
                    writer.WriteAttributeString("BookableTo", costUnit.BookableTo.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the descriptive parts of a production and calls itself for child productions
        /// found in the time flow. It reads m_rolesByProductionId and m_basicCastByRoleId, so both
        /// must be filled before the first call.
        /// </summary>
        private void WriteProductionPart(System.Xml.XmlWriter writer, ts_DataProduction production, ts_DataSeason season, bool withCast, HashSet<ts_DataPerson> persons, ExportDataSettings dataSettings)
        {
            List<ts_DataRole> roles;
            // A production without roles still gets empty cast list elements when cast is on.
            if (!m_rolesByProductionId.TryGetValue(production.ProductionId, out roles))
            {
                roles = new List<ts_DataRole>(
                                              0);
            }

            // Basic cast entries of all roles of this production whose period overlaps the season;
            // GetOrDefault gives an empty list for roles without entries.
            var basicCastsForPeriod =
                roles.SelectMany(
                                 n =>
                                 m_basicCastByRoleId.GetOrDefault(n.RoleId, new List<ts_DataBasicCast>(0))
                                                    .Where(nn => nn.Period.OverlapsWith(season.Period))).ToList();

            writer.WriteElementStringIfNotEmpty("Language", production.Language);
            writer.WriteElementStringIfNotEmpty("Writer", production.Creator);

            // Production field data replaces the plain description when field types are exported.
            if (dataSettings.ExportProductionFieldTypes)
            {
                WriteProductionFieldData(writer, production, dataSettings.ProductionFieldTypesExportFilter);
            }
            else
            {
                writer.WriteElementStringIfNotEmpty("Description", production.Description);
            }

            if (withCast)
            {
                writer.WriteStartElement("ProductionTeamCastList");
                // Groups team entries by role and orders each role's entries by group position,
                // then understudy position, then id. The output order comes from the roles list
                // below, because the dictionary is only used for lookups.
                var teamCast = basicCastsForPeriod.Where(n => n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(n => n.Key.Pos).ThenBy(n => n.Key.RoleId).ToDictionary(n => n.Key, g => g.OrderBy(gs => gs.GroupPosition).ThenBy(gs => gs.UnderstudyPosition).ThenBy(gs => gs.BasicCastId).ToList());
                foreach (var role in roles.Where(r => r.IsProductionTeam))
                {
                    List<ts_DataBasicCast> castEntries;
                    // On a miss TryGetValue sets castEntries to null; WriteProductionTeam accepts
                    // null and writes the role without persons.
                    teamCast.TryGetValue(role, out castEntries);
                    WriteProductionTeam(writer, role, castEntries, persons);
                }
                writer.WriteEndElement();

                writer.WriteStartElement("DefaultCastList");
                // Same grouping and ordering as for the team, for all other roles.
                var basicCast = basicCastsForPeriod.Where(n => !n.Role.IsProductionTeam)
                                  .GroupBy(n => n.Role)
                                  .OrderBy(n => n.Key.Pos)
                                  .ThenBy(n => n.Key.RoleId)
                                  .ToDictionary(n => n.Key, g => g.OrderBy(gs => gs.GroupPosition).ThenBy(gs => gs.UnderstudyPosition).ThenBy(gs => gs.BasicCastId).ToList());

                foreach (var role in roles.Where(r => !r.IsProductionTeam))
                {
                    List<ts_DataBasicCast> castEntries;
                    // Same null-on-miss rule; WriteBasicCastAll still writes the role when there
                    // are no entries.
                    basicCast.TryGetValue(role, out castEntries);
                    WriteBasicCastAll(writer, role, castEntries, persons);
                }
                writer.WriteEndElement();
            }

            // Time flow entries ordered by position, leaving out any entry whose child is the
            // production itself, which would make this method call itself for the same production.
            var productionTimeFlows = production.ProductionTimeFlows
                               .Where(n => !n.ChildProductionId.HasValue || n.ChildProductionId.Value != production.ProductionId)
                               .OrderBy(n => n.Position)
                               .ToList();

            // No ProductionTimeFlows element when no entry is left.
            if (productionTimeFlows.Count <= 0)
            {
                return;
            }

            writer.WriteStartElement("ProductionTimeFlows");

            foreach (var productionTimeFlow in productionTimeFlows)
            {
                writer.WriteStartElement("ProductionTimeFlow");
                writer.WriteAttributeString("Position", productionTimeFlow.Position.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("ProductionTimeFlowId", productionTimeFlow.ProductionTimeFlowId.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("Name", productionTimeFlow.NameOrContent);
                writer.WriteElementString("SectionName", productionTimeFlow.SectionName);
                writer.WriteElementString("TimeFlowEntryType", productionTimeFlow.ProductionTimeFlowEntryType.ToString());

                // Duration follows the same PublicEndTime rule as the production's default
                // duration.
                if (production.PublicEndTime)
                {
                    writer.WriteElementString("Duration", productionTimeFlow.Duration.ToString(CultureInfo.InvariantCulture));
                }

                // A child production is written as a nested Production element with its own full
                // part data, one level deeper for each level of nesting.
                if (productionTimeFlow.ChildProduction != null)
                {
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", productionTimeFlow.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("ProductionTitle", productionTimeFlow.ChildProduction.OriginalTitle);
                    WriteProductionPart(writer, productionTimeFlow.ChildProduction, season, withCast: m_withCast, persons: persons, dataSettings: dataSettings);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts line breaks in comment text fields to &lt;br&gt;; other field types keep their
        /// text. Returns an empty string for a null field, and TextValue as it is when that is null
        /// or empty.
        /// </summary>
        [NotNull]
        public static string ConvertLineBreaksByFieldType([CanBeNull]ts_DataPersonFieldData pf)
        {
            if (pf == null)
            {
                return string.Empty;
            }

            var value = pf.TextValue;

            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            if (pf.PersDataCategory.DataType == FieldDataType.TextComments)
            {
                // CRLF is replaced first so it becomes one <br> instead of two. Example: a CRLF b
                // LF c becomes a<br>b<br>c.
                return value.Replace("\r\n", "<br>").Replace("\r", "<br>").Replace("\n", "<br>");
            }

            return value;
        }

        /// <summary>
        /// Writes one element per person field shown on the user data page, named after the field
        /// code with its spaces removed; for example, the code Stage Name gives StageName.
        /// </summary>
        private static void WritePersonFieldData([NotNull]XmlWriter writer, JalbenoExportProductionRoot12.PersonData personData)
        {
            foreach (ts_DataPersonFieldData pf in personData.Person.PersonFieldData)
            {
                if (pf.PersDataCategory.ShowOnPage == ts_DataPersonField.ShowOnPersonFieldPage.UserData)
                {
                    // The known field is fetched again through GetPersonKnownField, converted and
                    // stored in this field's DataValue. The export value below then uses the
                    // converted text, and the loaded object is changed in place.
                    if (pf.PersDataCategory.KnownField == ts_DataPersonField.KnownPersonFields.AddressInformation)
                    {
                        var s = ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.AddressInformation));
                        pf.DataValue = s;
                        
                    }
                    else if (pf.PersDataCategory.KnownField == ts_DataPersonField.KnownPersonFields.Notes)
                    {
                        var s = ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Notes));
                        pf.DataValue = s;
                    }

                    // Spaces are removed because XML element names cannot contain them.
                    writer.WriteElementStringIfNotEmpty(pf.PersDataCategory.Code.Replace(" ", string.Empty), GetPersonFieldDataExportValue(pf));
                }
            }
        }

        /// <summary>
        /// Writes production fields that have no known field. With FieldsFlaggedForExport only
        /// exportable types are kept, and fields with empty display text are skipped. The type code
        /// is used as the element name as it is.
        /// </summary>
        private static void WriteProductionFieldData([NotNull]XmlWriter writer, [NotNull]ts_DataProduction production, ProductionFieldTypesExportFilter filterSettings)
        {
            var productionFieldData = production.ProductionFields.Where(n => !n.ProductionFieldType.KnownField.HasValue);

            if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                productionFieldData = productionFieldData.Where(f => f.ProductionFieldType.IsExportable);
            }

            foreach (var fieldData in productionFieldData.Where(f => !string.IsNullOrEmpty(f.DisplayText)).ToList())
            {
                writer.WriteElementStringIfNotEmpty(fieldData.ProductionFieldType.Code, GetProductionFieldDataExportValue(fieldData));
            }
        }

        /// <summary>
        /// Activity-level fields: flagged mode keeps exportable types, the other mode keeps types
        /// marked InAllActivityFieldExport. Unlike the production version it does not exclude known
        /// fields.
        /// </summary>
        private static void WriteActivityProductionFieldData([NotNull]XmlWriter writer, [NotNull]ts_DataActivity activity, ProductionFieldTypesExportFilter filterSettings)
        {
            IEnumerable<ts_DataActivityProductionFieldData> productionFieldData;
            if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                productionFieldData = activity.ActivityProductionFields.Where(f => f.ProductionFieldType.IsExportable);
            }
            else
            {
                productionFieldData =
                    activity.ActivityProductionFields.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
            }
            productionFieldData = productionFieldData.Where(f => !string.IsNullOrEmpty(f.DisplayText));

            foreach (var fieldData in productionFieldData)
            {
                writer.WriteElementStringIfNotEmpty(fieldData.ProductionFieldType.Code, GetProductionFieldDataExportValue(fieldData));
            }
        }

        /// <summary>
        /// Turns a person field value into invariant text by its data type; a null value gives an
        /// empty string and an unhandled type throws.
        /// </summary>
        private static string GetPersonFieldDataExportValue([NotNull]ts_DataPersonFieldData fieldData)
        {
            if (fieldData.DataValue == null)
            {
                return string.Empty;
            }

            switch (fieldData.PersDataCategory.DataType)
            {
                case FieldDataType.Text:
                case FieldDataType.TextMultiline:
                case FieldDataType.TextBrief:
                case FieldDataType.HyperLink:
                case FieldDataType.TextComments:
                    return (string)fieldData.DataValue;

                case FieldDataType.MultipleChoice:
                    // Choices are joined with a comma and a space, so two choices A and B give A,
                    // B.
                    return ((string[]) fieldData.DataValue).JoinToString(", ", n => n);

                case FieldDataType.Integer:
                    return fieldData.DataValue.ToString();

                case FieldDataType.Decimal:
                    // F with invariant culture gives two decimals and a dot: 3.14159 gives 3.14,
                    // and 2 gives 2.00.
                    return ((double)fieldData.DataValue).ToString("F", CultureInfo.InvariantCulture);

                case FieldDataType.Boolean:
                    return ((bool)fieldData.DataValue).ToString(CultureInfo.InvariantCulture).ToLower();

                case FieldDataType.Date:
                    // Date only; the time part is dropped.
                    return ((DateTime)fieldData.DataValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                default:
                    // Throws for any data type not handled above.
                    throw UnexpectedEnumValueException.Build(fieldData.PersDataCategory.DataType);
            }
        }

        /// <summary>
        /// Same mapping as GetPersonFieldDataExportValue, but reads the type from
        /// ProductionFieldType; used for both production and activity field data.
        /// </summary>
        private static string GetProductionFieldDataExportValue([NotNull]IProductionFieldData fieldData)
        {
            if (fieldData.DataValue == null)
            {
                return string.Empty;
            }

            switch (fieldData.ProductionFieldType.DataType)
            {
                case FieldDataType.Text:
                case FieldDataType.TextMultiline:
                case FieldDataType.TextBrief:
                case FieldDataType.HyperLink:
                case FieldDataType.TextComments:
                    return (string) fieldData.DataValue;
                    
                case FieldDataType.MultipleChoice:
                    return ((string[]) fieldData.DataValue).JoinToString(", ", n => n);

                case FieldDataType.Integer:
                    return fieldData.DataValue.ToString();

                case FieldDataType.Decimal:
                    return ((double) fieldData.DataValue).ToString("F", CultureInfo.InvariantCulture);

                case FieldDataType.Boolean:
                    return ((bool) fieldData.DataValue).ToString(CultureInfo.InvariantCulture).ToLower();

                case FieldDataType.Date:
                    return ((DateTime) fieldData.DataValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                default:
                    throw UnexpectedEnumValueException.Build(fieldData.ProductionFieldType.DataType);
            }
        }

        /// <summary>
        /// Writes the Activities wrapper even when no activity matches; null entries are skipped.
        /// </summary>
        private void WriteActivities([NotNull]XmlWriter writer, [NotNull]IEnumerable<ts_DataActivity> activities, [CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, ExportDataSettings dataSettings, HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("Activities");


            var validActivites = activities.Where(activity => activity != null);

            foreach (ts_DataActivity activity in validActivites)
            {
                WriteActivity(writer, activity, subactivities, dataSettings, persons);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses the PrintStart known field when it holds a bool, otherwise the activity's
        /// PrintStartTime; either way the text is lower case.
        /// </summary>
        private static string GetPrintStart(ts_DataActivity activity)
        {
            object exportValue = activity.GetKnownFieldDataValue(ts_DataProductionFieldTypes.KnownFields.PrintStart);
            if (exportValue is bool)
            {
                bool exportValueBool = (bool) exportValue;
                return exportValueBool.ToString(CultureInfo.InvariantCulture).ToLower();
            }

            return activity.PrintStartTime.ToString(CultureInfo.InvariantCulture).ToLower();
        }

        /// <summary>
        /// Same rule for the end, using the PrintEnd field and PrintEndTime.
        /// </summary>
        private static string GetPrintEnd(ts_DataActivity activity)
        {
            object exportValue = activity.GetKnownFieldDataValue(ts_DataProductionFieldTypes.KnownFields.PrintEnd);
            if (exportValue is bool)
            {
                bool exportValueBool = (bool) exportValue;
                return exportValueBool.ToString(CultureInfo.InvariantCulture).ToLower();
            }

            return activity.PrintEndTime.ToString(CultureInfo.InvariantCulture).ToLower();
        }

        /// <summary>
        /// Writes one activity with times, publishing flags, stage, statuses, type, price group,
        /// subscriptions, field data, cast, scenes, production parts and sub-activities. For
        /// children it goes through WriteSubActivities, which passes a null dictionary, so only one
        /// level is nested.
        /// </summary>
        private void WriteActivity([NotNull]XmlWriter writer, 
            [NotNull]ts_DataActivity activity, 
            [CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, 
            ExportDataSettings dataSettings, 
            HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString(CultureInfo.InvariantCulture));
            // Start and end use the s pattern and include the time.
            writer.WriteAttributeString("Start", activity.Start.ToString("s", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PublishStartTime", GetPrintStart(activity));
            writer.WriteAttributeString("End", activity.End.ToString("s", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PublishEndTime", GetPrintEnd(activity));
            // PublishVK is written as IsBookable and PublishWeb as IsPublished.
            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString(CultureInfo.InvariantCulture).ToLower());
            // The external id is written only when details exist and the id is not empty.
            if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
            {
                writer.WriteAttributeString("ExternalActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            var activityTitle = activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Title);
            // The known Title field wins; AlternativeTitle is used only when it is null, not when
            // it is an empty string.
            writer.WriteElementStringIfNotEmpty("Title", activityTitle ?? activity.AlternativeTitle);

            var writerField =
                activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.FirstWriter);
            writer.WriteElementStringIfNotEmpty("Writer", writerField);

            // Short stage form without address details.
            WriteStageElement(writer, activity.Stage);

            // Booking status needs both details and a sale state.
            if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
            {
                writer.WriteStartElement("BookingStatus");
                writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
                writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
                writer.WriteEndElement();

            }

            WriteActivityStatusElement(writer, activity.ActivityStatus);

            writer.WriteStartElement("ActivityType");
            writer.WriteAttributeString("ActivityTypeId", activity.ActivityTypeId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", activity.ActivityType.Name);
            writer.WriteAttributeString("PublishName", activity.ActivityType.PrintName);
            // IsPerformance is true only for the Performance category.
            writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteEndElement();

            WritePriceGroup(writer, activity.EffectivPriceCategory);

            WriteSubscriptions(writer, activity.Subscriptions);

            if (dataSettings.ExportProductionFieldTypes)
            {
                WriteActivityProductionFieldData(writer, activity, dataSettings.ProductionFieldTypesExportFilter);
            }

            // Starts as an empty list, so the calls below have something to enumerate when cast is
            // off or the lookup is null.
            var casts = new List<ts_DataCast>(0);
            // TryGetValue sets casts to null on a miss, so the empty list is put back here for
            // activities without cast.
            if (m_withCast && m_castsByActivityId != null && !m_castsByActivityId.TryGetValue(activity.ActivityId, out casts))
            {
                casts = new List<ts_DataCast>(0);
            }

            // Only cast whose role belongs to this activity's production goes into the main cast
            // list; cast of child productions is written under ProductionParts.
            WriteCastList(writer, casts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast, persons);

            WriteCastedScenesData(writer, activity.CastedScenes);
            // Receives the unfiltered cast so that each part can pick the entries of its own child
            // production.
            WriteProductionParts(writer, casts, activity, persons);
            // Children are looked up in the dictionary; when this runs for a sub-activity the
            // dictionary is null and nothing is written.
            WriteSubActivities(writer, activity, subactivities, dataSettings, persons);

            if (activity.AuffDetails != null)
            {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }
            writer.WriteElementStringIfNotEmpty("Note", activity.BemerkungOnly);
            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));

            // The activity's cost unit, without the bookable period, only when one is set.
            if (activity.CostUnit != null)
            {
                WriteCostUnitElement(writer, activity.CostUnit, false);
            }

            // Only the tour id is written here; the tour's details are in the Tours element of the
            // season.
            if (dataSettings.ExportTourData)
            {
                if (activity.AuffDetails != null)
                {
                    if (activity.AuffDetails.TourId.HasValue)
                    {
                        writer.WriteStartElement("Tour");
                        writer.WriteAttributeString("TourId", activity.AuffDetails.TourId.Value.ToString(CultureInfo.InvariantCulture));
                        writer.WriteEndElement();
                    }
                }
            }

            // Uses the change time over the whole activity.
            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s", CultureInfo.InvariantCulture));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a stage with id and name. The extended form adds sort, an ExternalStageId written
        /// as 0, seats and the tour stage flag when true. It also adds the stage person's address,
        /// id, homepage and phone.
        /// </summary>
        private static void WriteStageElement(XmlWriter writer, [NotNull] ts_DataLocation stage, bool extended = false)
        {
            writer.WriteStartElement("Stage");
            writer.WriteAttributeString("StageId", stage.LocationId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("StageName", stage.Name);

            if (extended)
            {
                writer.WriteIntAttributeString("Sort", stage.Sort);
                writer.WriteIntAttributeString("ExternalStageId", 0);
                writer.WriteIntAttributeString("Seats", stage.Plaeze);
                if (stage.IsTourPerformanceStage)
                {
                    writer.WriteBooleanAttributeString("IsTourPerformanceStage", stage.IsTourPerformanceStage);
                }

                // Address and contact data are written only when a person is attached to the
                // stage.
                if (stage.Person != null)
                {
                    WriteAddressElement(writer, stage.Person);

                    writer.WriteElementStringIfNotEmpty("AddressContactId", stage.Person.PersonId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteElementStringIfNotEmpty("Homepage", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.Homepage, false));
                    writer.WriteElementStringIfNotEmpty("Phone", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.Phone, false));
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Start and end dates are optional and left out when not set.
        /// </summary>
        private static void WriteProductionSet([NotNull]System.Xml.XmlWriter writer, [NotNull]ts_DataProductionSet productionSet)
        {
            writer.WriteStartElement("ProjectFestival");
            writer.WriteAttributeString("ProjectFestivalId", productionSet.ProductionSetId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("ProjectFestivalName", productionSet.Name);
            if (productionSet.StartDate != null)
            {
                writer.WriteAttributeString("ProjectFestivalStartDate", productionSet.StartDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            if (productionSet.EndDate != null)
            {
                writer.WriteAttributeString("ProjectFestivalEndDate", productionSet.EndDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a role type with its category id, category name and category type.
        /// </summary>
        private static void WriteRoleTypeElement([NotNull]XmlWriter writer, [NotNull]ts_DataRoleType roleType)
        {
            writer.WriteStartElement("RoleType");
            writer.WriteAttributeString("RoleTypeId", roleType.RoleTypeId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleTypeName", roleType.Name);
            writer.WriteAttributeString("RoleTypCategoryId", roleType.RoleTypeCategoryId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleTypCategoryName", roleType.RoleTypeCategory.Name);
            writer.WriteAttributeString("RoleTypeCategoryType", roleType.RoleTypeCategory.RoleTypeCategory.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a person's name attributes, gender from the salutation, academic title and the
        /// published field data.
        /// </summary>
        private static void WritePersonElement([NotNull]XmlWriter writer, [NotNull]JalbenoExportProductionRoot12.PersonData personData)
        {
            writer.WriteStartElement("Person");
            ts_DataPerson person = personData.Person;

            writer.WriteAttributeString("PersonId", person.PersonId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PersonName", person.LastName);
            writer.WriteAttributeString("Firstname", person.FirstName);
            writer.WriteAttributeString("Searchname", person.KeyName);
            writer.WriteAttributeString("Gender", person.DataAnrede.Sex);
            writer.WriteElementStringIfNotEmpty("AcademicTitle", person.Title);

            WritePersonFieldData(writer, personData);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the first address is written; with no address the element carries only the name.
        /// </summary>
        private static void WriteAddressElement([NotNull]XmlWriter writer, [NotNull]ts_DataPerson person)
        {
            writer.WriteStartElement("Address");
            writer.WriteAttributeString("AddressName", person.Fullname);

            if (person.Adressen.Count > 0)
            {
                ts_DataPersonAddress address = person.Adressen[0];
                if (!string.IsNullOrEmpty(address.Co))
                {
                    writer.WriteAttributeString("CareOf", address.Co);
                }

                // Street line breaks become comma separators, so a two-line street such as Main St
                // CRLF Rear becomes Main St, Rear.
                writer.WriteAttributeString("Street", address.Street.Replace("\r\n", ", "));
                writer.WriteAttributeString("Zip", address.PostCode);
                writer.WriteAttributeString("City", address.City);
                // Empty country code when no country is set.
                writer.WriteAttributeString("Country", address.Country == null ? string.Empty : address.Country.Code);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the children of one activity. Nothing is written, not even an empty SubActivities
        /// element, when there is no dictionary or no entry for the activity.
        /// </summary>
        private void WriteSubActivities([NotNull]XmlWriter writer, [NotNull]ts_DataActivity activity, [CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, ExportDataSettings dataSettings, HashSet<ts_DataPerson> persons)
        {
            if (subactivities == null)
            {
                return;
            }

            List<ts_DataActivity> children;
            if (!subactivities.TryGetValue(activity, out children))
            {
                return;
            }

            // A null list is skipped the same way.
            if (children != null)
            {
                WriteSubActivities(writer, children, dataSettings, persons);
            }
        }

        /// <summary>
        /// For productions made of parts, lists each child production ordered by Sort, with the
        /// cast whose role belongs to that child. Parts that point back to the production itself
        /// are left out, and without parts no element is written.
        /// </summary>
        private void WriteProductionParts(System.Xml.XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity, HashSet<ts_DataPerson> persons)
        {
            var productionParts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort).ToList();
            if (productionParts.Count > 0)
            {
                writer.WriteStartElement("ProductionParts");
                foreach (var part in productionParts)
                {
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);
                    WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast, persons);

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// No element when the activity has no subscriptions; the ids come from zuAboNr.
        /// </summary>
        private static void WriteSubscriptions([NotNull]XmlWriter writer, [NotNull]IList<ts_DataActivitySubscription> activitySubscriptions)
        {
            if (activitySubscriptions.Count == 0)
            {
                return;
            }

            writer.WriteStartElement("Subscriptions");

            foreach (var activitySubscription in activitySubscriptions)
            {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Activities without an effective price category get no PriceGroup element.
        /// </summary>
        private static void WritePriceGroup([NotNull]XmlWriter writer, [CanBeNull]ts_DataPriceCategory pricegroup)
        {
            if (pricegroup == null)
            {
                return;
            }

            writer.WriteStartElement("PriceGroup");

            writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Code", pricegroup.ShortName);
            writer.WriteAttributeString("Range", pricegroup.Name);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the SubActivities wrapper and each child through WriteActivity with a null
        /// dictionary, which stops further nesting.
        /// </summary>
        private void WriteSubActivities([NotNull]System.Xml.XmlWriter writer, [NotNull]IEnumerable<ts_DataActivity> activities, ExportDataSettings dataSettings, HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("SubActivities");

            var validActivites = activities.Where(a => a != null);

            foreach (ts_DataActivity activity in validActivites)
            {
                WriteActivity(writer, activity, null, dataSettings, persons);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Keeps scenes that have scene parts or a scheduled basic cast flag; no CastedScenes
        /// element is written when none is left.
        /// </summary>
        public static void WriteCastedScenesData(XmlWriter writer, IEnumerable<ts_DataActivityScene> castedScenes)
        {
            var scenesData = castedScenes.Where(c => c.Content.Parts.OfType<ScenePart>().Any() || c.ScheduledBasicCastFlag != null).ToList();
            if (scenesData.Count == 0)
            {
                return;
            }

            writer.WriteStartElement("CastedScenes");

            foreach (var sceneData in scenesData)
            {
                WriteCastedSceneData(writer, sceneData);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one CastedScene per pair of basic cast position and scene. Example: 2 positions
        /// and 3 scenes give 6 elements. No positions gives one per scene without a position,
        /// positions but no scenes give one per position without a scene, and neither gives
        /// nothing.
        /// </summary>
        private static void WriteCastedSceneData(XmlWriter writer, ts_DataActivityScene castedScene)
        {
            var positions = castedScene.GetBasicCastPosition().ToList();
            var scenes = castedScene.Content.Parts.OfType<ScenePart>().ToList();

            if (positions.Count == 0)
            {
                foreach (var scene in scenes)
                {
                    WriteCastSceneDataElements(writer, scene.Scene, null);
                }
            }
            else
            {
                foreach (var position in positions)
                {
                    if (scenes.Count == 0)
                    {
                        WriteCastSceneDataElements(writer, null, position);
                    }
                    else
                    {
                        foreach (var scene in scenes)
                        {
                            WriteCastSceneDataElements(writer, scene.Scene, position);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scene and position each add their attributes only when they are not null.
        /// </summary>
        private static void WriteCastSceneDataElements(XmlWriter writer, [CanBeNull]ts_DataScene scene, BasicCastPosition? position)
        {
            writer.WriteStartElement("CastedScene");

            if (scene != null)
            {
                writer.WriteAttributeString("SceneId", scene.SceneId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("SceneName", scene.Name);
            }

            if (position != null)
            {
                // The position id comes from GetVal and the position text from ToString.
                writer.WriteAttributeString("ScheduledBasicCastId", position.Value.GetVal().ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("ScheduledBasicCast", position.Value.ToString());
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// With cast off nothing is written. Otherwise keeps published non-team roles, sorts by
        /// role position and cast order index and groups by role. GroupBy keeps first-seen order,
        /// so groups follow role position and each group keeps its cast order.
        /// </summary>
        private static void WriteCastList(System.Xml.XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast, HashSet<ts_DataPerson> persons)
        {
            if (!withCast)
            {
                return;
            }

            writer.WriteStartElement("CastList");

            foreach (var castGroup in from ts_DataCast cast in casts
                                      where !cast.Role.IsProductionTeam && cast.Role.Publish
                                      orderby cast.Role.Pos, cast.CastOrderIndex
                                      group cast by cast.Role)
            {
                WriteCast(writer, castGroup, persons);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A group without role or role type is skipped entirely. WriteRole leaves the Role element
        /// open, and the final WriteEndElement here closes it after the persons; entries without a
        /// person are skipped.
        /// </summary>
        private static void WriteCast([NotNull]XmlWriter writer, [NotNull]IGrouping<ts_DataRole, ts_DataCast> castGroup, HashSet<ts_DataPerson> persons)
        {
            ts_DataRole role = castGroup.Key;

            if (role == null || role.RoleType == null)
            {
                return;
            }

            WriteRole(writer, role);
            foreach (ts_DataCast cast in castGroup)
            {
                if (cast.Person == null) continue;

                WriteCast(writer, cast.Person, cast.CastOrderIndex, persons);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the Role start tag and its attributes and leaves the element open so the caller
        /// can add cast entries; every caller must close it with WriteEndElement.
        /// </summary>
        private static void WriteRole([NotNull]XmlWriter writer, [NotNull]ts_DataRole role)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleName", role.RoleExport);

            // EnglishName is left out when it equals the empty string.
            if (role.EffektiveNameEN != string.Empty)
            {
                writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
            }
            if (role.IsStarRole)
            {
                writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
            }

            writer.WriteAttributeString("RoleTypeId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
            if (role.RoleCategory != null)
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }
        }

        /// <summary>
        /// Writes a team role with its first-rank entries only: not secret, understudy position 1,
        /// ordered by group position. Closes the Role element that WriteRole opened.
        /// </summary>
        private static void WriteProductionTeam([NotNull]XmlWriter writer, [NotNull]ts_DataRole role, [CanBeNull]IEnumerable<ts_DataBasicCast> castEntries, HashSet<ts_DataPerson> persons)
        {
            WriteRole(writer, role);

            if (castEntries != null)
            {
                foreach (ts_DataBasicCast c in castEntries.Where(n => !n.IsSecret && n.UnderstudyPosition == 1).OrderBy(c => c.GroupPosition))
                {
                    WriteCast(writer, c.Person, c.GroupPosition, persons);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one default cast entry and adds its person to the shared set that feeds the
        /// person list.
        /// </summary>
        private static void WriteBasicCast([NotNull]XmlWriter writer, [NotNull]ts_DataBasicCast exportData, HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("DefaultCast");
            writer.WriteAttributeString("Position", exportData.GroupPosition.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UnderstudyRank", exportData.UnderstudyPosition.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PersonId", exportData.Person.PersonId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PersonName", exportData.Person.LastName);
            writer.WriteAttributeString("PersonFirstname", exportData.Person.FirstName);
            writer.WriteEndElement();
            persons.Add(exportData.Person);
        }
        
        /// <summary>
        /// Writes a Role with the same attributes as WriteRole, then every given entry in the order
        /// given, understudies included, and closes the element itself.
        /// </summary>
        private static void WriteBasicCastAll([NotNull]XmlWriter writer, [NotNull]ts_DataRole role, [CanBeNull]IEnumerable<ts_DataBasicCast> basicCastEntries, HashSet<ts_DataPerson> persons)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RoleName", role.RoleExport);

            if (role.EffektiveNameEN != string.Empty)
            {
                writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
            }
            if (role.IsStarRole)
            {
                writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
            }

            writer.WriteAttributeString("RoleTypeId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
            if (role.RoleCategory != null)
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }
            if (basicCastEntries != null)
            {
                foreach (var basicCast in basicCastEntries)
                {
                    WriteBasicCast(writer, basicCast, persons);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads top-level activities only, with related data, production, warnings, stage and type
        /// preloaded. It changes the filter passed in, which DoExport reuses afterwards.
        /// </summary>
        private static ts_DataActivity_C GetActivityData([NotNull]ActivityFilter filter)
        { 
            filter.WithSubActivities = false;

            filter.Preload = ActivityFilter.PreLoading.PreLoadRelated | ActivityFilter.PreLoading.Production |
                             ActivityFilter.PreLoading.WarningSetForDateAndStages | ActivityFilter.PreLoading.StageAndType;

            return new ts_DataActivity_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// Builds the activity filter for the period with the AllWithoutProbeHoliday base
        /// categories, Status cleared and WithLocked off. The extended settings are applied last
        /// and can change it further.
        /// </summary>
        [NotNull]
        private static ActivityFilter GetActivityFilter(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
        {
            ActivityFilter filter = new ActivityFilter(period)
                                        {
                                            BaseCategories =
                                                ts_DataActivityType_C.ts_BaseCategorys.AllWithoutProbeHoliday,
                                            Status = null,
                                            WithLocked = false
                                        };

            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(filter, extendedFilterSettings);

            return filter;
        }

        /// <summary>
        /// Creates the target folder if needed and opens an XmlWriter with four-space indentation;
        /// every other setting keeps its XmlWriterSettings default, such as UTF-8 encoding.
        /// </summary>
        private static XmlWriter GetNewWriter(string fileName)
        {
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            XmlWriterSettings settings = new XmlWriterSettings
                                             {
                                                 Indent = true,
                                                 IndentChars = "    ",
                                             };
            return XmlWriter.Create(fileName, settings);
        }

        /// <summary>
        /// Set at the start of DoExport; controls all cast output.
        /// </summary>
        bool m_withCast;
        /// <summary>
        /// Cast per activity id; filled only when cast is exported, which is why WriteActivity
        /// checks it for null.
        /// </summary>
        private IDictionary<int, List<ts_DataCast>> m_castsByActivityId;
        /// <summary>
        /// Roles per production id; set in DoExport before WriteSeasons runs, and empty without
        /// cast.
        /// </summary>
        private IDictionary<int, List<ts_DataRole>> m_rolesByProductionId;
        /// <summary>
        /// Basic cast per role id; set in WriteSeasons before any production is written.
        /// </summary>
        private IDictionary<int, List<ts_DataBasicCast>> m_basicCastByRoleId;

        /// <summary>
        /// Returns a new array holding the single XML file format on each call.
        /// </summary>
        public override IExportFileFormat[] SupportedExportFormats
        {
            get { return new IExportFileFormat[] {new JalbenoXmlExportFileFormat()}; }
        }
    }
}
