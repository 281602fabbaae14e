/*
 * Writes a plan export as one indented XML file. DoExport opens the writer, writes the settings,
 * loads the activities of the export period and their subactivities, and, when cast is enabled,
 * loads their published cast. It then nests the data as Seasons, Season, Productions, Production
 * and Activities, with an Activity element per activity. Cast reaches the writers in two ways:
 * per-activity cast through the m_casts lookup filled in DoExport, and per-production default cast
 * loaded in WriteProductions and passed down as arguments. The m_withCast flag set at the start of
 * DoExport gates every cast list, so DoExport must run before any write helper.
 */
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
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;
using Jalbeno.Export.Xml;

namespace Jalbeno.Export.XmlProductionRoot
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms")]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
    public partial class JalbenoExportProductionRoot6 : ActivityExportBase
    {
        /// <summary>
        /// Flat view of one default-cast entry handed to WriteBasicCast; as a struct it is copied
        /// by value into that call.
        /// </summary>
        private struct BasicCastSoloistExportData
        {
            public ts_DataPerson Person { get; set; }
            public int Position { get; set; }
            public int AlternateNo { get; set; }
            public int UnderstudyRank { get; set; }
        }

        /// <summary>
        /// Published, public per-activity cast keyed by ActivityId. It is filled in DoExport only
        /// when m_withCast is true and otherwise stays as it was, so WriteActivity checks it for
        /// null before indexing. Indexing an ILookup with an absent key yields an empty sequence,
        /// not an exception.
        /// </summary>
        ILookup<int, ts_DataCast> m_casts;
        /// <summary>
        /// Set at the start of each DoExport and read by every cast-writing path after that,
        /// including the static helpers, which receive it as a parameter.
        /// </summary>
        bool m_withCast;

        /// <summary>
        /// The same fixed text serves as the Format attribute of the root element and as the format
        /// name in the leading comment.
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
            get { return "6.0"; }
        }

        /// <summary>
        /// Appended after FullName and a dot in the XML comment at the top of each file.
        /// </summary>
        public override string Revision
        {
            get { return "6"; }
        }

        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>
        /// Produces one file, named after settings.Name, in the resolved export path, and returns
        /// that path as the only exported file. The using block disposes the writer, which closes
        /// the file even when writing throws.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            ExportResult result = new ExportResult();

            // For example, a setting named Plan under the resolved path out gives out/Plan.xml.
            // XmlWriter.Create replaces any existing file of that name.
            string filename = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");


            using (XmlWriter writer = GetNewWriter(filename))
            {
                // Cast is exported only for a non-empty cast period that does not both start in
                // year 1900 and end in year 3000. A period from 1900 to 3000 gives false; a period
                // starting in 1900 and ending in any other year gives true.
                m_withCast = !settings.CastExportPeriod.IsEmpty &&
                    (settings.CastExportPeriod.Start.Year != 1900 || settings.CastExportPeriod.End.Year != 3000);

                // Written before WriteStartElement, so the comment stands outside and before the
                // Jalbeno root element.
                writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);
                writer.WriteStartElement("Jalbeno");

                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                // The sortable "s" pattern of local time carries no zone offset.
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                // Called before any data is loaded, so Exportsettings is always the first child of
                // the root.
                WriteSettings(writer, settings, m_withCast);

                // One filter object is reused. GetActivityData forces WithSubActivities off and
                // sets the preloading, and the next two lines switch the filter to subactivity
                // mode bound to the loaded parents, so this order of calls must be kept.
                var filter = GetActivityFilter(settings.ExportPeriod);
                var activitiqies = GetActivityData(filter);

                filter.WithSubActivities = true;
                filter.ParentActivities = activitiqies;

                // The resulting map is keyed by parent activity objects, so the lookups in
                // WriteSubActivities depend on ts_DataActivity equality.
                var subactivities = GetSubActivities(filter);

                if (m_withCast)
                {
                    // Restricted to the main activities and to published, public cast. Roles and
                    // persons are loaded before grouping because WriteCastList and WriteCast read
                    // each cast's Role and Person.
                    var cast = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(activitiqies) { OnlyPublished = true, OnlyPublic = true });
                    cast.LoadRoles();
                    cast.LoadPersons();
                    m_casts = cast.ToLookup(n => n.ActivityId);
                }

                // The production collection comes from the loaded activities. The same activities
                // and the subactivity map are passed along so that each production can write its
                // own activities.
                WriteProductions(writer, activitiqies.LoadStuecke(true, true, true), activitiqies, subactivities, settings);



                // Closes the Jalbeno root element opened above.
                writer.WriteEndElement();
            }

            result.ExportedFiles = new[] { filename, };
            return result;
        }

        /// <summary>
        /// Runs the query with the filter that DoExport prepared for subactivities and maps each
        /// parent to the list of its subactivities. A parent without subactivities gets no key,
        /// which WriteSubActivities treats as nothing to write. GroupBy gives each parent one key,
        /// so ToDictionary never sees a duplicate.
        /// </summary>
        IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
        {
            return new ts_DataActivity_C(ts_evt.aktConnection, filter).GroupBy(a => a.ParentActivity).ToDictionary(a => a.Key, a => a.ToList());
        }

        /// <summary>
        /// Writes the export period as yyyy-MM-dd dates. The WithCast value is the computed flag
        /// passed in, not the raw cast period, so a cast period running from 1900 to 3000 is
        /// reported as false.
        /// </summary>
        static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
        {
            writer.WriteStartElement("Exportsettings");
            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            // Boolean.ToString gives True or False, and ToLower turns these into the XML-style
            // true and false.
            writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Builds the Seasons tree. Each season overlapping the export period receives the
        /// productions that list it in their Seasons. Each production receives its genre, its texts
        /// and default cast, its parts, and the activities dated within that season. The default
        /// cast is loaded once for all production parts and then filtered per production and
        /// season.
        /// </summary>
        void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings)
        {
            // i advances once per production per season, so a production listed in two exported
            // seasons moves progress twice.
            int cnt = productions.Count;
            int i = 0;
            ReportProgress(i, cnt);

            IEnumerable<ts_DataBasicCast> allCasts = Enumerable.Empty<ts_DataBasicCast>();
            if (m_withCast)
            {
                // Default cast is requested only for the child productions of production parts,
                // across all overlapping seasons. A production's own default cast is included when
                // the production is listed as its own part.
                var filter = new BasicCastFilter
                {
                    Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
                    OnlyPublished = true,
                    Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction)).Distinct(),
                };
                // Keeps only entries with a published role that are not secret. This is a deferred
                // Where over the loaded collection, so each filter below scans it again when
                // enumerated.
                allCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, filter).Where(aa => aa.Role.Publish && !aa.IsSecret);
            }

            writer.WriteStartElement("Seasons");
            // A season with no matching production still produces an empty Productions element.
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
            {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);
                writer.WriteStartElement("Productions");

                // A production appears under every overlapping season it lists, so it can occur
                // more than once in the file.
                foreach (var production in productions.Where(n => n.Seasons.Contains(season)))
                {
                    ReportProgress(++i, cnt);

                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);
                    writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString().ToLower());

                    // Genre
                    writer.WriteStartElement("Genre");
                    // Genre is read without a null check, so every exported production needs a
                    // Genre.
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();

                    // Deferred; this filter is only enumerated inside WriteProductionPart when
                    // m_withCast is true.
                    var castsOfProductionInSeason = allCasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));

                    WriteProductionPart(writer, production, castsOfProductionInSeason, m_withCast);

                    // Stueckteile
                    var productionPartsInSeason = production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort);
                    // Any keeps the ProductionParts element out of the output when there are no
                    // real parts.
                    if (productionPartsInSeason.Any())
                    {
                        writer.WriteStartElement("ProductionParts");
                        foreach (var part in productionPartsInSeason)
                        {
                            writer.WriteStartElement("Production");
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());

                            // Each part gets the default cast of its child production in the same
                            // season, not the cast of the parent.
                            var castsOfProductionpartInSeason = allCasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));

                            WriteProductionPart(writer, part.ChildProduction, castsOfProductionpartInSeason, m_withCast);

                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }

                    // Matches on production id and on a date inside the season period, so each
                    // activity lands under the season that contains its date. Subactivities are
                    // not in this list; they appear only nested under their parent.
                    var activitiesOfProductioninSeason = activities.Where(
                        n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date));

                    WriteActivities(writer, activitiesOfProductioninSeason, subactivities);


                    // Written after the activities as the last child of Production.
                    writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s"));
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the texts of one production and, with cast enabled, its production team and
        /// default cast lists; the same routine serves top-level productions and their parts. Roles
        /// come from the production's own published Theaterdisposition roles. A role with no cast
        /// entry still gets an empty Role element, and cast entries whose role is not in that list
        /// are not written.
        /// </summary>
        static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IEnumerable<ts_DataBasicCast> team, bool withCast)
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

            // Without cast, both list elements are left out entirely rather than written empty.
            if (!withCast)
            {
                return;
            }

            writer.WriteStartElement("ProductionTeamCastList");

            // The grouping serves only as a role-to-entries lookup, and output order follows
            // production.Roles; matching relies on equality between each entry's Role and the
            // production's role objects.
            var teamCastEntriesByRole = team.Where(n => n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(g => g.Key.Pos).ToDictionary(g => g.Key, g => g.ToList());

            foreach (var role in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Theaterdisposition && r.IsProductionTeam && r.Publish && r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> basicCastEntries;
                // For a role with nobody cast, TryGetValue leaves basicCastEntries null, and
                // WriteProductionTeam then writes the Role element with no persons.
                teamCastEntriesByRole.TryGetValue(role, out basicCastEntries);

                WriteProductionTeam(writer, role, basicCastEntries);
            }

            writer.WriteEndElement();

            writer.WriteStartElement("DefaultCastList");
            // Same lookup as for the team, built from the entries whose role is not production
            // team.
            var castEntriesByRole = team.Where(n => !n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(g => g.Key.Pos).ToDictionary(g => g.Key, g => g.ToList());
            foreach (var role in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Theaterdisposition && !r.IsProductionTeam && r.Publish && r.ProductionId == production.ProductionId))
            {
                List<ts_DataBasicCast> basicCastEntries;
                castEntriesByRole.TryGetValue(role, out basicCastEntries);

                WriteBasicCastAll(writer, role, basicCastEntries);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Always writes an Activities element, even an empty one, and skips null entries. The
        /// subactivity map is passed through so each activity can nest its own children.
        /// </summary>
        void WriteActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activities");
            foreach (var activity in activities.Where(activity => activity != null))
            {
                WriteActivity(writer, activity, subactivities);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Activity element: attributes first, then stage, booking status, type, price,
        /// subscriptions, press text, cast, casted scenes, production parts, subactivities and
        /// closing notes. It is called with the subactivity map for top-level activities and with
        /// null for subactivities, so nesting stops at one level.
        /// </summary>
        void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
            writer.WriteAttributeString("Start", activity.Start.ToString("s"));
            var press = activity.Pressetext;
            // When the press text is empty or NotInPress is set, the production's PublicStartTime
            // is used; otherwise the press text's own flag is used. For example, NotInPress set to
            // true means the production value is written.
            writer.WriteAttributeString("PublishStartTime", (press.IsEmpty() || press.NotInPress ? activity.Production.PublicStartTime : press.PublicStartTime).ToString().ToLower());
            writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());
            writer.WriteAttributeString("End", activity.End.ToString("s"));
            writer.WriteAttributeString("PublishEndTime", (press.IsEmpty() || press.NotInPress ? activity.Production.PublicEndTime : press.PublicEndTime).ToString().ToLower());
            writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString().ToLower());
            writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());

            // The external id attribute appears only when details exist and the id is non-empty;
            // otherwise it is absent rather than empty. It must stay before the first child
            // element, because XmlWriter accepts attributes only while the start tag is open.
            if (activity.AuffDetails != null && !String.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
            {
                writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            // Stage
            writer.WriteStartElement("Stage");
            // The id comes from LocationId while the name comes from the Stage object.
            writer.WriteAttributeString("StageId", activity.LocationId.ToString());
            writer.WriteAttributeString("StageName", activity.Stage.Name);
            writer.WriteEndElement();

            // Booking State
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
            // True only when the type's category is Performance.
            writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
            writer.WriteEndElement();

            // PriceGroup
            WritePriceGroup(writer, activity.EffectivPriceCategory);

            // Subscriptions
            WriteSubscriptions(writer, activity.Subscriptions);

            // Presstext
            WritePresstext(writer, activity);

            // Starts empty so the cast writers work even when cast loading was skipped or the
            // lookup holds no entry for this activity.
            IEnumerable<ts_DataCast> aktCasts = Enumerable.Empty<ts_DataCast>();
            if (m_withCast && m_casts != null)
            {
                aktCasts = m_casts[activity.ActivityId];
            }

            // Castlist
            WriteCastList(writer, aktCasts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);

            // Delegates the CastedScenes of the activity to the static writer of
            // JalbenoExportProductionRoot10.
            JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);

            // Passes the whole activity cast, which WriteProductionParts narrows per child
            // production.
            WriteProductionParts(writer, aktCasts, activity);

            WriteSubActivities(writer, activity, subactivities);

            // The change note is written only when AuffDetails exists.
            if (activity.AuffDetails != null)
            {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }
            // The two calls differ only in their flag and feed NumberOfPerformance and
            // NumberOfPerformanceAllSeasons respectively.
            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));

            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the subactivities of the activity. It writes nothing when the map is null (as for
        /// subactivities themselves), when the activity has no key, or when its list is null.
        /// </summary>
        void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
        {
            if (subactivities == null)
            {
                return;
            }

            List<ts_DataActivity> subActivities;
            if (!subactivities.TryGetValue(activity, out subActivities))
            {
                return;
            }

            if (subActivities == null)
            {
                return;
            }

            WriteSubActivities(writer, subActivities);
        }

        /// <summary>
        /// For each part of the activity's production other than the production itself, ordered by
        /// Sort, writes a Production element with the activity cast whose role belongs to that
        /// child production. With m_withCast false the parts are still listed, without a CastList.
        /// </summary>
        void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity)
        {
            var parts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort);

            if (parts.Any())
            {
                writer.WriteStartElement("ProductionParts");
                foreach (var part in parts)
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
        /// Writes the press title, author and texts. When the press text is empty or NotInPress is
        /// set, only a Veranstaltung production gets a Title, taken from ArtisticNote, and nothing
        /// else is written.
        /// </summary>
        static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity)
        {
            var press = activity.Pressetext;
            if (press.IsEmpty() || press.NotInPress)
            {
                if (activity.Production.ProductionType == ProductionType.Veranstaltung)
                {
                    writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                }
                return;
            }

            writer.WriteElementStringIfNotEmpty("Title", press.OriginalTitle);

            writer.WriteElementStringIfNotEmpty("Writer", press.Creator);

            writer.WriteElementStringIfNotEmpty("Text1", press.L10);
            writer.WriteElementStringIfNotEmpty("Text2", press.L20);
            writer.WriteElementStringIfNotEmpty("Text3", press.L30);
            writer.WriteElementStringIfNotEmpty("Text4", press.L40);
            writer.WriteElementStringIfNotEmpty("Text5", press.L50);
            writer.WriteElementStringIfNotEmpty("Text6", press.L60);
            writer.WriteElementStringIfNotEmpty("Text7", press.L70);
        }

        /// <summary>
        /// An empty list leaves out the Subscriptions element entirely; the list itself must not be
        /// null.
        /// </summary>
        static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions)
        {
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
        /// A null price category writes nothing.
        /// </summary>
        static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
        {
            if (pricegroup == null)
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
        /// Passes null as the map, so subactivities never get their own SubActivities element. The
        /// wrapper is written even when every entry is null.
        /// </summary>
        void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities)
        {
            writer.WriteStartElement("SubActivities");
            foreach (var activity in activities.Where(a => a != null))
            {
                WriteActivity(writer, activity, null);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes only cast on published roles that are not production team, ordered by role Pos
        /// and then CastOrderIndex. For example, two casts of a Pos 2 role with indexes 1 and 0
        /// come out index 0 first, and both follow every Pos 1 role.
        /// </summary>
        static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
        {
            if (!withCast)
            {
                return;
            }

            writer.WriteStartElement("CastList");
            foreach (var cast in casts.Where(n => !n.Role.IsProductionTeam && n.Role.Publish).OrderBy(n => n.Role.Pos).ThenBy(n => n.CastOrderIndex))
            {
                WriteCast(writer, cast);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Skips the entry, writing nothing, when the role, the person or the role type is missing.
        /// Otherwise it writes the role attributes and nests the person through the overload that
        /// takes a position, passing CastOrderIndex.
        /// </summary>
        static void WriteCast(XmlWriter writer, ts_DataCast cast)
        {
            if (cast.Role == null || cast.Person == null || cast.Role.RoleType == null)
            {
                return;
            }

            writer.WriteStartElement("Role");

            writer.WriteAttributeString("Sort", cast.Role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", cast.Role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", cast.Role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", cast.Role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", cast.Role.RoleExport);
            writer.WriteAttributeString("IsStarRole", cast.Role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", cast.Role.RoleTypeId.ToString());

            if (cast.Role.RoleCategory != null)
            {
                writer.WriteAttributeString("RoleCategory", cast.Role.RoleCategory.Name);
            }

            WriteCast(writer, cast.Person, cast.CastOrderIndex);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the same role attributes as WriteCast, but taken from the role itself, so the
        /// Role element appears even with no cast. Persons are ordered by GroupPosition and written
        /// with it as their position.
        /// </summary>
        static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries)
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
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }

            if (castEntries != null)
            {
                foreach (var cast in castEntries.OrderBy(c => c.GroupPosition))
                {
                    WriteCast(writer, cast.Person, cast.GroupPosition);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one DefaultCast element holding the three position numbers and the person's id
        /// and name fields.
        /// </summary>
        static void WriteBasicCast(XmlWriter writer, BasicCastSoloistExportData exportData)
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
        /// Writes the role attributes, then one DefaultCast element per entry in the order the
        /// entries were grouped; no sorting happens here.
        /// </summary>
        static void WriteBasicCastAll(
            XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries)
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
            {
                writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
            }

            if (basicCastEntries != null)
            {
                // The projection is lazy and runs once, in the foreach below.
                var persons =
                    basicCastEntries.Select(
                        n =>
                        new BasicCastSoloistExportData
                        {
                            Person = n.Person, 
                            AlternateNo = n.UnderstudyPosition, 
                            Position = n.GroupPosition, 
                            UnderstudyRank = n.UnderstudyPosition
                        });

                foreach (var e in persons)
                {
                    WriteBasicCast(writer, e);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Loads the main activities for the filter with the listed preloads. It overwrites
        /// WithSubActivities and Preload on the caller's filter, which DoExport then reuses for the
        /// subactivity query.
        /// </summary>
        static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
        {
            filter.WithSubActivities = false;
            filter.Preload = ActivityFilter.PreLoading.Basic | ActivityFilter.PreLoading.Cast | ActivityFilter.PreLoading.Stage | ActivityFilter.PreLoading.ActivityType | 
                ActivityFilter.PreLoading.Index | ActivityFilter.PreLoading.AuffDetails | ActivityFilter.PreLoading.LocationInformation | ActivityFilter.PreLoading.Subscription;

            return new ts_DataActivity_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// Builds the period filter shared by both activity queries, with the fixed BaseCategories
        /// mask as written, Status cleared and locked activities excluded.
        /// </summary>
        [NotNull]
        static ActivityFilter GetActivityFilter(Zeitraum period)
        {
            return new ActivityFilter(period)
            {
                BaseCategories = (ts_DataActivityType_C.ts_BaseCategorys)0x3ff, 
                Status = null, 
                WithLocked = false
            };
        }

        /// <summary>
        /// Creates the target directory first, because XmlWriter.Create fails when the folder is
        /// missing. It then opens a writer indenting with four spaces.
        /// </summary>
        static XmlWriter GetNewWriter(string fileName)
        {
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));

            return XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true, IndentChars = "    " });
        }
        #region Properties

        /// <summary>
        /// Each read returns a new one-element array with a fresh format instance.
        /// </summary>
        public override IExportFileFormat[] SupportedExportFormats
        {
            get { return new[] { new JalbenoXmlExportFileFormat(), }; }
        }

        #endregion
    }
}
