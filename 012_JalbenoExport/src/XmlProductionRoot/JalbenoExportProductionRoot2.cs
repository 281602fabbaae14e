/*
 * Writes one indented XML file with the productions and activities of a planning export period,
 * grouped by the seasons that overlap that period. DoExport opens the writer, decides once whether
 * cast data is included, writes the settings block, loads the activities of the period and, if
 * cast is on, their published cast. It then hands the productions of those activities to
 * WriteProductions. WriteProductions nests each production's text, basic cast, parts and
 * activities inside its season, and WriteActivities adds the per-activity cast from the lookup
 * that DoExport filled. The cast flag and the cast lookup are instance fields, so DoExport must
 * set them before WriteProductions runs.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Export.XmlProductionRoot
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
    public partial class JalbenoExportProductionRoot2 : ActivityExportBase
    {
        /// <summary>
        /// Published cast of the exported activities, keyed by ActivityId; filled in DoExport only
        /// when m_withCast is true and read by WriteActivities under the same condition.
        /// </summary>
        private ILookup<int, ts_DataCast> m_casts;
        /// <summary>
        /// Whether cast and crew sections are written; set at the start of each DoExport call and
        /// read by WriteProductions and WriteActivities.
        /// </summary>
        private bool m_withCast;

        #region Implementation of ts_Export

        /// <summary>Gets export name</summary>
        /// <value>The exports name</value>
        [LocalizationRequired(false)]
        public override string Name
        {
            // Also written as the Format attribute of the root element.
            get { return "Jalbeno XML"; }
        }

        /// <summary>Gets export version.</summary>
        /// <value>The exports version.</value>
        public override string Version
        {
            // Written as the Version attribute of the root element.
            get { return "2.0"; }
        }

        /// <summary>Gets export revision.</summary>
        /// <value>The export revision.</value>
        public override string Revision
        {
            // Appended after FullName in the leading XML comment of the file.
            get { return "7"; }
        }

        /// <summary>Gets a value indicating whether this export module is obsolete.</summary>
        /// <value><c>true</c> if this instance is obsolete; otherwise, <c>false</c>.</value>
        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>Does the export.</summary>
        /// <param name="settings">The settings.</param>
        /// <returns>List of exported file.</returns>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // The file is named after the export settings and placed in the resolved export path,
            // for example a settings name "Season" gives "Season.xml" in that folder.
            var path = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");
            // The using block disposes the writer after the root element is closed, which ends the
            // file.
            using (var xmlWriter = GetNewWriter(path))
            {
                // Cast is exported only if a cast period is set and it is not exactly the span
                // from year 1900 to year 3000; a period from 1900 to 3000 turns cast off, while
                // one from 2024 to 3000 turns it on.
                m_withCast = !settings.CastExportPeriod.IsEmpty &&
                             (settings.CastExportPeriod.Start.Year != 1900 ||
                              settings.CastExportPeriod.End.Year != 3000);

                // Comment, root element and its attributes must come first, because every later
                // write nests inside the Jalbeno element.
                xmlWriter.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);
                xmlWriter.WriteStartElement("Jalbeno");
                xmlWriter.WriteAttributeString("Format", Name);
                xmlWriter.WriteAttributeString("Version", Version);
                // The "s" pattern gives a sortable local timestamp without offset, such as
                // 2024-05-01T18:30:00.
                xmlWriter.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
                xmlWriter.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);
                WriteSettings(xmlWriter, settings, m_withCast);

                // Activities of the export period drive the whole document: their cast is loaded
                // from them and their productions are derived from them.
                var ads = GetActivityData(settings.ExportPeriod);
                if (m_withCast)
                {
                    // The cast query is built from the loaded activities, limited to published and
                    // public entries.
                    var cds = new ts_DataCast_C(ts_evt.aktConnection,
                        new CastFilter(ads) {
                            OnlyPublished = true,
                            OnlyPublic = true
                        }, null);
                    cds.LoadRoles();
                    cds.LoadPersons();
                    // Grouping by ActivityId lets WriteActivities fetch each activity's cast
                    // without scanning the whole list.
                    m_casts = cds.ToLookup(n => n.ActivityId);
                }

                // The productions passed on come from the activity collection, so only productions
                // with activities in the period are written.
                WriteProductions(xmlWriter, ads.LoadStuecke(true, true, true), ads, settings);

                xmlWriter.WriteEndElement();
            }

            // The result lists exactly one file, the XML path built above.
            return new ExportResult {ExportedFiles = new[] {path}};
        }

        /// <summary>
        /// Echoes the export period and the cast flag so a reader of the file can tell what it
        /// covers.
        /// </summary>
        private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
        {
            writer.WriteStartElement("Exportsettings");
            // Dates use the fixed yyyy-MM-dd pattern, so the settings block has no time part.
            writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
            writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
            // Boolean.ToString gives "True" or "False"; lowering yields "true" or "false".
            writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the Seasons tree: one Season per season overlapping the export period, each
        /// holding the productions linked to that season with their parts and the activities dated
        /// inside that season.
        /// </summary>
        private void WriteProductions(
            XmlWriter writer,
            ts_DataProduction_C productions,
            IEnumerable<ts_DataActivity> activities,
            IPlanExport settings)
        {
            // Progress is counted per production written, so a production linked to two
            // overlapping seasons advances the counter twice.
            var max = productions.Count;
            var value = 0;
            ReportProgress(value, max);
            // Empty by default so the filters further down work unchanged when cast export is off.
            var bc = Enumerable.Empty<ts_DataBasicCast>();
            if (m_withCast)
            {
                // Basic cast is loaded once for all seasons overlapping the period and for all
                // distinct child productions named in any production's parts.
                var dbcs = new ts_DataBasicCast_C(
                    ts_evt.aktConnection,
                    new BasicCastFilter {
                        Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
                        OnlyPublished = true,
                        Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction))
                            .Distinct(),
                        BasicCasts = null
                    },
                    null);
                // Only entries whose role is published and which are not marked secret are kept
                // for the basic cast lists.
                bc = dbcs.Where(aa => aa.Role.Publish && !aa.IsSecret);
            }
            writer.WriteStartElement("Seasons");
            // Seasons are taken from the export period, so a season without matching productions
            // still gets an empty Productions element.
            foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
            {
                writer.WriteStartElement("Season");
                writer.WriteAttributeString("SeasonName", season.Name);
                writer.WriteStartElement("Productions");
                // A production appears under every season it is linked to, once per season.
                foreach (var production in
                    productions
                        .Where(n => n.Seasons.Contains(season)))
                {
                    ReportProgress(++value, max);
                    writer.WriteStartElement("Production");
                    writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
                    writer.WriteAttributeString("Title", production.OriginalTitle);
                    // Genre is written without a null check, so each production needs a genre
                    // here.
                    writer.WriteStartElement("Genre");
                    writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
                    writer.WriteAttributeString("GenreName", production.Genre.Name);
                    writer.WriteEndElement();
                    // Narrows the loaded basic cast to the entries ExportTools matches to this
                    // production in this season.
                    var pbc =
                        bc.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));
                    WriteProductionPart(writer, production, pbc, m_withCast);

                    // Parts whose child is the production itself are dropped, and the rest keep
                    // their Sort order.
                    var parts =
                        production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId)
                            .OrderBy(n => n.Sort);
                    // The ProductionParts wrapper is written only when at least one real child
                    // part remains.
                    if (parts.Any())
                    {
                        writer.WriteStartElement("ProductionParts");
                        foreach (var part in parts)
                        {
                            writer.WriteStartElement("Production");
                            writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                            writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
                            writer.WriteAttributeString("Sort", part.Sort.ToString());
                            // Child parts get basic cast matched by their own production id within
                            // the same season.
                            var pb =
                                bc.Where(n =>
                                    ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));
                            WriteProductionPart(writer, part.ChildProduction, pb, m_withCast);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }

                    // Only activities of this production whose date falls inside this season's
                    // period are written here.
                    WriteActivities(writer, activities.Where(n => n.ProductionId == production.ProductionId &&
                                                                  season.Period.ContainsDate(n.Date)),
                        settings.CastExportPeriod);

                    writer.WriteElementStringIfNotEmpty("ModifiedOn",
                        production.LastModifiedOnWholeProduction.ToString("s"));
                    writer.WriteEndElement();
                }
                // The first end closes Productions and the second closes Season.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a production's descriptive fields and, with cast on, its production team list and
        /// its default cast list grouped by role.
        /// </summary>
        private static void WriteProductionPart(
            XmlWriter writer,
            ts_DataProduction production,
            IEnumerable<ts_DataBasicCast> team,
            bool withCast)
        {
            writer.WriteElementStringIfNotEmpty("Language", production.Language);
            writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
            // Fields L10 through L70 map in order to elements Text1 through Text7.
            writer.WriteElementStringIfNotEmpty("Text1", production.L10);
            writer.WriteElementStringIfNotEmpty("Text2", production.L20);
            writer.WriteElementStringIfNotEmpty("Text3", production.L30);
            writer.WriteElementStringIfNotEmpty("Text4", production.L40);
            writer.WriteElementStringIfNotEmpty("Text5", production.L50);
            writer.WriteElementStringIfNotEmpty("Text6", production.L60);
            writer.WriteElementStringIfNotEmpty("Text7", production.L70);

            // When cast is on, both list elements are written even if the team sequence is empty.
            if (withCast)
            {
                writer.WriteStartElement("ProductionTeamCastList");

                // Team members are listed one by one in role position order.
                foreach (var pr in team.Where(n => n.Role.IsProductionTeam).OrderBy(n => n.Role.Pos))
                {
                    WriteProductionTeam(writer, pr);
                }

                writer.WriteEndElement();

                writer.WriteStartElement("DefaultCastList");

                // Other roles are grouped so each role appears once with all its assigned people;
                // groups follow role position, e.g. roles at Pos 2 and 1 come out 1 then 2.
                foreach (var r in team.Where(n => !n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(n => n.Key.Pos))
                {
                    WriteBasicCastAll(writer, r.Key, r.ToList());
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one Activity element per activity with its stage, status, type, price group,
        /// subscriptions, press texts, cast and parts; reads m_casts, so DoExport must have filled
        /// it whenever m_withCast is true.
        /// </summary>
        private void WriteActivities(XmlWriter writer, IEnumerable<ts_DataActivity> activities, Zeitraum castPeriod)
        {
            writer.WriteStartElement("Activities");
            foreach (var activity in activities)
            {
                writer.WriteStartElement("Activity");
                writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
                writer.WriteAttributeString("Start", activity.Start.ToString("s"));
                writer.WriteAttributeString("End", activity.End.ToString("s"));
                writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
                // PublishVK and PublishWeb are exported as lowercased booleans named IsBookable
                // and IsPublished.
                writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
                writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());
                // The external id attribute is added only when details exist and the id is
                // non-empty.
                if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
                {
                    writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
                }
                // Stage is always written and reads activity.Stage without a null check.
                writer.WriteStartElement("Stage");
                writer.WriteAttributeString("StageId", activity.LocationId.ToString());
                writer.WriteAttributeString("StageName", activity.Stage.Name);
                writer.WriteEndElement();
                // Booking status needs both the details and a sale state object, since its name is
                // read from the latter.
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
                // IsPerformance is true only for activity types in the Performance category.
                writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
                writer.WriteEndElement();

                // The price group element is omitted when no effective price category exists.
                if (activity.EffectivPriceCategory != null)
                {
                    writer.WriteStartElement("PriceGroup");
                    writer.WriteAttributeString("PriceGroupId", activity.EffectivPriceCategory.PriceCategoryId.ToString());
                    writer.WriteAttributeString("Code", activity.EffectivPriceCategory.ShortName);
                    writer.WriteAttributeString("Range", activity.EffectivPriceCategory.Name);
                    writer.WriteEndElement();
                }

                // The wrapper is written only when at least one subscription exists.
                if (activity.Subscriptions.Count > 0)
                {
                    writer.WriteStartElement("Subscriptions");
                    foreach (var abo in activity.Subscriptions)
                    {
                        writer.WriteStartElement("Subscription");
                        writer.WriteAttributeString("SubscriptionId", abo.zuAboNr.ToString());
                        writer.WriteAttributeString("Name", abo.Subscription.LongName);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                var press = activity.Pressetext;
                // Press texts are used only when present and not excluded from press; otherwise an
                // activity of a production of type Other gets its artistic note as Title, and any
                // other type gets no title.
                if (press.IsEmpty() || press.NotInPress)
                {
                    if (activity.Production.ProductionType == ProductionType.Other)
                    {
                        writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
                    }
                }
                else
                {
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

                // Without cast export the cast stays empty, so WriteCastList gets nothing and
                // writes no CastList at all.
                var cast = Enumerable.Empty<ts_DataCast>();
                if (m_withCast)
                {
                    // An ILookup returns an empty sequence for an activity id that has no cast.
                    cast = m_casts[activity.ActivityId];
                }

                // The activity's own CastList holds only roles belonging to its main production;
                // roles of child productions are written under ProductionParts.
                WriteCastList(writer, cast.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);

                var parts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId)
                    .OrderBy(n => n.Sort);
                // Casted scenes are written by the shared helper of JalbenoExportProductionRoot10,
                // between the cast list and the production parts.
                JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);
                // Each real child part gets its own Production element whose cast list is filtered
                // to that child's roles, using the same per-activity cast.
                if (parts.Any())
                {
                    writer.WriteStartElement("ProductionParts");
                    foreach (var part in parts)
                    {
                        writer.WriteStartElement("Production");
                        writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
                        writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);

                        WriteCastList(writer, cast.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast);

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                // GetProductionNo is called with true and then false to fill the two
                // performance-count elements.
                writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
                writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));
                writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a CastList of published, non-team roles ordered by role position, then by
        /// CastOrderIndex; nothing, not even the wrapper, is written when withCast is false.
        /// </summary>
        private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
        {
            if (withCast)
            {
                writer.WriteStartElement("CastList");
                // With two entries on a role at Pos 3 with CastOrderIndex 2 and 1, the one with
                // index 1 is written first.
                foreach (var cast in casts.Where(n => !n.Role.IsProductionTeam && n.Role.Publish)
                    .OrderBy(n => n.Role.Pos)
                    .ThenBy(n => n.CastOrderIndex))
                {
                    WriteCast(writer, cast);
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one Role element with the role's attributes and the cast person nested inside.
        /// </summary>
        private static void WriteCast(XmlWriter writer, ts_DataCast cast)
        {
            // Entries without role, person or role type are skipped without output.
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
            // RoleCategory is optional, so the attribute appears only when a category is set.
            if (cast.Role.RoleCategory != null)
            {
                writer.WriteAttributeString("RoleCategory", cast.Role.RoleCategory.Name);
            }
            // The person is written through the overload taking a person and a position, here the
            // cast order index.
            WriteCast(writer, cast.Person, cast.CastOrderIndex);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a production team member as a Role element with the same role attributes as a
        /// cast entry.
        /// </summary>
        private static void WriteProductionTeam(XmlWriter writer, ts_DataBasicCast pr)
        {
            writer.WriteStartElement("Role");
            writer.WriteAttributeString("Sort", pr.Role.Pos.ToString());
            writer.WriteAttributeString("GroupSort", pr.Role.Plakat.ToString());
            writer.WriteAttributeString("AlternateGroupSort", pr.Role.Leporello.ToString());
            writer.WriteAttributeString("RoleId", pr.Role.RoleId.ToString());
            writer.WriteAttributeString("RoleName", pr.Role.RoleExport);
            writer.WriteAttributeString("IsStarRole", pr.Role.IsStarRole.ToString().ToLower());
            writer.WriteAttributeString("CategoryId", pr.Role.RoleTypeId.ToString());
            if (pr.Role.RoleCategory != null)
            {
                writer.WriteAttributeString("RoleCategory", pr.Role.RoleCategory.Name);
            }
            // A secret entry still yields its Role element but without the person, which is
            // written with position 1 otherwise.
            if (!pr.IsSecret)
            {
                WriteCast(writer, pr.Person, 1);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one DefaultCast entry for a person on a role, with alternate number and
        /// understudy rank.
        /// </summary>
        private static void WriteBasicCast(XmlWriter writer, ts_DataPerson person, int understudyPosition, int index)
        {
            writer.WriteStartElement("DefaultCast");
            writer.WriteAttributeString("AlternateNo", index.ToString());
            // "N0" uses the current culture, so a rank of 1234 can come out as "1,234" in an
            // English culture.
            writer.WriteAttributeString("UnderstudyRank", understudyPosition.ToString("N0"));
            writer.WriteAttributeString("PersonId", person.PersonId.ToString());
            writer.WriteAttributeString("PersonName", person.LastName);
            writer.WriteAttributeString("PersonFirstname", person.FirstName);
            writer.WriteAttributeString("PersonSearchname", person.KeyName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Role element for a role and one DefaultCast child per assigned entry, in the
        /// order the list holds them.
        /// </summary>
        private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, IList<ts_DataBasicCast> pr)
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
            foreach (var p in pr)
            {
                // GroupPosition becomes AlternateNo and UnderstudyPosition becomes UnderstudyRank.
                WriteBasicCast(writer, p.Person, p.UnderstudyPosition, p.GroupPosition);
            }
            writer.WriteEndElement();
        }

        /// <summary>Gets the activity data.</summary>
        /// <param name="period">The period.</param>
        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            // Loads the activities of the period with non-private base categories, leaving out
            // locked ones, and preloads production, participant and casted-scene data that
            // WriteActivities reads.
            return new ts_DataActivity_C(ts_evt.aktConnection,
                new ActivityFilter(period) {
                    BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.NonPrivate ,
                    WithLocked = false,
                    Preload = ActivityFilter.PreLoading.Production |
                              ActivityFilter.PreLoading.ActivityParticipant |
                              ActivityFilter.PreLoading.CastedScenes
                }, null);
        }

        /// <summary>Gets the new writer.</summary>
        /// <param name="fileName">Name of the file.</param>
        private static XmlWriter GetNewWriter(string fileName)
        {
            // The target directory is created first, because XmlWriter.Create cannot open a file
            // in a folder that does not exist.
            ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
            // Output is indented with four spaces per level; the caller owns and disposes the
            // returned writer.
            return XmlWriter.Create(fileName,
                new XmlWriterSettings()
                {
                    Indent = true,
                    IndentChars = "    "
                });
        }

        #region Overrides of TS_ExportBase

        /// <summary>Gets the supported file formats.</summary>
        /// <value>The supported export file formats.</value>
        public override IExportFileFormat[] SupportedExportFormats
        {
            // A new array with a single JalbenoXmlExportFileFormat is built on each read.
            get { return new IExportFileFormat[] {new JalbenoXmlExportFileFormat()}; }
        }

        #endregion

        #endregion
    }
}
