/*
 * Writes one indented XML file listing productions grouped by the seasons that overlap the export
 * period, each with its texts, production parts, activities, sub-activities and, when a cast
 * period is set, cast and default-cast lists. DoExport decides m_withCast, loads the top-level
 * activities, their sub-activities grouped by parent and, if needed, a lookup of casts per
 * activity, then hands everything to WriteProductions. WriteProductions walks season → production
 * → part → activity, and WriteActivity reads m_withCast and m_casts. Both fields must be set by
 * DoExport before any writing method runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot {

    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, SelteLor.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, SelteLor.Forms", 10)]
    public partial class JalbenoExportProductionRoot4 : ActivityExportBase {
        /// <summary>
        /// Published, public casts of the loaded activities keyed by ActivityId, filled only when
        /// m_withCast is true; WriteActivity ignores it unless m_withCast is also true.
        /// </summary>
        private ILookup<int, ts_DataCast> m_casts;
        /// <summary>
        /// Set at the start of each DoExport and read by every cast-related writer; when false, no
        /// cast or team lists are written at all.
        /// </summary>
        private bool m_withCast;

        [LocalizationRequired(false)]
        public override string Name => "Jalbeno XML";

        public override string Version => "4.0";

        /// <summary>
        /// Appended after FullName in the header comment of the file.
        /// </summary>
        public override string Revision => "4";

        public override bool IsObsolete => true;

        public override ExportResult DoExport(IPlanExport settings) {
            // The file is named after the export settings' Name inside the resolved export path,
            // and this same path is returned in the ExportResult.
            var filename = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");
            // Disposing the writer at the end of the using block closes the file after the root
            // element has been ended.
            using (var writer = GetNewWriter(filename)) {
                // Trace: a non-empty period with start year 1900 and end year 3000 gives false;
                // changing either year, e.g. start year 2000 with end year 3000, gives true. An
                // empty period is always false.
                m_withCast = !settings.CastExportPeriod.IsEmpty && (settings.CastExportPeriod.Start.Year != 1900 || settings.CastExportPeriod.End.Year != 3000);

                writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision); // Info über Exportdatei
                writer.WriteStartElement("Jalbeno");
                writer.WriteAttributeString("Format", Name);
                writer.WriteAttributeString("Version", Version);
                // The "s" format gives a sortable local timestamp without offset.
                writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

                //// Kopfdaten
                WriteSettings(writer, settings, m_withCast);

                // The same filter object is reused: GetActivityData first forces WithSubActivities
                // off, then it is switched on with the loaded activities as parents, so the second
                // query returns only their children. Reordering these steps would mix
                // sub-activities into the top-level list.
                var activityFilter = GetActivityFilter(settings.ExportPeriod);
                var activities = GetActivityData(activityFilter);
                activityFilter.WithSubActivities = true;
                activityFilter.ParentActivities = activities;
                var subActivities = GetSubActivities(activityFilter);
                if (m_withCast) {
                    // Only casts that are both published and public for the loaded activities are
                    // loaded.
                    var castfilter = new CastFilter(activities) {OnlyPublished = true, OnlyPublic = true};
                    var casts = new ts_DataCast_C(ts_evt.aktConnection, castfilter, null);
                    // Roles and persons are loaded before grouping because the cast writers read
                    // Role and Person of each entry.
                    casts.LoadRoles();
                    casts.LoadPersons();
                    // A lookup returns an empty sequence for an activity without casts, so
                    // WriteActivity needs no key check.
                    m_casts = casts.ToLookup(n => n.ActivityId);
                }

                // Productions are derived from the loaded activities, so a production without
                // activities in the period does not appear.
                WriteProductions(writer, activities.LoadStuecke(true, true, true), activities, subActivities, settings);

                writer.WriteEndElement();
            }

            return new ExportResult {
                ExportedFiles = new[] {filename}
            };
        }

        /// <summary>
        /// Groups sub-activities by their parent activity; WriteSubActivities later finds the
        /// children with TryGetValue on the parent object, so matching depends on how
        /// ts_DataActivity compares.
        /// </summary>
        private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter) {
            return new ts_DataActivity_C(ts_evt.aktConnection, filter).GroupBy(a => a.ParentActivity)
                                                                      .ToDictionary(a => a.Key, a => a.ToList());
        }

        /// <summary>
        /// Dates are written as yyyy-MM-dd; WithCast is written as "true" or "false" because the
        /// invariant "True"/"False" is lowercased.
        /// </summary>
        private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast) {
            writer.WriteStartElement("Exportsettings");
            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Progress runs from 0 to productions.Count, advancing once per written production; a
        /// production that belongs to two overlapping seasons is written, and counted, once per
        /// season.
        /// </summary>
        private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings) {
            var count = productions.Count;
            var index = 0;
            ReportProgress(index, count, null);

            IEnumerable<ts_DataBasicCast> basiccasts = Enumerable.Empty<ts_DataBasicCast>();
            if (m_withCast) {
                // Basic casts are fetched once for all overlapping seasons and for the distinct
                // child productions of every production part, then narrowed per season and
                // production below.
                var basicCastFilter = new BasicCastFilter {Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod), OnlyPublished = true, Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction)).Distinct(), BasicCasts = null};
                // Keeps only entries whose role is published and that are not secret; the Where is
                // deferred, so it runs again each time a per-season subset is enumerated.
                basiccasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter).Where(aa => aa.Role.Publish && !aa.IsSecret);
            }

            writer.WriteStartElement("Seasons");
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod)) {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);
                writer.WriteStartElement("Productions");

                // A production is written under every season contained in its Seasons list.
                var seasonProductions = productions.Where(n => n.Seasons.Contains(season));
                foreach (var production in seasonProductions) {
                    ReportProgress(++index, count, null);
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);

                    writer.WriteStartElement("Genre");
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();

                    // Narrows the basic casts to this production and season before
                    // WriteProductionPart groups them by role.
                    var basiccastsSeason = basiccasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));
                    WriteProductionPart(writer, production, basiccastsSeason, m_withCast);
                    // Parts pointing to their own parent are skipped, and the rest are ordered by
                    // Sort; Any() prevents an empty ProductionParts element.
                    var productionParts = production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort);
                    if (productionParts.Any()) {
                        writer.WriteStartElement("ProductionParts");
                        foreach (var part in productionParts) {
                            // addition info -> nested production
                            writer.WriteStartElement("Production");
                            // Unlike WriteProductionParts under an activity, the part here carries
                            // ProductionTitle plus a Sort attribute.
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());

                            // Each part gets its own basic cast subset, matched on the child
                            // production id and the same season.
                            var basiccastsSeasonPP = basiccasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));
                            WriteProductionPart(writer, part.ChildProduction, basiccastsSeasonPP, m_withCast);

                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }

                    // Only activities of this production whose Date lies inside the season's
                    // period are written, so an activity outside every overlapping season never
                    // appears.
                    WriteActivities(writer, activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date)), subactivities);

                    writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModified.ToString("s"));

                    writer.WriteEndElement();
                }
                writer.WriteEndElement(); // Productions
                writer.WriteEndElement(); // Season
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes language, author and the seven text fields, then, only when withCast is true, a
        /// ProductionTeamCastList and a DefaultCastList. Roles come from production.Roles limited
        /// to the Production module, this production's id and Publish; output order follows that
        /// list. Cast entries are attached to a role by dictionary lookup, and a role without
        /// entries is still written as an empty Role element.
        /// </summary>
        private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IEnumerable<ts_DataBasicCast> team, bool withCast) {
            writer.WriteElementStringIfNotEmpty("Language", production.Language);
            writer.WriteElementStringIfNotEmpty("Writer", production.Creator);

            writer.WriteElementStringIfNotEmpty("Text1", production.L10);
            writer.WriteElementStringIfNotEmpty("Text2", production.L20);
            writer.WriteElementStringIfNotEmpty("Text3", production.L30);
            writer.WriteElementStringIfNotEmpty("Text4", production.L40);
            writer.WriteElementStringIfNotEmpty("Text5", production.L50);
            writer.WriteElementStringIfNotEmpty("Text6", production.L60);
            writer.WriteElementStringIfNotEmpty("Text7", production.L70);

            //// Angaben zur Produktionscrew
            if (!withCast) {
                return;
            }

            writer.WriteStartElement("ProductionTeamCastList");
            // Grouping keys are role objects, so TryGetValue below only finds entries whose Role
            // compares equal to the role taken from production.Roles.
            var prodTeamCast = team.Where(n => n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(g => g.Key.Pos).ToDictionary(g => g.Key, g => g.ToList());
            foreach (var role in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Production && r.ProductionId == production.ProductionId && r.IsProductionTeam && r.Publish)) {
                ////Produktionteam
                List<ts_DataBasicCast> castEntriesInRole;
                // When no entries exist, castEntriesInRole stays null, which WriteProductionTeam
                // accepts.
                prodTeamCast.TryGetValue(role, out castEntriesInRole);
                WriteProductionTeam(writer, role, castEntriesInRole);
            }

            writer.WriteEndElement();


            writer.WriteStartElement("DefaultCastList");
            // The same grouping as above, but for roles outside the production team, feeding the
            // default cast list.
            var castAll = team.Where(n => !n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(g => g.Key.Pos).ToDictionary(g => g.Key, g => g.ToList());
            foreach (var role in production.Roles.Where(r => r.OwnerGroup.Modul == ts_Module.Production && r.ProductionId == production.ProductionId && !r.IsProductionTeam && r.Publish)) {
                ////BasicCastAll
                List<ts_DataBasicCast> castEntriesInRole;
                castAll.TryGetValue(role, out castEntriesInRole);
                WriteBasicCastAll(writer, role, castEntriesInRole);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Always writes an Activities element, even when no activity matches; null entries are
        /// skipped.
        /// </summary>
        private void WriteActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities) {
            writer.WriteStartElement("Activities");
            foreach (var activity in activities.Where(activity => activity != null)) {
                WriteActivity(writer, activity, subactivities);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one activity with its attributes, stage, booking status, type, price group,
        /// subscriptions, press text, casts, scenes, production parts, sub-activities and counters,
        /// in that order. Casts come from m_casts only when m_withCast is true and the lookup
        /// exists.
        /// </summary>
        private void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities) {
            writer.WriteStartElement("Activity");
            writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
            writer.WriteAttributeString("Start", activity.Start.ToString("s"));
            writer.WriteAttributeString("End", activity.End.ToString("s"));
            writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
            // PublishVK is exported as IsBookable and PublishWeb as IsPublished, both lowercased.
            writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
            writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());
            // ExActivityId is omitted when details are missing or the external id is empty.
            if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID)) {
                writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
            }

            writer.WriteStartElement("Stage");
            writer.WriteAttributeString("StageId", activity.LocationId.ToString());
            writer.WriteAttributeString("StageName", activity.Stage.Name);
            writer.WriteEndElement();

            // BookingStatus is written only when the details and their SaleState are present.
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
            // IsPerformance is "true" only for the Performance category.
            writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
            writer.WriteEndElement();

            // A null effective price category writes no PriceGroup element.
            WritePriceGroup(writer, activity.EffectivPriceCategory);

            WriteSubscriptions(writer, activity.Subscriptions);

            WritePresstext(writer, activity);

            // Without a cast export, casts stays empty, and the writers that use it produce no
            // cast entries.
            var casts = Enumerable.Empty<ts_DataCast>();
            if (m_withCast && m_casts != null) {
                casts = m_casts[activity.ActivityId];
            }

            // Only casts on roles of the activity's own production go here; casts on part
            // productions are written by WriteProductionParts below.
            WriteCastList(writer, casts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);

            JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);

            /* auch Solisten*/
            WriteProductionParts(writer, casts, activity);

            // Sub-activities are written with a null map, so nesting stops after one level.
            WriteSubActivities(writer, activity, subactivities);

            if (activity.AuffDetails != null) {
                writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
            }
            // The true variant of GetProductionNo feeds NumberOfPerformance and the false variant
            // feeds NumberOfPerformanceAllSeasons.
            writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
            writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));

            writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModified.ToString("s"));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when no map was given, when the activity has no entry, or when its entry
        /// is null.
        /// </summary>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities) {
            if (subactivities == null) {
                return;
            }
            List<ts_DataActivity> childs;
            if (!subactivities.TryGetValue(activity, out childs)) {
                return;
            }

            if (childs != null) {
                WriteSubActivities(writer, childs);
            }
        }

        /// <summary>
        /// Uses the same part selection as WriteProductions, but for the activity's production, and
        /// writes for each part only the casts whose role belongs to that child production. Without
        /// a cast export the Production elements carry only id and title.
        /// </summary>
        private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity) {
            var productionParts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort);
            if (productionParts.Any()) {
                writer.WriteStartElement("ProductionParts");
                foreach (var part in productionParts) {
                    // addition info -> nested production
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
        /// Uses the press text when it has content and is not flagged NotInPress; otherwise only an
        /// Event production gets a Title, taken from ArtisticNote. Example: an empty press text on
        /// a non-event production writes nothing.
        /// </summary>
        private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity) {
            var pressetext = activity.Pressetext;
            if (pressetext.IsEmpty() || pressetext.NotInPress) {
                if (activity.Production.ProductionType == ProductionType.Event) {
                    writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                }
            } else {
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
        }

        /// <summary>
        /// An empty list writes no Subscriptions element; each entry exports zuAboNr as id and the
        /// subscription's LongName as Name.
        /// </summary>
        private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions) {
            if (activitySubscriptions.Count == 0) {
                return;
            }

            writer.WriteStartElement("Subscriptions");
            foreach (var activitySubscription in activitySubscriptions) {
                writer.WriteStartElement("Subscription");
                writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString());
                //Kompatibilität zu alter DLL -> Name ? vorl. SubscriptionLongName
                writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// A null price category writes nothing; ShortName goes to Code and Name to Range.
        /// </summary>
        private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup) {
            if (pricegroup == null) {
                return;
            }

            writer.WriteStartElement("PriceGroup");
            writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
            // ReSharper disable once PossibleNullReferenceException
            writer.WriteAttributeString("Code", pricegroup.ShortName); //Kompatibilität
            writer.WriteAttributeString("Range", pricegroup.Name); //Kompatibilität
            writer.WriteEndElement();
        }

        /// <summary>
        /// Children are written with a null map, so their own sub-activities are not looked up.
        /// </summary>
        private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities) {
            writer.WriteStartElement("SubActivities");
            foreach (var activity in activities.Where(a => a != null)) {
                WriteActivity(writer, activity, null);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing without a cast export; otherwise keeps published non-team roles and
        /// orders by Role.Pos, then CastOrderIndex. Example: entries with (Pos 2, index 0), (Pos 1,
        /// index 3), (Pos 1, index 1) come out as (1,1), (1,3), (2,0).
        /// </summary>
        private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast) {
            if (!withCast) {
                return;
            }

            writer.WriteStartElement("CastList");
            foreach (var cast in casts.Where(n => !n.Role.IsProductionTeam && n.Role.Publish).OrderBy(n => n.Role.Pos).ThenBy(n => n.CastOrderIndex)) {
                WriteCast(writer, cast);
            }
            writer.WriteEndElement();
        }

        private static void WriteCast(XmlWriter writer, ts_DataCast cast) {
            // A cast missing its role, person or role type is skipped without writing any element.
            if (cast.Role == null || cast.Person == null || cast.Role.RoleType == null) {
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
            if (cast.Role.RoleCategory != null) {
                writer.WriteAttributeString("RoleCategory", cast.Role.RoleCategory.Name);
            }
            // The person is written inside the Role element with the cast's CastOrderIndex as
            // position.
            WriteCast(writer, cast.Person, cast.CastOrderIndex);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the same role attributes as WriteCast and then each non-secret entry ordered by
        /// GroupPosition; a null entry list leaves the Role element empty.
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
                foreach (var castentry in castEntries.Where(n => !n.IsSecret).OrderBy(c => c.GroupPosition)) {
                    WriteCast(writer, castentry.Person, castentry.GroupPosition);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Carries one default-cast entry's person and numbers from WriteBasicCastAll to
        /// WriteBasicCast.
        /// </summary>
        private struct BasicCastSoloistExportData {
            public ts_DataPerson Person { get; set; }
            public int Position { get; set; }
            public int AlternateNo { get; set; }
            public int UnderstudyRank { get; set; }
        }

        /// <summary>
        /// Writes one DefaultCast element with the three numbers and the person's id, last name,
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
        /// Writes the role attributes, then one DefaultCast per entry in the order received.
        /// Position comes from GroupPosition, and AlternateNo and UnderstudyRank are both filled
        /// from UnderstudyPosition. A null entry list leaves the Role element empty.
        /// </summary>
        private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries) {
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
                foreach (var soloistExportData in basicCastEntries.Select(n => new BasicCastSoloistExportData {
                                                                                                                   Person = n.Person,
                                                                                                                   AlternateNo = n.UnderstudyPosition,
                                                                                                                   Position = n.GroupPosition,
                                                                                                                   UnderstudyRank = n.UnderstudyPosition
                                                                                                               })) {
                    WriteBasicCast(writer, soloistExportData);
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Mutates the passed filter so that only top-level activities are loaded, with NonQuantity
        /// preloading.
        /// </summary>
        [NotNull]
        private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter) {
            filter.WithSubActivities = false;
            filter.Preload = ActivityFilter.PreLoading.NonQuantity;
            return new ts_DataActivity_C(ts_evt.aktConnection, filter);
        }

        /// <summary>
        /// Builds the base filter for the period, restricted to IstWirklich base categories and
        /// excluding locked activities.
        /// </summary>
        [NotNull]
        private static ActivityFilter GetActivityFilter(Zeitraum period) {
            return new ActivityFilter(period) {
                                                  BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.IstWirklich,
                                                  WithLocked = false
                                              };
        }

        private static XmlWriter GetNewWriter(string fileName) {
            // The directory is created first because XmlWriter.Create with a path fails when the
            // folder does not exist.
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            return XmlWriter.Create(fileName, new XmlWriterSettings {
                                                                        Indent = true,
                                                                        IndentChars = "    "
                                                                    });
        }

        /// <summary>
        /// A new array holding the single Jalbeno XML format is created on each access.
        /// </summary>
        public override IExportFileFormat[] SupportedExportFormats => new IExportFileFormat[] {
                                                                                                   new JalbenoXmlExportFileFormat()
                                                                                               };
    }
}
