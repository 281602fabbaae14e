/*
 * Writes a planning export as one indented XML file. DoExport loads the activities, their
 * sub-activities and productions, and, when cast export is on, public roles and per-activity
 * casts. It then emits a root element holding the export settings, a season/production/activity
 * tree and a closing list of stages. The writer is passed down through static and instance helpers
 * that each open and close their own element, so the call order inside a helper fixes the element
 * order in the file. Three fields carry state from DoExport to the writers: m_withCast, m_roles
 * and m_casts, and the last is set only when cast export is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.XmlProductionRoot {

    /// <summary>
    /// Registers three settings pages for this export, ordered by the numbers 0, 10 and 30; the
    /// export itself writes the format named by Name in the version given by Version.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", 10)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 30)]
    public class JalbenoExportProductionRoot9 : ActivityExportBase {
        #region Constants and Fields

        /// <summary>
        /// Casts of the exported activities, grouped by ActivityId. This is filled in DoExport only
        /// when cast export is on, so readers check m_withCast first. Indexing a lookup with an id
        /// it lacks yields an empty sequence rather than throwing.
        /// </summary>
        private ILookup<int, ts_DataCast> m_casts;

        /// <summary>
        /// Public roles of the exported productions. DoExport reassigns this in both branches, to
        /// an empty list when cast export is off, so the per-production filters in WriteProductions
        /// never meet null.
        /// </summary>
        private IList<ts_DataRole> m_roles;

        /// <summary>
        /// Copy of settings.ExportCastData for the current export. The writing helpers get no
        /// settings object, so this field decides whether any cast, role or basic-cast section is
        /// written.
        /// </summary>
        private bool m_withCast;


        #endregion

        #region IActivityExport Members

        /// <summary>
        /// Written as the Format attribute of the root element.
        /// </summary>
        [LocalizationRequired(false)]
        public override string Name {
            get { return "Jalbeno XML"; }
        }

        /// <summary>
        /// Written as the Version attribute of the root element.
        /// </summary>
        public override string Version {
            get { return "9.0"; }
        }

        /// <summary>
        /// Appended after FullName in the comment at the top of the file.
        /// </summary>
        public override string Revision {
            get { return "6"; }
        }

        /// <summary>
        /// True means this export honours settings.ExportCastData, which DoExport copies into
        /// m_withCast.
        /// </summary>
        public override bool SupportsDisablingCastDataExport {
            get { return true; }
        }

        /// <summary>
        /// Writes the file into the resolved export path, named after settings.Name plus ".xml".
        /// The steps must keep their order. The filter first selects top-level activities and is
        /// then changed to fetch their sub-activities. Cost units and time flows are loaded before
        /// WriteProductions reads them. m_roles and m_casts are set before any production is
        /// written. The root element is closed before the using block disposes the writer. The
        /// method returns that single file path.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings) {
            string folder = settings.GetResolvedExportPath();

            string xmlFile = Path.Combine(folder, settings.Name + ".xml");
            using (XmlWriter writer = GetNewWriter(xmlFile)) {
                // Stored in a field because helpers such as WriteActivity and WriteCastList
                // receive no settings object.
                m_withCast = settings.ExportCastData;

                ProgramInformation programInformation = ProgramInformation.FromEntryAssembly();

                // The header comment falls back to "N/A" when no entry-assembly information is
                // available.
                writer.WriteComment("Export by Jalbeno v" + (programInformation?.GetVersionString() ?? "N/A") + ", Provider " + FullName + "." + Revision);
                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                // The "s" pattern gives sortable local time as yyyy-MM-ddTHH:mm:ss, without an
                // offset.
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                ExtendedFilterSettings extendedFilterSettings = settings.GetExtendedFilterSettings();
                // With no stored extended settings, a default object is used that limits basic
                // casts to the fourth basic cast position; its other filters keep their default
                // values.
                if (extendedFilterSettings == null) {
                    extendedFilterSettings = new ExtendedFilterSettings { UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast };
                }
     
                // Settings are written before any data is loaded, so the export parameters come
                // first under the root.
                WriteSettings(writer, settings, extendedFilterSettings);

                // The period and the extended filters are combined into one filter, which is
                // reused below for the sub-activity query.
                ActivityFilter filter = GetActivityFilter(settings.ExportPeriod, extendedFilterSettings);

                // eigentliche Aktivitäten holen
                ts_DataActivity_C activityData = GetActivityData(filter);
                // führt zur Erweiterung um Unteraktivitäten
                filter.WithSubActivities = true;
                // The same filter object is reused. WithSubActivities is now true and
                // ParentActivities holds the loaded activities, so this query returns their
                // children. GetActivityData had set WithSubActivities to false, so this assignment
                // must come after that call.
                filter.ParentActivities = activityData;
                var subActivities = GetSubActivities(filter);

                // Produktion laden
                ts_DataProduction_C productions = activityData.LoadStuecke();
                // Cost units and time flows are loaded for the whole collection here because
                // WriteCostUnits and WriteProductionPart read them for each production.
                productions.LoadCostUnits();
                productions.LoadTimeFlows();

                if (m_withCast) {
                    IList<ts_DataProduction> productionsPublic;
                    // With EvaluateProductionPublishCast, only productions with WebPublishSoli set
                    // supply roles; otherwise all loaded productions do. For example, if only one
                    // of three productions has the flag, the other two get roles from nowhere and
                    // so get empty cast lists.
                    if (extendedFilterSettings.EvaluateProductionPublishCast) {
                        productionsPublic = productions.Where(n => n.WebPublishSoli).ToList();
                    }
                    else {
                        productionsPublic = productions;
                    }
                    // Owners is null when the role owner group filter is off; the same id list is
                    // written under RoleOwnerGroups by WriteSettings.
                    List<ts_DataOwnerGroup> roleOwnerGroups = (extendedFilterSettings.UseRoleOwnerGroupsFilter)
                        ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedFilterSettings.RoleOwnerGroups).ToList()
                        : null;

                    m_roles = new ts_DataRole_C(ts_evt.aktConnection, new RoleFilter {
                        Productions = productionsPublic,
                        OnlyPublic = true,
                        Owners = roleOwnerGroups
                    });

                    // Casts are limited to the loaded activities, to published entries and to
                    // roles that are not production team. Production team members are exported
                    // from basic casts in WriteProductionPart instead.
                    ts_DataCast_C casts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(activityData) {
                        OnlyPublished = true,
                        Roles = m_roles.Where(n=>!n.IsProductionTeam)
                    });
                    // Persons are loaded before grouping because WriteCast reads cast.Person.
                    casts.LoadPersons();
                    // One lookup entry per ActivityId, which WriteActivity indexes for each
                    // activity and sub-activity it writes.
                    m_casts = casts.ToLookup(n => n.ActivityId);
                }
                else {
                    // Without cast export, m_roles becomes empty so the per-production role lists
                    // are empty. m_casts is not touched here; WriteActivity reads it only when
                    // m_withCast is true.
                    m_roles = new List<ts_DataRole>(0);
                }
                WriteProductions(writer, productions, activityData, subActivities, settings, extendedFilterSettings);

                // Stufen nachladen
                IList<ts_DataLocation> stages = activityData.Select(a => a.Stage)
                                                           .Union(subActivities.SelectMany(sa => sa.Value.Select(a => a.Stage)))
                                                           .ToList();

                // Union drops repeated stages by their equality, so a stage used by many
                // activities and sub-activities is written once, in the extended form.
                WriteStages(writer, stages);

                // Closes the root element opened above; this must happen inside the using block,
                // before the writer is disposed.
                writer.WriteEndElement();
            }

            // The result lists only the XML file path.
            return new ExportResult {
                ExportedFiles = new[] {
                    xmlFile
                }
            };
        }

        /// <summary>
        /// Writes each stage in the extended form with sort, seats, tour flag and address. The
        /// Stage elements inside activities and settings carry only the id and name.
        /// </summary>
        private void WriteStages(XmlWriter writer, IList<ts_DataLocation> stages) {
            writer.WriteStartElement("Stages");
            foreach (ts_DataLocation stage in stages) {
                WriteStageElement(writer, stage, true);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Groups the sub-activities by their ParentActivity into lists. WriteSubActivities finds
        /// an entry only when the activity equals one of these keys by the type's equality. A
        /// parent without children has no key at all.
        /// </summary>
        private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
        {
            return new ts_DataActivity_C(ts_evt.aktConnection, filter)
                .GroupBy(a => a.ParentActivity)
                .ToDictionary(a => a.Key, a => a.ToList());

        }

        /// <summary>
        /// Records the export parameters under ExportSettings: the activity period, the cast flag
        /// and, for each extended filter that is switched on, its selection. The cast period and
        /// the understudy limit appear only with cast export. Each Evaluate flag is written only
        /// when set, so a missing element means false.
        /// </summary>
        private static void WriteSettings(XmlWriter writer, IPlanExport settings, ExtendedFilterSettings extendedSettings) {
            writer.WriteStartElement("ExportSettings");

            writer.WriteStartElement("ActivitiesExportPeriod");
            writer.WriteAttributeString("Start", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteAttributeString("End", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            writer.WriteEndElement();

            // The bool text "True" or "False" is lowered to "true" or "false", matching the other
            // flag values in the file.
            writer.WriteElementString("WithCast", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());

            if (settings.ExportCastData) {
                writer.WriteStartElement("CastExportPeriod");
                writer.WriteAttributeString("Start", settings.CastExportPeriod.Start.ToString("yyyy-MM-dd"));
                writer.WriteAttributeString("End", settings.CastExportPeriod.End.ToString("yyyy-MM-dd"));
                writer.WriteEndElement();

                // A null understudy limit is written as the text "No limit".
                writer.WriteElementString("UpToUnderstudyPosition", extendedSettings.UpToUnderstudyPosition?.ToString() ?? "No limit");
            }

            if (extendedSettings.UseStagesFilter) {
                writer.WriteStartElement("Stages");
                // Stage names are resolved to stage records, and each is written in the short form
                // with id and name.
                foreach (ts_DataLocation dataStage in TreeViewHelper.GetStagesByNames(extendedSettings.Stages, false, false)) {
                    WriteStageElement(writer, dataStage);
                }

                writer.WriteEndElement();
            }

            if (extendedSettings.UseActivityStatusFilter) {
                writer.WriteStartElement("ActivityStatuses");
                foreach (ts_DataActivityStatus activityStatus in TreeViewHelper.GetActivityStatusByNames(extendedSettings.ActivityStatusNames, false)) {
                    WriteActivityStatusElement(writer, activityStatus);
                }
                writer.WriteEndElement();
            }
            
            if (extendedSettings.UseActivityCategoriesFilter) {
                // Categories are written as one caption text, not as child elements.
                writer.WriteElementString("ActivityCategories", TreeViewHelper.GetActivityTypesCaptions(extendedSettings.ActivityCategories));
            }

            if (extendedSettings.UseOwnerGroupsFilter) {
                writer.WriteStartElement("OwnerGroups");
                // Owner group ids are resolved through the data cache, and one OwnerGroup element
                // is written per record found.
                var ownerGroups = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedSettings.OwnerGroups);
                foreach (ts_DataOwnerGroup ownerGroup in ownerGroups) {
                    WriteOwnerGroupElement(writer, ownerGroup);
                }
                writer.WriteEndElement();
            }

            if (extendedSettings.UseRoleOwnerGroupsFilter) {
                writer.WriteStartElement("RoleOwnerGroups");
                foreach (var ownerGroup in ts_evt.DataCache
                    .GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedSettings.RoleOwnerGroups)) {
                    WriteOwnerGroupElement(writer, ownerGroup);
                }
                writer.WriteEndElement();
            }

            if (extendedSettings.EvaluateActivityNotInPress) {
                writer.WriteElementString("EvaluateActivityNotInPress", "true");
            }

            if (extendedSettings.EvaluateActivityPublishInSale) {
                writer.WriteElementString("EvaluateActivityPublishInSale", "true");
            }

            if (extendedSettings.EvaluateActivityPublishInWeb) {
                writer.WriteElementString("EvaluateActivityPublishInWeb", "true");
            }

            if (extendedSettings.EvaluateProductionPublishCast) {
                writer.WriteElementString("EvaluateProductionPublishCast", "true");
            }

            if (extendedSettings.EvaluateProductionPublishInWeb) {
                writer.WriteElementString("EvaluateProductionPublishInWeb", "true");
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Shared by the OwnerGroups and RoleOwnerGroups lists, so both use the same attribute
        /// names.
        /// </summary>
        private static void WriteOwnerGroupElement(XmlWriter writer, ts_DataOwnerGroup group) {
            writer.WriteStartElement("OwnerGroup");
            writer.WriteAttributeString("OwnerGroupId", group.OwnerGroupId.ToString());
            writer.WriteAttributeString("OwnerGroupName", group.Name);
            writer.WriteEndElement();
        }

        private static void WriteActivityStatusElement(XmlWriter writer, ts_DataActivityStatus activityStatus) {
            writer.WriteStartElement("ActivityStatus");
            writer.WriteAttributeString("ActivityStatusId", activityStatus.ActivityStatusId.ToString());
            writer.WriteAttributeString("ActivityStatusName", activityStatus.Name);
            // The cast to Enum allows the "D" format, which writes the numeric value of the
            // status; the next attribute writes its name.
            writer.WriteAttributeString("ActivityStatusTypeId", ((Enum)activityStatus.Status).ToString("D"));
            writer.WriteAttributeString("ActivityStatusTypeName", activityStatus.Status.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes Seasons, then Season, Productions and Production, taking every season that
        /// overlaps the export period and, inside each one, every production whose Seasons contain
        /// it. A production in two seasons is written twice. Each copy holds the activities dated
        /// in that season's period and that season's basic casts. Progress is reported once at
        /// zero, then once per production started, counted across all seasons.
        /// </summary>
        private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IList<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings, ExtendedFilterSettings extendedSettings)
        {
            var totalTasks = productions.Count;
            var taskCount = 0;
            ReportProgress(taskCount, totalTasks);
                          
            // Basic casts are loaded once for the seasons of the export period. They are limited
            // to m_roles, to published entries and to the configured understudy position, and are
            // then kept only for published roles and entries that are not secret. The collection
            // is built once, and the Where filter runs again each time the sequence is enumerated
            // below.
            IEnumerable<ts_DataBasicCast> allBasicCasts = Enumerable.Empty<ts_DataBasicCast>();
            if (m_withCast) {
                allBasicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter() {
                    Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
                    OnlyPublished = true,
                    Roles = m_roles,
                    PreLoadPersons = true,
                    UpToUnderstudyPosition = extendedSettings.UpToUnderstudyPosition
                })
                    .Where(n => n.Role.Publish && !n.IsSecret);
            }

            writer.WriteStartElement("Seasons");
            foreach (ts_DataSeason season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod)) {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);
                writer.WriteStartElement("Productions");
                // Each production and each of its parts filters this sequence again with ToList.
                IEnumerable<ts_DataBasicCast> allPublishedBasicCasts = allBasicCasts;
                foreach (ts_DataProduction production in productions.Where(n => n.Seasons.Contains(season))) {
                    ReportProgress(++taskCount, totalTasks);
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);
                    writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString().ToLower());
                    writer.WriteAttributeString("IsInactive", production.Abgespielt.ToString().ToLower());
                    writer.WriteStartElement("Genre");
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();
                    // Keeps the basic casts that ExportTools.IsBasicCastOfProductionInSeason
                    // matches to this production and season.
                    List<ts_DataBasicCast> publishedBasicCasts = allPublishedBasicCasts
                        .Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season)).ToList();
                    // The roles passed are those of m_roles with this production's id, so the list
                    // is empty when cast export is off.
                    WriteProductionPart(writer, production, m_roles.Where(n => n.ProductionId == production.ProductionId).ToList(), publishedBasicCasts, m_withCast);
                    // Parts whose child is the production itself are skipped, and the rest are
                    // taken in ascending Sort order. The ProductionParts element is left out when
                    // no part remains.
                    IOrderedEnumerable<ProductionChild> productionParts = production.ProductionParts
                        .Where(n => n.ChildProductionId != n.ParentProductionId)
                        .OrderBy(n => n.Sort);
                    if (productionParts.Any()) {
                        writer.WriteStartElement("ProductionParts");
                        foreach (ProductionChild part in productionParts) {
                            writer.WriteStartElement("Production");
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());
                            List<ts_DataBasicCast> publishedChildBasicCasts = allPublishedBasicCasts
                                .Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season))
                                .ToList();
                            // Each part gets the same details as a production, with its own roles
                            // and its own basic casts for this season.
                            WriteProductionPart(writer, part.ChildProduction, m_roles.Where(n => n.ProductionId == part.ChildProduction.ProductionId).ToList(), publishedChildBasicCasts, m_withCast);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }

                    // Activities are matched by production id and by a date inside the season
                    // period. For example, an activity of this production dated outside this
                    // season appears only under the season whose period contains it.
                    WriteActivities(writer, activities.Where(a => a.ProductionId == production.ProductionId && season.Period.ContainsDate(a.Date)), subactivities);
                    // Cost units follow the activities; WriteCostUnits writes nothing when the
                    // production has none.
                    WriteCostUnits(writer, production);
                    writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s"));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing, not even an empty CostUnits element, when the production has no cost
        /// units. Otherwise it writes each linked cost unit with its bookable period.
        /// </summary>
        private void WriteCostUnits(XmlWriter writer, ts_DataProduction production) {
            if (production.CostUnits.Count == 0) {
                return;
            }

            writer.WriteStartElement("CostUnits");
            foreach (ts_DataCostUnit costUnit in production.CostUnits.Select(n => n.CostUnit)) {
                WriteCostUnitElement(writer, costUnit);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// When addBookablePeriod is false, which is the case for an activity's own cost unit, the
        /// bookable dates are left out. Each date attribute is written only when that date is set.
        /// The quoted hyphens are literal, giving year, month and day joined by hyphens.
        /// </summary>
        private static void WriteCostUnitElement(XmlWriter writer, ts_DataCostUnit costUnit, bool addBookablePeriod = true) {
            writer.WriteStartElement("CostUnit");
            writer.WriteAttributeString("CostUnitId", costUnit.CostUnitId.ToString());
            writer.WriteAttributeString("Number", costUnit.Number);
            writer.WriteAttributeString("Description", costUnit.Description);
            if (addBookablePeriod) {
                if (costUnit.BookableFrom != null) {
                    writer.WriteAttributeString("BookableFrom", costUnit.BookableFrom.Value.ToString("yyyy'-'MM'-'dd"));
                }
                if (costUnit.BookableTo != null) {
                    writer.WriteAttributeString("BookableTo", costUnit.BookableTo.Value.ToString("yyyy'-'MM'-'dd"));
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the production's text fields as optional elements. With cast export on, it then
        /// writes ProductionTeamCastList, DefaultCastList and the time flows. The roles list
        /// decides which Role elements appear and in what order, while team supplies the people for
        /// each role.
        /// </summary>
        private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IList<ts_DataRole> roles, IList<ts_DataBasicCast> team, bool withCast) {
            writer.WriteElementStringIfNotEmpty("Language", production.Language);
            writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
            writer.WriteElementStringIfNotEmpty("ShortText1", production.K10);
            writer.WriteElementStringIfNotEmpty("ShortText2", production.K20);
            writer.WriteElementStringIfNotEmpty("ShortText3", production.K30);
            writer.WriteElementStringIfNotEmpty("ShortText4", production.K40);
            writer.WriteElementStringIfNotEmpty("ShortText5", production.K50);
            writer.WriteElementStringIfNotEmpty("Text1", production.L10);
            writer.WriteElementStringIfNotEmpty("Text2", production.L20);
            writer.WriteElementStringIfNotEmpty("Text3", production.L30);
            writer.WriteElementStringIfNotEmpty("Text4", production.L40);
            writer.WriteElementStringIfNotEmpty("Text5", production.L50);
            writer.WriteElementStringIfNotEmpty("Text6", production.L60);
            writer.WriteElementStringIfNotEmpty("Text7", production.L70);
            writer.WriteElementStringIfNotEmpty("Text8", production.L80);
            writer.WriteElementStringIfNotEmpty("Text9", production.L90);
            writer.WriteElementStringIfNotEmpty("Text10", production.L100);
            writer.WriteElementStringIfNotEmpty("Text11", production.L110);
            writer.WriteElementStringIfNotEmpty("Text12", production.L120);
            writer.WriteElementStringIfNotEmpty("Text13", production.L130);
            writer.WriteElementStringIfNotEmpty("Text14", production.L140);
            writer.WriteElementStringIfNotEmpty("Text15", production.L150);
            writer.WriteElementStringIfNotEmpty("Description", production.Description);

            // Without cast export only the text elements are written; the time flows below are
            // skipped as well.
            if (!withCast) {
                return;
            }

            writer.WriteStartElement("ProductionTeamCastList");

            // Groups the production-team entries by role, with each group's entries sorted by
            // GroupPosition, UnderstudyPosition and then BasicCastId. GroupBy yields unique keys,
            // so ToDictionary cannot meet a duplicate.
            var productionTeamCasts = team.Where(n => n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(g => g.Key.Pos).ThenBy(g => g.Key.RoleId);

            var resultCasts = productionTeamCasts
                .ToDictionary(g => g.Key, g => g.OrderBy(gs => gs.GroupPosition).ThenBy(gs => gs.UnderstudyPosition).ThenBy(gs => gs.BasicCastId).ToList());
            
            // Every production-team role in roles gets a Role element even when it has no entries:
            // TryGetValue leaves castEntries null, and WriteProductionTeam then writes the role
            // without persons. Entries whose role is not in roles are not written.
            foreach (ts_DataRole role in roles.Where(r => r.IsProductionTeam)) {
                resultCasts.TryGetValue(role, out var castEntries);
                WriteProductionTeam(writer, role, castEntries);
            }

            writer.WriteEndElement();

            writer.WriteStartElement("DefaultCastList");
            // The same scheme applies to roles that are not production team; these are written
            // through WriteBasicCastAll as DefaultCast children.
            var castRolesGroups = team.Where(n => !n.Role.IsProductionTeam).GroupBy(n => n.Role);

            Dictionary<ts_DataRole, List<ts_DataBasicCast>> resultCasts1 = castRolesGroups.OrderBy(g => g.Key.Pos).ThenBy(g => g.Key.RoleId)
                .ToDictionary(g => g.Key, g => g.OrderBy(gs => gs.GroupPosition).ThenBy(gs => gs.UnderstudyPosition).ThenBy(gs => gs.BasicCastId).ToList());
            foreach (ts_DataRole role in roles.Where(r => !r.IsProductionTeam)) {
                resultCasts1.TryGetValue(role, out var castEntries);
                WriteBasicCastAll(writer, role, castEntries);
            }
            writer.WriteEndElement();

            // Only time flows not tied to a child production are written here, and the element is
            // left out when there are none.
            if (production.ProductionTimeFlows.Any(n => !n.ChildProductionId.HasValue)) {
                writer.WriteStartElement("ProductionTimeFlows");
                foreach (ts_DataProductionTimeFlow productionTimeFlow in production.ProductionTimeFlows.Where(n => !n.ChildProductionId.HasValue)) {
                    WriteProductionTimeFlow(writer, productionTimeFlow);
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Invariant culture keeps the numbers free of culture-specific formatting; IsPause is
        /// lowered to "true" or "false".
        /// </summary>
        private static void WriteProductionTimeFlow(XmlWriter writer, ts_DataProductionTimeFlow productionTimeFlow) {
            writer.WriteStartElement("ProductionTimeFlow");
            writer.WriteAttributeString("ProductionTimeFlowId", productionTimeFlow.ProductionTimeFlowId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", productionTimeFlow.NameOrContent);
            writer.WriteAttributeString("IsPause", productionTimeFlow.IsPause.ToString().ToLower());
            writer.WriteAttributeString("Position", productionTimeFlow.Position.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Duration", productionTimeFlow.Duration.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Always writes an Activities element, even an empty one, and skips null entries.
        /// </summary>
        private void WriteActivities(
            [NotNull] XmlWriter writer, 
            [NotNull] IEnumerable<ts_DataActivity> activities,
            [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities
        )
        {
            writer.WriteStartElement("Activities");
            foreach (ts_DataActivity activity in activities.Where(activity => activity != null)) {
                WriteActivity(writer, activity, subactivities);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the activity's timing and publication attributes, then its child elements in a
        /// fixed order. The order is stage, booking status, type, price group, subscriptions, press
        /// text, cast list, cast scenes, production parts and sub-activities, followed by notes,
        /// performance numbers, cost unit and modification time.
        /// </summary>
        private void WriteActivity(
            [NotNull] XmlWriter writer, 
            [NotNull] ts_DataActivity activity,
            [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities
        )
        {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
            writer.WriteAttributeString("Start", activity.Start.ToString("s"));
            ts_DataPressetext pressetext = activity.Pressetext;
            // The public start time comes from the production when the press text is empty or
            // marked not in press, and from the press text otherwise; the value is written as
            // lower-cased text. The end time below follows the same rule.
            writer.WriteAttributeString("PublishStartTime", (pressetext.IsEmpty() || pressetext.NotInPress ? activity.Production.PublicStartTime : pressetext.PublicStartTime).ToString().ToLower());
            writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());
            writer.WriteAttributeString("End", activity.End.ToString("s"));
            writer.WriteAttributeString("PublishEndTime", (pressetext.IsEmpty() || pressetext.NotInPress ? activity.Production.PublicEndTime : pressetext.PublicEndTime).ToString().ToLower());
            writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString().ToLower());
            writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());
            // ExActivityId is written only when the details exist and hold a non-empty external
            // id.
            if(activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID)) {
                writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            WriteStageElement(writer, activity.Stage);

            // BookingStatus is written only when the details exist and carry a sale state.
            if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null) {
                writer.WriteStartElement("BookingStatus");
                writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
                writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("ActivityType");
            writer.WriteAttributeString("ActivityTypeId", activity.ActivityTypeId.ToString());
            writer.WriteAttributeString("Name", activity.ActivityType.Name);
            writer.WriteAttributeString("PublishName", activity.ActivityType.PrintName);
            // IsPerformance is true only for the Performance category.
            writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
            writer.WriteEndElement();

            WritePriceGroup(writer, activity.EffectivPriceCategory);

            WriteSubscriptions(writer, activity.Subscriptions);
            WritePresstext(writer, activity);

            // When cast export is off, or m_casts was never set, casts stays empty. WriteCastList
            // also writes nothing when m_withCast is false.
            IEnumerable<ts_DataCast> casts = Enumerable.Empty<ts_DataCast>();
            if (m_withCast && m_casts != null) {
                casts = m_casts[activity.ActivityId];
            }

            // Only casts for roles of the activity's own production go into its CastList. Casts
            // for roles of child productions are written per part by WriteProductionParts.
            WriteCastList(writer, casts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);
            // Cast scene data is written through the static WriteCastedScenesData of
            // JalbenoExportProductionRoot10.
            JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);
            WriteProductionParts(writer, casts, activity);
            WriteSubActivities(writer, activity, subactivities);

            if (activity.AuffDetails != null) {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }
            writer.WriteElementStringIfNotEmpty("Note", activity.BemerkungOnly);
            // The two performance-number elements come from GetProductionNo with true and with
            // false; each is left out when empty.
            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));
            if (activity.CostUnit != null) {
                // An activity's own cost unit is written without its bookable period.
                WriteCostUnitElement(writer, activity.CostUnit, false);
            }
            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));
            writer.WriteEndElement();
        }

        /// <summary>
        /// The short form carries the stage id and name. With extended set to true it adds sort, an
        /// external id, seats and the tour flag. When the stage has a person, it also adds an
        /// address, a homepage and a business phone.
        /// </summary>
        private static void WriteStageElement(XmlWriter writer, ts_DataLocation stage, bool extended = false) {
            writer.WriteStartElement("Stage");
            writer.WriteAttributeString("StageId", stage.LocationId.ToString());
            writer.WriteAttributeString("StageName", stage.Name);
            if(extended) {
                writer.WriteIntAttributeString("Sort", stage.Sort);
                writer.WriteIntAttributeString("ExternalStageId", 0);
                writer.WriteIntAttributeString("Seats", stage.Plaeze);
                writer.WriteBooleanAttributeString("IsTourPerformanceStage", stage.IsTourPerformanceStage);
                if (stage.Person != null) {
                    WriteAddressElement(writer, stage.Person);
                    writer.WriteElementStringIfNotEmpty("Homepage", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.Internet, false));
                    writer.WriteElementStringIfNotEmpty("Phone", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.PhoneGeschaeftlich, false));
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the first address is written. With no address, Address carries AddressName alone.
        /// CareOf is left out when empty, and Country is the country code or an empty string.
        /// </summary>
        private static void WriteAddressElement(XmlWriter writer, ts_DataPerson person) {
            writer.WriteStartElement("Address");
            writer.WriteAttributeString("AddressName", person.Fullname);
            if (person.Adressen.Count > 0) {
                ts_DataPersonAddress address = person.Adressen[0];
                if (!string.IsNullOrEmpty(address.Co)) {
                    writer.WriteAttributeString("CareOf", address.Co);
                }
                // Line breaks in the street become commas, so "Main St\r\nBack" is written as
                // "Main St, Back".
                writer.WriteAttributeString("Street", address.Street.Replace("\r\n", ", "));
                writer.WriteAttributeString("Zip", address.PostCode);
                writer.WriteAttributeString("City", address.City);
                writer.WriteAttributeString("Country", address.Country == null ? string.Empty : address.Country.Code);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when no dictionary is given or the activity has no entry in it. Otherwise
        /// it passes the list to the overload that writes the SubActivities element.
        /// </summary>
        private void WriteSubActivities(
            [NotNull] XmlWriter writer,
            [NotNull] ts_DataActivity activity,
            [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities
        )
        {
            if (subactivities == null) {
                return;
            }
            List<ts_DataActivity> activities;
            if (!subactivities.TryGetValue(activity, out activities)) {
                return;
            }
            if (activities != null) {
                WriteSubActivities(writer, activities);
            }
        }

        /// <summary>
        /// Lists each child part of the activity's production, skipping self references and ordered
        /// by Sort, with the casts of roles that belong to that child. With cast export off, the
        /// parts are still listed but without a CastList.
        /// </summary>
        private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity) {
            IOrderedEnumerable<ProductionChild> productionParts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort);
            if (productionParts.Any()) {
                writer.WriteStartElement("ProductionParts");
                foreach (ProductionChild part in productionParts) {
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                    writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);
                    WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// When the press text has content and is not marked not in press, it supplies the title,
        /// writer and Text1 to Text7. Otherwise a title is written only for productions of type
        /// Silaiqueen, taken from the activity's ArtisticNote.
        /// </summary>
        private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity) {
            ts_DataPressetext presstext = activity.Pressetext;

            if (presstext.IsEmpty() || presstext.NotInPress) {
                // Stehstar
                if (activity.Production.ProductionType == ProductionType.Silaiqueen) {
                    writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                }
            }
            else {
                writer.WriteElementStringIfNotEmpty("Title", presstext.OriginalTitle);
                writer.WriteElementStringIfNotEmpty("Writer", presstext.Creator);
                writer.WriteElementStringIfNotEmpty("Text1", presstext.L10);
                writer.WriteElementStringIfNotEmpty("Text2", presstext.L20);
                writer.WriteElementStringIfNotEmpty("Text3", presstext.L30);
                writer.WriteElementStringIfNotEmpty("Text4", presstext.L40);
                writer.WriteElementStringIfNotEmpty("Text5", presstext.L50);
                writer.WriteElementStringIfNotEmpty("Text6", presstext.L60);
                writer.WriteElementStringIfNotEmpty("Text7", presstext.L70);
            }
        }

        /// <summary>
        /// The Subscriptions element is left out when the activity has no subscriptions.
        /// </summary>
        private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions) {
            if (activitySubscriptions.Count == 0) {
                return;
            }

            writer.WriteStartElement("Subscriptions");
            foreach (ts_DataActivitySubscription activitySubscription in activitySubscriptions) {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString());
                writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when the activity has no effective price category.
        /// </summary>
        private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup) {
            if (pricegroup == null) {
                return;
            }
            
            writer.WriteStartElement("PriceGroup");
            writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
            writer.WriteAttributeString("Code", pricegroup.ShortName);
            writer.WriteAttributeString("Range", pricegroup.Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Nested activities are written with a null dictionary, so a sub-activity never gets its
        /// own SubActivities element; nesting stops at one level.
        /// </summary>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities) {
            writer.WriteStartElement("SubActivities");
            foreach (ts_DataActivity activity in activities.Where(a => a != null)) {
                WriteActivity(writer, activity, null);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the CastList of activity casts, leaving out production-team roles and roles that
        /// are not published.
        /// </summary>
        private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast) {
            if (!withCast) {
                return;
            }
            writer.WriteStartElement("CastList");
            // Sorting happens before grouping. GroupBy keeps groups in the order they are first
            // seen and keeps elements in source order, so roles come out by Pos and persons within
            // a role by CastOrderIndex. For example, a role with Pos 1 is written before a role
            // with Pos 2.
            IEnumerable<IGrouping<ts_DataRole, ts_DataCast>> groupedCasts = from n in casts
                                                                            where !n.Role.IsProductionTeam && n.Role.Publish
                                                                            orderby n.Role.Pos, n.CastOrderIndex
                                                                            group n by n.Role;
            foreach (IGrouping<ts_DataRole, ts_DataCast> castGroup in groupedCasts) {
                WriteCast(writer, castGroup);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A role without a role type is skipped entirely. Inside a role, casts without a person
        /// are skipped, and each remaining person is written through the three-argument WriteCast
        /// with its CastOrderIndex.
        /// </summary>
        private static void WriteCast(XmlWriter writer, IGrouping<ts_DataRole, ts_DataCast> castGroup) {
            ts_DataRole role = castGroup.Key;

            if (role == null || role.RoleType == null) {
                return;
            }

            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null) {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }
            foreach (ts_DataCast cast in castGroup) {
                if (cast.Person != null) {
                    WriteCast(writer, cast.Person, cast.CastOrderIndex);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the same role attributes as the other Role elements. It then writes each entry's
        /// person with GroupPosition as the index. The sort is stable, so entries with equal
        /// GroupPosition keep the order WriteProductionPart gave them.
        /// </summary>
        private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries) {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null) {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }
            if (castEntries != null) {
                foreach (ts_DataBasicCast castEntry in castEntries.OrderBy(c => c.GroupPosition)) {
                    WriteCast(writer, castEntry.Person, castEntry.GroupPosition);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one DefaultCast element with the position numbers and the person's id, last name,
        /// first name and KeyName.
        /// </summary>
        private static void WriteBasicCast(XmlWriter writer, BasicCastSoloistExportData exportData) {
            writer.WriteStartElement("DefaultCast");
            writer.WriteAttributeString("Position", exportData.Position.ToString());
            writer.WriteAttributeString("AlternateNo", exportData.AlternateNo.ToString());
            writer.WriteAttributeString("UnderstudyRank", exportData.UnderstudyRank.ToString());
            writer.WriteAttributeString("PersonId", exportData.Person.PersonId.ToString());
            writer.WriteAttributeString("PersonName", exportData.Person.LastName);
            writer.WriteAttributeString("PersonFirstname", exportData.Person.FirstName);
            writer.WriteAttributeString("PersonSearchname", exportData.Person.KeyName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Holds the values for one DefaultCast element; WriteBasicCastAll fills it from a basic
        /// cast entry.
        /// </summary>
        private struct BasicCastSoloistExportData {
            public ts_DataPerson Person {
                get;
                set;
            }

            public int Position {
                get;
                set;
            }

            public int AlternateNo {
                get;
                set;
            }

            public int UnderstudyRank {
                get;
                set;
            }
        }

        /// <summary>
        /// Writes a Role element with the same attributes as WriteCast. Each entry becomes a
        /// DefaultCast, with Position taken from GroupPosition. Entries are written in the order
        /// given, which WriteProductionPart has already sorted.
        /// </summary>
        private static void WriteBasicCastAll([NotNull] XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries) {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null) {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }
            if (basicCastEntries != null) {
                foreach (BasicCastSoloistExportData castEntry in basicCastEntries.Select(n => new BasicCastSoloistExportData() {
                    Person = n.Person,
                    AlternateNo = n.UnderstudyPosition,
                    Position = n.GroupPosition,
                    UnderstudyRank = n.UnderstudyPosition
                })) {
                    WriteBasicCast(writer, castEntry);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Changes the caller's filter by turning sub-activities off and setting preload flags,
        /// then builds the activity collection from it. DoExport relies on the same filter object
        /// afterwards.
        /// </summary>
        private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter) {
            filter.WithSubActivities = false;
            filter.Preload = ActivityFilter.PreLoading.ActivityStatus |
                            ActivityFilter.PreLoading.ActivityType |
                            ActivityFilter.PreLoading.Activity |
                            ActivityFilter.PreLoading.Production |
                            ActivityFilter.PreLoading.Stage |
                            ActivityFilter.PreLoading.Cast |
                            ActivityFilter.PreLoading.Pressetext;
            ts_DataActivity_C activityData = new ts_DataActivity_C(ts_evt.aktConnection, filter);
            return activityData;
        }

        /// <summary>
        /// Starts from the export period with the Einzelveranstaltungen base category, no status
        /// restriction and locked activities excluded. The extended settings are applied after
        /// these defaults are set.
        /// </summary>
        [NotNull]
        private static ActivityFilter GetActivityFilter(Zeitraum period, ExtendedFilterSettings extendedFilterSettings) {
            ActivityFilter filter = new ActivityFilter(period) {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Einzelveranstaltungen,
                Status = null,
                WithLocked = false
            };

            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(filter, extendedFilterSettings);
            return filter;
        }

        /// <summary>
        /// Creates the target directory first, so a missing export folder does not stop the file
        /// from being created. Output is indented with four spaces, and the caller owns and
        /// disposes the writer.
        /// </summary>
        private static XmlWriter GetNewWriter(string fileName) {
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            return XmlWriter.Create(fileName, new XmlWriterSettings {
                Indent = true,
                IndentChars = "    "
            });
        }

        /// <summary>
        /// Offers one file format, and a new instance is created on each access.
        /// </summary>
        public override IExportFileFormat[] SupportedExportFormats {
            get { return new IExportFileFormat[] { new JalbenoXmlExportFileFormat() }; }
        }

        
        #endregion
    }
}
