/*
 * Writes a plan export to one indented XML file: a root element holding the export settings, then
 * a Seasons tree in which each season lists its productions, and each production its parts,
 * activities, sub-activities and cost units. DoExport drives the run. It builds one
 * ActivityFilter, loads the activities, and reuses the same filter to load their sub-activities.
 * When cast export is on, it also fills the m_casts lookup before any production is written.
 * m_withCast and m_casts are instance state set in DoExport and read later by WriteProductions and
 * WriteActivity, so those writers rely on DoExport running first.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.Export.Xml;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Export;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
    public partial class JalbenoExportProductionRoot8 : ActivityExportBase
    {
        /// <summary>
        /// Cast entries keyed by ActivityId, built in DoExport only when m_withCast is true; it is
        /// not cleared between runs, so readers test m_withCast before using it.
        /// </summary>
        private ILookup<int, ts_DataCast> m_casts;
        /// <summary>
        /// Set at the start of each DoExport from the cast export period and read by the
        /// production, activity and cast writers; when false, every cast list is skipped.
        /// </summary>
        private bool m_withCast;

        /// <summary>
        /// Written as the Format attribute of the root element, so changing it changes the exported
        /// file.
        /// </summary>
        [LocalizationRequired(false)]
        public override string Name
        {
            get { return "Jalbeno XML"; }
        }


        /// <summary>Gets the version number of the export-plugin.</summary>
        /// <value>Holds the current version-number of the export as string.</value>
        /// <remarks>
        ///     Uses the following format for version-numbers:<br />
        ///     &lt;MajorVersionNumber&gt;.&lt;MinorVersionNumber&gt; (example: 1.23 )
        /// </remarks>
        public override string Version
        {
            // Written as the root element's Version attribute; Revision is appended only to the
            // leading XML comment.
            get { return "8.0"; }
        }

        public override string Revision
        {
            get { return "3"; }
        }

        /// <summary>Gets a value indicating whether this provider is obsolete.</summary>
        /// <value><c>true</c> if this provider is obsolete; otherwise, <c>false</c>.</value>
        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>The do export .</summary>
        /// <param name="settings">The settings .</param>
        /// <returns>The <see cref="ExportResult"/>.</returns>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // The output file is named after the plan export and placed in its resolved export
            // path; this same path is returned as the only exported file.
            var filename = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

            // Disposing the writer at the end of the using block flushes and closes the file, so
            // all writing, including the root end element, must stay inside it.
            using (var writer = GetNewWriter(filename))
            {
                // Cast is exported only for a non-empty cast period whose start year is not 1900
                // or whose end year is not 3000; a period starting in year 1900 and ending in year
                // 3000 yields false, while moving either end to another year yields true.
                m_withCast = !settings.CastExportPeriod.IsEmpty &&
                    (settings.CastExportPeriod.Start.Year != 1900 ||
                     settings.CastExportPeriod.End.Year != 3000);

                writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);
                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                // The "s" format gives a sortable local timestamp without offset.
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                // Settings are written first, so Exportsettings precedes Seasons under the root.
                WriteSettings(writer, settings, m_withCast);


                // The same filter object is reused: GetActivityData switches sub-activities off
                // and sets preloading, then the next two lines turn sub-activities on and set the
                // loaded activities as parents, so GetSubActivities fetches only their children.
                ActivityFilter filter = GetActivityFilter(settings.ExportPeriod);
                ts_DataActivity_C activities = GetActivityData(filter);
                filter.WithSubActivities = true;
                filter.ParentActivities = activities;

                var subactivities = GetSubActivities(filter);


                // Cast loading happens before WriteProductions because WriteActivity reads
                // m_casts; when m_withCast is false, m_casts keeps its earlier value, and every
                // reader checks m_withCast first.
                if (m_withCast)
                {
                    var castFilter = new CastFilter(activities)
                    {
                        OnlyPublished = true,
                        OnlyPublic = true
                    };

                    var roleCollection = new ts_DataCast_C(ts_evt.aktConnection,
                        castFilter, null);
                    roleCollection.LoadRoles();
                    roleCollection.LoadPersons();

                    // Grouping by ActivityId lets WriteActivity fetch an activity's cast with one
                    // indexer call; a missing id yields an empty sequence rather than an error.
                    m_casts = roleCollection.ToLookup(n => n.ActivityId);
                }

                // Productions come from the loaded activities; the activities and the sub-activity
                // map are passed along so each production can pick out its own dated activities.
                WriteProductions(writer, activities.LoadStuecke(true, true, true), activities, subactivities, settings);

                writer.WriteEndElement();
            }

            return new ExportResult()
            {
                ExportedFiles = new[] { filename }
            };
        }

        /// <summary>
        /// Groups the sub-activities by ParentActivity into one list per parent; WriteSubActivities
        /// later looks parents up in this map, so a match depends on ts_DataActivity equality
        /// between the key and the activity being written.
        /// </summary>
        private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
        {
            return new ts_DataActivity_C(ts_evt.aktConnection, filter, null)
                .GroupBy(a => a.ParentActivity)
                .ToDictionary(a => a.Key, a => a.ToList());
        }

        /// <summary>
        /// Writes the Exportsettings block: the export period as yyyy-MM-dd dates and the WithCast
        /// flag as lower-case "true" or "false" using invariant formatting.
        /// </summary>
        private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
        {
            writer.WriteStartElement("Exportsettings");

            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Carries the fields that WriteBasicCastAll maps from one default-cast entry into
        /// WriteBasicCast.
        /// </summary>
        private struct BasicCastSoloistExportData
        {
            public ts_DataPerson Person { get; set; }
            public int Position { get; set; }
            public int AlternateNo { get; set; }
            public int UnderstudyRank { get; set; }
        }

        /// <summary>
        /// Writes the Seasons tree: for each season overlapping the export period, the productions
        /// that list that season, with their parts, cast lists, activities dated inside that season
        /// and cost units. Progress is reported once before the loop and then once per Production
        /// element written, so a production belonging to two exported seasons advances itemIndex
        /// twice against the single itemCount.
        /// </summary>
        private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings)
        {
            var itemCount = productions.Count;
            var itemIndex = 0;
            ReportProgress(itemIndex, itemCount);

            // Stays empty when cast is off, so every basic-cast filter below yields nothing.
            IEnumerable<ts_DataBasicCast> activeBasicCast = Enumerable.Empty<ts_DataBasicCast>();

            if (m_withCast)
            {
                // Default cast is loaded once: for the seasons overlapping the period, published
                // only, and for every distinct child production of every part. It is then narrowed
                // to published, non-secret roles. The result is a lazy query that each production
                // and part filters again by production and season.
                var cff = new BasicCastFilter
                {
                    Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
                    OnlyPublished = true,
                    Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction)).Distinct()
                };

                activeBasicCast = new ts_DataBasicCast_C(ts_evt.aktConnection, cff).Where(aa => aa.Role.Publish && !aa.IsSecret);
            }

            writer.WriteStartElement("Seasons");

            // GetOverlappingSeasons is called again here; a season with no matching production
            // still gets an empty Productions element.
            foreach (ts_DataSeason season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
            {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);

                writer.WriteStartElement("Productions");

                // A production is written under every exported season its Seasons list contains,
                // and not at all if it lists none of them.
                foreach (ts_DataProduction production in productions.Where(n => n.Seasons.Contains(season)))
                {
                    ReportProgress(++itemIndex, itemCount);

                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);
                    writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString().ToLower());

                    writer.WriteStartElement("Genre");
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();

                    // Narrows the default cast to this production and season through
                    // ExportTools.IsBasicCastOfProductionInSeason.
                    var basicCastOfProductionInSeason =
                        activeBasicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n,
                            production.ProductionId, season));

                    WriteProductionPart(writer, production, basicCastOfProductionInSeason, m_withCast);

                    // Parts whose child id equals the parent id are the production itself and are
                    // skipped; the rest are ordered by Sort, and the ProductionParts wrapper
                    // appears only when at least one remains.
                    var prodChild = production.ProductionParts
                        .Where(n => n.ChildProductionId != n.ParentProductionId)
                        .OrderBy(n => n.Sort);

                    if (prodChild.Any())
                    {
                        writer.WriteStartElement("ProductionParts");

                        foreach (ProductionChild part in prodChild)
                        {
                            writer.WriteStartElement("Production");
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());

                            // Each part gets its own default cast, matched by the child production
                            // id within the same season.
                            var basicCastOfProductionPartInSeason =
                                activeBasicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n,
                                    part.ChildProductionId, season));

                            WriteProductionPart(writer, part.ChildProduction, basicCastOfProductionPartInSeason, m_withCast);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    // Only activities of this production whose Date lies inside the season period
                    // are written, so each activity is placed under the season containing its
                    // date.
                    WriteActivities(writer, activities.Where(n => (n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date))), subactivities);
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
        /// Scans every cached cost unit for those linked to this production and writes them with
        /// their bookable period; when none match, no CostUnits element is written.
        /// </summary>
        private void WriteCostUnits(XmlWriter writer, ts_DataProduction production)
        {
            var costUnits = ts_evt.DataCache.GetMasterDataList<ts_DataCostUnit_C, ts_DataCostUnit>()
                .Where(c => c.Productions.Any(n => n.ProductionId == production.ProductionId))
                .ToList();

            if (costUnits.Count == 0)
                return;

            writer.WriteStartElement("CostUnits");
            foreach (var costUnit in costUnits)
            {
                WriteCostUnitElement(writer, costUnit, true);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one CostUnit element; BookableFrom and BookableTo are added only when
        /// addBookablePeriod is true and the value is present, and the quoted dashes in the format
        /// are literal separators.
        /// </summary>
        private static void WriteCostUnitElement(XmlWriter writer, ts_DataCostUnit costUnit, bool addBookablePeriod = true)
        {
            writer.WriteStartElement("CostUnit");
            writer.WriteAttributeString("CostUnitId", costUnit.CostUnitId.ToString());
            writer.WriteAttributeString("Number", costUnit.Number);
            writer.WriteAttributeString("Description", costUnit.Description);
            if (addBookablePeriod)
            {
                if (costUnit.BookableFrom.HasValue)
                {
                    writer.WriteAttributeString("BookableFrom", costUnit.BookableFrom.Value.ToString("yyyy'-'MM'-'dd"));
                }

                if (costUnit.BookableTo.HasValue)
                {
                    writer.WriteAttributeString("BookableTo", costUnit.BookableTo.Value.ToString("yyyy'-'MM'-'dd"));
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a production's descriptive text elements, then, only with cast on, two lists:
        /// ProductionTeamCastList for production-team roles and DefaultCastList for the other
        /// roles. Both iterate production.Roles restricted to the Bestand module, published and
        /// owned by this production, so output order follows production.Roles, and a role with no
        /// default-cast entries is still written with no people.
        /// </summary>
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

            if (!withCast)
                return;

            writer.WriteStartElement("ProductionTeamCastList");
            // Default-cast entries are grouped per role for lookup by the role objects from
            // production.Roles; entries whose role is not among those filtered roles are not
            // written.
            var team2 = team.Where(v => v.Role.IsProductionTeam).GroupBy(v => v.Role)
                .OrderBy(c => c.Key.Pos)
                .ToDictionary(n => n.Key, n => n.ToList());
            foreach (var r in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Bestand
                                                             && r.IsProductionTeam && r.Publish &&
                                                             r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> basicCastEntries;
                // TryGetValue leaves basicCastEntries null when the role has no entries;
                // WriteProductionTeam accepts null.
                team2.TryGetValue(r, out basicCastEntries);
                WriteProductionTeam(writer, r, basicCastEntries);
            }

            writer.WriteEndElement();

            
            writer.WriteStartElement("DefaultCastList");
            // Same grouping for the non-team roles, feeding DefaultCastList; both ToDictionary
            // calls enumerate the lazy team query again.
            var team3 = team.Where(v => !v.Role.IsProductionTeam).GroupBy(v => v.Role)
                .OrderBy(c => c.Key.Pos).ToDictionary(n => n.Key, n => n.ToList());
            foreach (var r in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Bestand
                                                             && !r.IsProductionTeam && r.Publish &&
                                                             r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> basicCastEntries;
                team3.TryGetValue(r, out basicCastEntries);
                WriteBasicCastAll(writer, r, basicCastEntries);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps each non-null activity of the sequence in an Activities element; the sub-activity
        /// map is passed through so each activity can nest its children.
        /// </summary>
        private void WriteActivities([NotNull] XmlWriter writer,
            [NotNull] IEnumerable<ts_DataActivity> activities,
            [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activities");
            foreach (ts_DataActivity activity in activities.Where(activity => activity != null))
            {
                WriteActivity(writer, activity, subactivities);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Activity element with its times, flags, stage, booking status, type, price
        /// group, subscriptions, press text, cast lists, parts and sub-activities, followed by
        /// notes, performance numbers, cost unit and modification time.
        /// </summary>
        private void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
            writer.WriteAttributeString("Start", activity.Start.ToString("s"));

            var pressetext = activity.Pressetext;
            // When the press text is empty or marked NotInPress, the production's setting is used;
            // otherwise the press text's own setting wins. A press text with NotInPress set, for
            // example, falls back to activity.Production.PublicStartTime.
            writer.WriteAttributeString("PublishStartTime",
                (pressetext.IsEmpty() || pressetext.NotInPress
                        ? activity.Production.PublicStartTime
                        : pressetext.PublicStartTime)
                    .ToString().ToLower());
            writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());
            writer.WriteAttributeString("End", activity.End.ToString("s"));
            // Applies the same fallback rule as PublishStartTime, to the end time.
            writer.WriteAttributeString("PublishEndTime",
                (pressetext.IsEmpty() || pressetext.NotInPress
                        ? activity.Production.PublicEndTime
                        : pressetext.PublicEndTime)
                    .ToString().ToLower());
            writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString().ToLower());
            writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());

            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());

            // ExActivityId is written only when detail data exist and hold a non-empty external
            // id.
            if (activity.AuffDetails != null && !String.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
            {
                writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            writer.WriteStartElement("Stage");
            writer.WriteAttributeString("StageId", activity.LocationId.ToString());
            writer.WriteAttributeString("StageName", activity.Stage.Name);
            writer.WriteEndElement();

            // BookingStatus needs both the detail data and its SaleState; otherwise the element is
            // omitted.
            if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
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
            writer.WriteAttributeString("IsPerformance",
                (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
            writer.WriteEndElement();

            WritePriceGroup(writer, activity.EffectivPriceCategory);
            WriteSubscriptions(writer, activity.Subscriptions);
            WritePresstext(writer, activity);

            // casts stays empty unless cast is on and m_casts was built; the ILookup indexer
            // returns an empty sequence for an activity without cast.
            IEnumerable<ts_DataCast> casts = Enumerable.Empty<ts_DataCast>();
            if (m_withCast && m_casts != null)
            {
                casts = m_casts[activity.ActivityId];
            }

            // The main CastList keeps only roles of the activity's own production; the same casts
            // go unfiltered to WriteProductionParts, which splits them by child production.
            WriteCastList(writer, casts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);
            // Casted scene data is written by JalbenoExportProductionRoot10.WriteCastedScenesData
            // from activity.CastedScenes.
            JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);

            WriteProductionParts(writer, casts, activity);
            WriteSubActivities(writer, activity, subactivities);

            if (activity.AuffDetails != null)
            {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }

            writer.WriteElementStringIfNotEmpty("Note", activity.BemerkungOnly);
            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons",
                activity.GetProductionNo(false));

            if (activity.CostUnit != null)
            {
                // The activity's own cost unit is written without its bookable period, unlike the
                // production-level cost units.
                WriteCostUnitElement(writer, activity.CostUnit, false);
            }

            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Looks up the activity's children in the sub-activity map and writes them; a null map, a
        /// missing key or a null list writes nothing, not even an empty SubActivities element.
        /// </summary>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity,
            [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            if (subactivities == null)
                return;

            List<ts_DataActivity> subacts;
            if (!subactivities.TryGetValue(activity, out subacts))
                return;

            if (subacts != null)
            {
                WriteSubActivities(writer, subacts);
            }
        }

        /// <summary>
        /// Writes, for each child part of the activity's production, a Production element with the
        /// cast of that child production. Parts equal to the parent are skipped, the rest follow
        /// Sort, and nothing is written when no part remains.
        /// </summary>
        private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity)
        {
            var prodChild = activity.Production.ProductionParts
                .Where(n => n.ChildProductionId != n.ParentProductionId)
                .OrderBy(n => n.Sort);

            if (prodChild.Any())
            {
                writer.WriteStartElement("ProductionParts");

                foreach (ProductionChild part in prodChild)
                {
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
        /// When the press text is empty or NotInPress, only a concert writes a Title, taken from
        /// ArtisticNote; otherwise the press text's title, writer and seven text fields are
        /// written.
        /// </summary>
        private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity)
        {
            var presstext = activity.Pressetext;
            if (presstext.IsEmpty() || presstext.NotInPress)
            {
                if (activity.Production.ProductionType == ProductionType.Konzert)
                {
                    writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                }
            }
            else
            {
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
        /// Writes each subscription's number and long name; an empty list writes no Subscriptions
        /// element.
        /// </summary>
        private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions)
        {
            if (activitySubscriptions.Count == 0)
                return;

            writer.WriteStartElement("Subscriptions");
            foreach (ts_DataActivitySubscription subscription in activitySubscriptions)
            {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("SubscriptionId", subscription.zuAboNr.ToString());
                writer.WriteAttributeString("Name", subscription.Subscription.LongName);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// A null price category writes nothing; otherwise Code comes from ShortName and Range from
        /// Name.
        /// </summary>
        private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
        {
            if (pricegroup == null)
                return;

            writer.WriteStartElement("PriceGroup");
            writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
            writer.WriteAttributeString("Code", pricegroup.ShortName);
            writer.WriteAttributeString("Range", pricegroup.Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the children with a null map, so sub-activities nest only one level deep: a
        /// sub-activity's own children are never written.
        /// </summary>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities)
        {
            writer.WriteStartElement("SubActivities");
            foreach (ts_DataActivity sAct in activities.Where(a => a != null))
            {
                WriteActivity(writer, sAct, null);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the published non-team cast grouped by role. Sorting by Role.Pos, then
        /// CastOrderIndex, before GroupBy keeps that order, because GroupBy emits groups in order
        /// of first appearance and keeps element order inside each group. Two casts of role A at
        /// Pos 1 with indexes 2 and 1 and one cast of role B at Pos 2 come out as A with index 1
        /// then 2, then B. Without cast, not even an empty CastList is written.
        /// </summary>
        private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
        {
            if (!withCast)
                return;

            writer.WriteStartElement("CastList");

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
        /// Writes one Role element for a cast group. A null role, or a role without RoleType, drops
        /// the whole group, and entries without a Person are skipped. Sort, GroupSort and
        /// AlternateGroupSort come from Pos, Plakat and Leporello.
        /// </summary>
        private static void WriteCast(XmlWriter writer, IGrouping<ts_DataRole, ts_DataCast> castGroup)
        {
            ts_DataRole role = castGroup.Key;
            if (role == null || role.RoleType == null)
                return;

            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null)
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);

            foreach (ts_DataCast basicCastEntry in castGroup)
            {
                if (basicCastEntry.Person == null)
                    continue;
                WriteCast(writer, basicCastEntry.Person, basicCastEntry.CastOrderIndex);
            }

            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes a production-team Role with the same attributes as WriteCast, then each entry
        /// ordered by GroupPosition, passing GroupPosition as the order value; null entries give an
        /// empty Role.
        /// </summary>
        private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role,
            [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null)
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);

            if (castEntries != null)
            {
                foreach (ts_DataBasicCast basicCastEntry in castEntries.OrderBy(c => c.GroupPosition))
                {
                    WriteCast(writer, basicCastEntry.Person, basicCastEntry.GroupPosition);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a DefaultCast element with the three position numbers and the person's id, last
        /// name, first name and KeyName.
        /// </summary>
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
        /// Writes a default-cast Role with the shared role attributes, then one DefaultCast per
        /// entry in the given order. Position comes from GroupPosition, while AlternateNo and
        /// UnderstudyRank both come from UnderstudyPosition.
        /// </summary>
        private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", role.RoleExport);
            writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
            if (role.RoleCategory != null)
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);

            if (basicCastEntries != null)
            {
                foreach (BasicCastSoloistExportData exportData in basicCastEntries.Select(n => new BasicCastSoloistExportData
                    {
                        Person = n.Person,
                        AlternateNo = n.UnderstudyPosition,
                        Position = n.GroupPosition,
                        UnderstudyRank = n.UnderstudyPosition
                    }))
                {
                    WriteBasicCast(writer, exportData);
                }
            }

            writer.WriteEndElement();
        }


        /// <summary>
        /// Prepares the filter for the top-level activities only, with sub-activities off and
        /// production parts, details and activity data preloaded, then runs the query. It mutates
        /// the caller's filter, which DoExport then changes for the sub-activity query.
        /// </summary>
        [NotNull]
        private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
        {
            filter.WithSubActivities = false;
            filter.Preload = ActivityFilter.PreLoading.ProductionPart |
                             ActivityFilter.PreLoading.Details |
                             ActivityFilter.PreLoading.Activity;
            
            return new ts_DataActivity_C(ts_evt.aktConnection, filter, null);
        }

        /// <summary>
        /// Builds the activity filter for the export period with every base category, a null Status
        /// and WithLocked false.
        /// </summary>
        [NotNull]
        private static ActivityFilter GetActivityFilter(Zeitraum period)
        {
            return new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.All,
                Status = null,
                WithLocked = false
            };
        }

        /// <summary>
        /// Creates the target directory if needed and opens an XmlWriter indented with four spaces;
        /// the caller owns the writer and must dispose it.
        /// </summary>
        private static XmlWriter GetNewWriter(string fileName)
        {
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));

            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "    "
            };

            return XmlWriter.Create(fileName, xmlWriterSettings);
        }

        /// <summary>
        /// Returns a new array holding a single JalbenoXmlExportFileFormat on each access.
        /// </summary>
        public override IExportFileFormat[] SupportedExportFormats => new IExportFileFormat[]
        {
            new JalbenoXmlExportFileFormat()
        };
    }
}
