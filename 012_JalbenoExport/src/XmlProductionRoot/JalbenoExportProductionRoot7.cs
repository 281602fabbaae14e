using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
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

namespace Jalbeno.Export.XmlProductionRoot
{
    /// <summary>
    ///     Der Exportprovider für den Jalbeno-Export im XML-Format (Version /7)
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, SelteLor.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, SelteLor.Forms", 10)]
    public partial class JalbenoExportProductionRoot7 : ActivityExportBase
    {
        /// <summary>
        /// Structure for BasicCast of soloists, including their positions within the group.
        /// </summary>
        private struct BasicCastSoloistExportData
        {
            /// <summary>
            /// Get or sets the person.
            /// </summary>
            /// <value>The person.</value>
            public ts_DataPerson Person { get; set; }

            /// <summary>
            /// Get or sets the position of the soloist.
            /// </summary>
            /// <value>The position.</value>
            public int Position { get; set; }

            /// <summary>
            /// Get or sets the alternate no.
            /// </summary>
            /// <value>The alternate no.</value>
            public int AlternateNo { get; set; }

            /// <summary>
            /// Get or sets the understudy rank.
            /// </summary>
            /// <value>The understudy rank.</value>
            public int UnderstudyRank { get; set; }
        }

        /// <summary>
        ///     Gets the name.
        /// </summary>
        /// <value></value>
        [LocalizationRequired(false)]
        public override string Name
        {
            get { return @"Jalbeno XML"; }
        }

        /// <summary>
        ///     Gets the version.
        /// </summary>
        /// <value></value>
        public override string Version
        {
            get { return "7.0"; }
        }

        /// <summary>
        ///     Gets the revision.
        /// </summary>
        /// <value></value>
        public override string Revision
        {
            get { return "3"; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is obsolete.
        /// </summary>
        /// <value><c>true</c> if this instance is obsolete; otherwise, <c>false</c>.</value>
        public override bool IsObsolete
        {
            get { return true; }
        }

        private ILookup<int, ts_DataCast> m_casts;
        private bool m_withCast;

        /// <summary>
        /// Exports this instance.
        /// </summary>
        /// <param Name="settings">The settings.</param>
        /// <returns>
        /// List of the exported file names. A one exported file must returns as a file Id.
        /// </returns>
        public override ExportResult DoExport(IPlanExport settings)
        {
            var filename = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

            using (var writer = GetNewWriter(filename))
            {
                // The cast is exported only for a non-empty period that is not the full 1900 to
                // 3000 range; a period spanning exactly those two years counts as no cast period.
                m_withCast = !settings.CastExportPeriod.IsEmpty
                                && (settings.CastExportPeriod.Start.Year != 1900
                                    || settings.CastExportPeriod.End.Year != 3000);

                writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);
                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                WriteSettings(writer, settings, m_withCast);

                // Query Activities (parent activities only)
                var locationFilter = GetActivityFilter(settings.ExportPeriod);
                // GetActivityData forces WithSubActivities to false, so this loads parent
                // activities only; the same filter object is then reused for sub activities below.
                var parentActivities = GetActivityData(locationFilter);
                // Prepare to Query SubActivities
                locationFilter.WithSubActivities = true;
                // Sub activities are restricted to the parents just loaded, so every key of the
                // resulting dictionary should match a parent written later.
                locationFilter.ParentActivities = parentActivities;
                var subActivities = GetSubActivities(locationFilter);

                // m_casts stays unset when no cast is exported; WriteActivity checks it for null
                // before use.
                if (m_withCast)
                {
                    // Only published and public cast entries of the loaded parent activities are
                    // fetched, once, and then looked up per activity instead of queried per
                    // activity.
                    var castFilter = new CastFilter(parentActivities);
                    castFilter.OnlyPublished = true;
                    castFilter.OnlyPublic = true;
                    var casts = new ts_DataCast_C(ts_evt.aktConnection, castFilter);

                    casts.LoadRoles();
                    casts.LoadPersons(PersonPreload.None);

                    // Lookup
                    m_casts = casts.ToLookup(n => n.ActivityId);
                }

                // Productions are loaded from the parent activities, so a production without any
                // activity in the export period is not written.
                WriteProductions(writer, parentActivities.LoadStuecke(true), parentActivities, subActivities, settings);

                // Closes the root element.
                writer.WriteEndElement();
            }

            var result = new ExportResult();
            result.ExportedFiles = new[] { filename };
            return result;
        }

        /// <summary>
        /// Gets the sub activities.
        /// </summary>
        /// <param Name="filter">The filter.</param>
        /// <returns></returns>
        private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
        {
            // Sub activities are grouped by their parent activity object, so the dictionary relies
            // on the equality of ts_DataActivity to match the parents passed later.
            return new ts_DataActivity_C(ts_evt.aktConnection, filter)
                    .GroupBy(a => a.ParentActivity)
                    .ToDictionary(a => a.Key, a => a.ToList());
        }

        /// <summary>
        /// Schreibt die Settings im XML.
        /// </summary>
        /// <param Name="writer">The XmlFileWriter.</param>
        /// <param Name="settings">The planning export settings.</param>
        /// <param name="withCast">Whether to export the cast or not.</param>
        private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
        {
            writer.WriteStartElement("Exportsettings");
            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            // Lower-cased invariant text gives "true" or "false" as XML expects.
            writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Schreibt die Produktionen im XML
        /// </summary>
        /// <param Name="writer">The file writer.</param>
        /// <param Name="productions">The productions.</param>
        /// <param Name="activities">The activities.</param>
        /// <param Name="subactivities">The subactivities.</param>
        /// <param Name="settings"></param>
        private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings)
        {
            // Progress counts productions per season, so a production spanning two seasons is
            // counted twice and progress can pass count.
            var count = productions.Count;
            var progress = 0;
            ReportProgress(progress, count);

            // Stays empty without cast, so the per-production filters below yield nothing.
            var basicCastEntries = Enumerable.Empty<ts_DataBasicCast>();
            if (m_withCast)
            {
                var basiccastFilter = new BasicCastFilter();
                basiccastFilter.Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod);
                basiccastFilter.OnlyPublished = true;
                // Basic cast is queried for the child productions of all parts; a production
                // listed as its own part is included through that part.
                basiccastFilter.Productions = productions
                                        .SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction))
                                        .Distinct();
                // Null leaves the basic cast filter unrestricted by basic cast.
                basiccastFilter.BasicCasts = null;

                // Contains all BasicCastEntries of all spezified Productions
                var allBasicCastEntries = new ts_DataBasicCast_C(ts_evt.aktConnection, basiccastFilter);

                // Filter the BasicCastEntries for elegible ones (Published and public);
                basicCastEntries = allBasicCastEntries.Where(aa => aa.Role.Publish && (!aa.IsSecret));
            }

            writer.WriteStartElement("Seasons");

            // A production belonging to several overlapping seasons is written once per season,
            // each with only its activities inside that season.
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
            {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);

                writer.WriteStartElement("Productions");

                foreach (var production in productions.Where(n => n.Seasons.Contains(season)))
                {
                    ReportProgress(++progress, count);

                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);
                    // bool.ToString gives "True" or "False"; ToLower turns this into XML-style
                    // "true" or "false". The same pattern is used for all boolean attributes.
                    writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString().ToLower());

                    // Genre
                    writer.WriteStartElement("Genre");
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();

                    // filter the BasicCastEntries for the given production
                    var bcEntriesForProduction = basicCastEntries.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));

                    WriteProductionPart(writer, production, bcEntriesForProduction, m_withCast);

                    // Parts pointing back to the production itself are skipped, since the
                    // production's own data is already written above.
                    var parts = production.ProductionParts
                        .Where(n => n.ChildProductionId != n.ParentProductionId)
                        .OrderBy(n => n.Sort);

                    // The ProductionParts element is omitted entirely when there are no real child
                    // parts.
                    if (parts.Any())
                    {
                        writer.WriteStartElement("ProductionParts");

                        foreach (var part in parts)
                        {
                            writer.WriteStartElement("Production");
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());

                            var bcEntriesForChildProduction =
                                basicCastEntries.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));
                            WriteProductionPart(writer, part.ChildProduction, bcEntriesForChildProduction, m_withCast);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    // Only activities of this production whose date lies inside this season are
                    // written, so none appears in two seasons.
                    WriteActivities(
                        writer: writer,
                        activities: activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false)),
                        subactivities: subactivities);

                    // Uses the sortable "s" format, for example 2024-03-05T19:30:00, without time
                    // zone.
                    writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s"));

                    writer.WriteEndElement(); //// End of Production element
                }

                writer.WriteEndElement(); //// End of Productions element

                writer.WriteEndElement(); //// End of Season element
            }

            writer.WriteEndElement(); //// End of Seasons element
        }

        /// <summary>
        /// Write the production part of the xml file
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="production"></param>
        /// <param name="team"></param>
        /// <param name="withCast">if set to <c>true</c> [with cast].</param>
        private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IEnumerable<ts_DataBasicCast> team, bool withCast)
        {
            writer.WriteElementStringIfNotEmpty("Language", production.Language);
            writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
            writer.WriteElementStringIfNotEmpty("Text1", production.L10);
            writer.WriteElementStringIfNotEmpty("Text2", production.L20);
            writer.WriteElementStringIfNotEmpty("Text3", production.L30);
            writer.WriteElementStringIfNotEmpty("Text4", production.L40);
            writer.WriteElementStringIfNotEmpty("Text5", production.L50);
            writer.WriteElementStringIfNotEmpty("Text6", production.L60);
            writer.WriteElementStringIfNotEmpty("Text7", production.L70);

            // There is no cast, so leave. Production team List does not make any sense or less optional
            if (!withCast)
            {
                return;
            }

            writer.WriteStartElement("ProductionTeamCastList");

            //// Get teams which are assigned to a role, the not yet assigned
            var bcGrpDict = team
                .Where(pro => pro.Role.IsProductionTeam)
                .GroupBy(bc => bc.Role)
                .OrderBy(g => g.Key.Pos)
                .ToDictionary(g => g.Key, g => g.ToList());

            //// Write teams, ordered by role position
            foreach (var entry in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Dispo && r.IsProductionTeam && r.Publish  && r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> bcEntries;
                // bcEntries stays null when no entry exists for the role; WriteProductionTeam
                // accepts null.
                bcGrpDict.TryGetValue(entry, out bcEntries);
                WriteProductionTeam(writer, entry, bcEntries);
            }

            writer.WriteEndElement(); /// End of CastList element for the production team

            writer.WriteStartElement("DefaultCastList");

            //// Get BasicCasts which are assigned to a role, the not yet assigned
            var bcSingleGrpDict = team
                .Where(pro => !pro.Role.IsProductionTeam)
                .GroupBy(bc => bc.Role)
                .OrderBy(g => g.Key.Pos)
                .ToDictionary(g => g.Key, g => g.ToList());

            //// Write BasicCasts, ordered by role position
            foreach (var entry in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Dispo && !r.IsProductionTeam && r.Publish && r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> bcEntries;
                bcSingleGrpDict.TryGetValue(entry, out bcEntries);
                WriteBasicCastAll(writer, entry, bcEntries);
            }

            writer.WriteEndElement(); // End of DefaultCastGroupList element
        }

        /// <summary>
        /// Write the activities and sub activities
        /// </summary>
        /// <param name="writer">The file writer.</param>
        /// <param name="activities">The activities.</param>
        /// <param name="subactivities">The sub activities.</param>
        private void WriteActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activities");

            // Null entries are skipped rather than written as empty elements.
            foreach (var activity in activities.Where(activity => activity is object))
            {
                WriteActivity(writer, activity, subactivities);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write the activity part of the xml file
        /// </summary>
        /// <param name="writer">The file writer.</param>
        /// <param name="activity">The parent activity.</param>
        /// <param name="subactivities">The sub activities.</param>
        private void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
            writer.WriteAttributeString("Start", activity.Start.ToString("s"));

            var presstext = activity.Pressetext;
            // The press text's public start time is used only when a press text exists and is
            // meant for the press; otherwise the production's setting applies.
            writer.WriteAttributeString(
                "PublishStartTime",
                (presstext.IsEmpty() || presstext.NotInPress
                    ? activity.Production.PublicStartTime
                    : presstext.PublicStartTime).ToString().ToLower());

            writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());

            writer.WriteAttributeString("End", activity.End.ToString("s"));

            writer.WriteAttributeString("PublishEndTime",
                (presstext.IsEmpty() || presstext.NotInPress
                    ? activity.Production.PublicEndTime
                    : presstext.PublicEndTime).ToString().ToLower());

            writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString().ToLower());

            writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());

            if (activity.AuffDetails is object && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
            {
                writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            writer.WriteStartElement("Stage");
            writer.WriteAttributeString("StageId", activity.LocationId.ToString());
            writer.WriteAttributeString("StageName", activity.Stage.Name);
            writer.WriteEndElement();

            // The booking status is written only when details and a sale state both exist.
            if (activity.AuffDetails is object && activity.AuffDetails.SaleState is object)
            {
                writer.WriteStartElement("BookingStatus");
                writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
                writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("ActivityType");
            writer.WriteAttributeString("ActivityTypeId", activity.ActivityTypeId.ToString());
            writer.WriteAttributeString("Name", activity.ActivityType.Name);
            writer.WriteAttributeString("PublishName", activity.ActivityType.PrintName);
            // IsPerformance is true only for the category of a complete performance.
            writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());

            writer.WriteEndElement();

            // Gets the elebile price category, written to xml, otherwise null
            WritePriceGroup(writer, activity.EffectivPriceCategory);

            WriteSubscriptions(writer, activity.Subscriptions);

            WritePresstext(writer, activity);

            IEnumerable<ts_DataCast> activityCastEntries = Enumerable.Empty<ts_DataCast>();
            // m_casts is null when no cast was loaded, so the empty default is kept.
            if (m_withCast && m_casts != null)
            {
                activityCastEntries = m_casts[activity.ActivityId];
            }

            WriteCastList(
                writer: writer,
                casts: activityCastEntries.Where(n => n.Role.ProductionId == activity.ProductionId),
                withCast: m_withCast);

            JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);

            WriteProductionParts(writer, activityCastEntries, activity);

            WriteSubActivities(writer, activity, subactivities);

            if (activity.AuffDetails is object)
            {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }

            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            // Note that this passes allSeasons as false despite the element's name.
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));
            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));

            //// End of activity element
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write sub activities of activity, if any
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="activity"></param>
        /// <param name="subactivities"></param>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            // Sub activities are written with a null dictionary, which stops the nesting after one
            // level.
            if (subactivities is null)
            {
                return;
            }

            if (!subactivities.TryGetValue(activity, out var items))
            {
                return;
            }

            // A key may map to a null list; then no SubActivities element is written.
            if (items is object)
            {
                WriteSubActivities(writer, items);
            }
        }

        /// <summary>
        /// Write Part of productions
        /// </summary>
        /// <param name="writer">XmlTextWriter</param>
        /// <param name="casts"></param>
        /// <param name="activity">The parent activity.</param>
        private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity)
        {
            // Mirrors the part selection in WriteProductions so activity parts match production
            // parts in order.
            var parts = activity.Production.ProductionParts
                .Where(n => n.ChildProductionId != n.ParentProductionId)
                .OrderBy(n => n.Sort);

            if (parts.Any())
            {
                writer.WriteStartElement("ProductionParts");

                foreach (var part in parts)
                {
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                    writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);

                    WriteCastList(
                        writer: writer,
                        casts: casts.Where(n => n.Role.ProductionId == part.ChildProductionId),
                        withCast: m_withCast);

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// If given activity is theatre or temporary export replacement title.
        /// </summary>
        /// <param name="writer">The file writer.</param>
        /// <param name="activity">The given activity.</param>
        private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity)
        {
            var pressetext = activity.Pressetext;

            // Without a usable press text only a fallback title is possible, and only for
            // productions of type Sonstige.
            if (pressetext.IsEmpty() || pressetext.NotInPress)
            {
                // If the production has type other (the most productons have), we take the artistic note as title, cause
                // there is no FilmTitle and TV-Sendung
                if (activity.Production.ProductionType == ProductionType.Sonstige)
                {
                    writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                }

                return;
            }

            writer.WriteElementStringIfNotEmpty("Title", pressetext.OriginalTitle);
            writer.WriteElementStringIfNotEmpty("Writer", pressetext.Creator);

            writer.WriteElementStringIfNotEmpty("Text1", pressetext.L10);
            writer.WriteElementStringIfNotEmpty("Text2", pressetext.L20);
            writer.WriteElementStringIfNotEmpty("Text3", pressetext.L30);
            writer.WriteElementStringIfNotEmpty("Text4", pressetext.L40);
            writer.WriteElementStringIfNotEmpty("Text5", pressetext.L50);
            writer.WriteElementStringIfNotEmpty("Text6", pressetext.L60);
            writer.WriteElementStringIfNotEmpty("Text7", pressetext.L70);
        }

        /// <summary>
        /// Write all Subscriptionentries in xml for export
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="activitySubscriptions">XmlTextWriter and DataClass Entries</param>
        private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions)
        {
            // No entries, then leave
            if (activitySubscriptions.Count == 0)
            {
                return;
            }

            writer.WriteStartElement("Subscriptions");

            foreach (var entry in activitySubscriptions)
            {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("SubscriptionId", entry.zuAboNr.ToString());
                writer.WriteAttributeString("Name", entry.Subscription.LongName);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write pricegroup, if there is one.
        /// </summary>
        /// <param name="writer">XmlTextWriter</param>
        /// <param name="pricegroup">The pricegroup.</param>
        private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
        {
            // Activities without an effective price category get no PriceGroup element.
            if (pricegroup is null)
            {
                return;
            }

            writer.WriteStartElement("PriceGroup");
            writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
            writer.WriteAttributeString("Code", pricegroup.ShortName);
            writer.WriteAttributeString("Range", pricegroup.Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write the SubActivities part of the xml file
        /// </summary>
        /// <param name="writer">The file writer.</param>
        /// <param name="activities">The parent activities.</param>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities)
        {
            writer.WriteStartElement("SubActivities");

            foreach (var activity in activities.Where(a => a is object))
            {
                WriteActivity(writer, activity, null);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the casting part of the xml file for an activity
        /// </summary>
        /// <param name="writer">XmlTextWriter</param>
        /// <param name="casts">The casts.</param>
        /// <param name="withCast">if set to <c>true</c> [with cast].</param>
        private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
        {
            // Without cast no CastList element is written, not even an empty one.
            if (!withCast)
            {
                return;
            }

            writer.WriteStartElement("CastList");

            // Foreach Role 
            foreach (var castGroup in casts
                                        .Where(n => !n.Role.IsProductionTeam && n.Role.Publish)
                                        .OrderBy(n => n.Role.Pos)
                                        .ThenBy(n => n.CastOrderIndex)
                                        .GroupBy(n => n.Role))
            {
                WriteCast(writer, castGroup);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write the Cast part of the xml file
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="castGroup">The orderd by role casting.</param>
        private static void WriteCast(XmlWriter writer, IGrouping<ts_DataRole, ts_DataCast> castGroup)
        {
            var role = castGroup.Key;
            // Roles without a role type are skipped together with all their cast entries.
            if (role is null || role.RoleType is null)
            {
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

            if (role.RoleCategory is object)
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }

            foreach (var entry in castGroup)
            {
                // Entries without a person are skipped; the Role element is still written,
                // possibly empty.
                if (entry.Person is null)
                {
                    continue;
                }

                WriteCast(writer, entry.Person, entry.CastOrderIndex);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write the basic cast part of the xml file
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="role">The role.</param>
        /// <param name="castEntries">The cast entries.</param>
        private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());

            if (role.RoleCategory is object)
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }

            if (castEntries is object)
            {
                // Team members are ordered by group position, which is also written as their order
                // value.
                foreach (var entry in castEntries.OrderBy(c => c.GroupPosition))
                {
                    WriteCast(writer, entry.Person, entry.GroupPosition);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write the basic cast part of the xml file
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="exportData">contains position info about BasicCast</param>
        private static void WriteBasicCast(XmlWriter writer, BasicCastSoloistExportData exportData)
        {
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
        /// Write the basic cast part of the xml file
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="role">The role.</param>
        /// <param name="basicCastEntries">The basic cast entries.</param>
        private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast>  basicCastEntries)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            
            if (role.RoleCategory is object)
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }

            if (basicCastEntries is object)
            {
                // AlternateNo and UnderstudyRank are both taken from UnderstudyPosition, so they
                // always carry the same value; entries keep their incoming order.
                var data = basicCastEntries.Select(n => new BasicCastSoloistExportData
                                                        {
                                                            Person = n.Person,
                                                            AlternateNo = n.UnderstudyPosition,
                                                            Position = n.GroupPosition,
                                                            UnderstudyRank = n.UnderstudyPosition
                                                        });

                foreach (var entry in data)
                {
                    WriteBasicCast(writer, entry);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the parent activities for a specified ActivityFilter.
        /// </summary>
        /// <param name="filter">a ActivityFilter</param>
        /// <returns>The activities.</returns>
        private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
        {
            // Parent activities only; the preloads fetch the details, subscriptions and price
            // categories the export reads for every activity.
            filter.WithSubActivities = false;
            filter.Preload = ActivityFilter.PreLoading.None
                             | ActivityFilter.PreLoading.Veranstalter
                             | ActivityFilter.PreLoading.Kommentar
                             | ActivityFilter.PreLoading.Briefing
                             | ActivityFilter.PreLoading.TextBriefingDetails
                             | ActivityFilter.PreLoading.AuffuehrungDetails
                             | ActivityFilter.PreLoading.Abo
                             | ActivityFilter.PreLoading.PreisKategorien;

            return new ts_DataActivity_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// Creates a ActivityLocFilter for a given Period
        /// </summary>
        /// <param Name="period">a Period</param>
        /// <returns></returns>
        [NotNull]
        private static ActivityFilter GetActivityFilter(Zeitraum period)
        {
            // Only performance base categories are selected; a null status applies no status
            // restriction and locked activities are excluded.
            return new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.AuffuehrungsBaseCategorys,
                Status = null,
                WithLocked = false
            };
        }

        /// <summary>
        /// Gets the new writer for xml.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>System.Xml.XmlWriter.</returns>
        private static XmlWriter GetNewWriter(string fileName)
        {
            // The export directory is created if missing, since XmlWriter.Create does not create
            // directories.
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "    "
            };

            return XmlWriter.Create(fileName, settings);
        }

        /// <summary>
        /// Gets the supported export formats of this provider.
        /// </summary>
        /// <value>The supported export formats.</value>
        public override IExportFileFormat[] SupportedExportFormats
        {
            get { return new[] { new JalbenoXmlExportFileFormat() }; }
        }   
    }
}
