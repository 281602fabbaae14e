/*
 * Builds a printable document of cast matrices: for each production, a table of roles against
 * dated activities, with the cast persons in each cell. CreateDocument drives the whole run:
 * LoadData reads m_reportSettings, loads productions, activities, seasons, roles, casts, the
 * production team and person status, and fills m_mxs with one ProductionCastMatrix per production.
 * InitializeDocument then creates a fresh m_document. Each matrix is rendered as a header table
 * followed by one or more body tables, with page breaks between them. Settings must be assigned
 * before CreateDocument, and LoadData may widen ActivityFilter.Preload on the settings object
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using ConverterFieldSettings = Jalbeno.Core.FieldConverter.ConverterFieldSettings;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Each CreateDocument call reloads all data and returns a new document, so one instance can be
    /// reused after its ReportSettings change.
    /// </summary>
    public class CastMatrixReportDocumentBuilder
    {
        /// <summary>
        ///     List of the cast matrixes to get printed.
        /// </summary>
        private IList<ProductionCastMatrix> m_mxs;

        /// <summary>
        /// Replaced on each CreateDocument call by InitializeDocument; all render methods append
        /// their elements to it in call order.
        /// </summary>
        private TsDocument m_document;

        /// <summary>
        /// Resolved once in the constructor and used only to map an activity status to an extra
        /// font style in the body header.
        /// </summary>
        private readonly IActivityService m_activityService;

        /// <summary>
        /// Starts as default settings from the constructor; every loading and rendering step reads
        /// it, and LoadData also writes to its ActivityFilter.Preload.
        /// </summary>
        private PrintCastMatrixReportSettings m_reportSettings;

        /// <summary>
        /// Either the productions given in the activity filter or those queried by genre and
        /// period; LoadData fills it and loops over it.
        /// </summary>
        private IList<ts_DataProduction> m_productions;

        public CastMatrixReportDocumentBuilder()
        {
            m_reportSettings = new PrintCastMatrixReportSettings();
            m_activityService = Dependency.Resolve<IActivityService>();
        }

        public PrintCastMatrixReportSettings ReportSettings
        {
            get { return m_reportSettings; }
            set { m_reportSettings = value; }
        }

        /// <summary>
        /// Fills m_mxs. It loads everything once for all productions, groups it into dictionaries
        /// by production id, and then builds one matrix per production. A production is skipped
        /// when it has no activities or no roles left after filtering. The list is reset before the
        /// early return, so empty activities or seasons yield an empty list and a document with no
        /// pages of content.
        /// </summary>
        private void LoadData()
        {
            // Without an explicit production list, productions are queried by main genre, genre
            // and period of the activity filter.
            if (m_reportSettings.ActivityFilter.Productions == null)
            {
                m_productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
                {
                    Branches = m_reportSettings.ActivityFilter.MainGenre,
                    Genre = m_reportSettings.ActivityFilter.Genre,
                    Period = m_reportSettings.ActivityFilter.Period
                });
            }
            else
            {
                // Copied into a new list, so later changes to the filter's sequence do not affect
                // this run.
                m_productions = m_reportSettings.ActivityFilter.Productions.ToList();
            }

            //List of the cast matrixes to get printed.
            m_mxs = new List<ProductionCastMatrix>(m_productions.Count);

            // Load subscription infos
            if (m_reportSettings.ShowSubscription)
                m_reportSettings.ActivityFilter.Preload |= ActivityFilter.PreLoading.WithSubscriptions;

            // Load the activities.
            ts_DataActivity_C activities = new ts_DataActivity_C(ts_evt.aktConnection, m_reportSettings.ActivityFilter);

            // Indicate, that is a rehearsal in the printing conditions.
            bool containsRehearsal = activities.Any(n => n.ActivityType.IsInternalRehearsal);

            // Load overlapping seasons.
            List<ts_DataSeason> seasons = ts_DataSeason_C.GetOverlappingSeasons(m_reportSettings.ActivityFilter.Period).ToList();

            // Exit, the required data could not be loaded.
            if (activities.Count == 0 || seasons.Count == 0)
                return;

            // Roles
            IList<ts_DataRole> roles = ApplyCastFieldFilter(m_productions.SelectMany(n => n.Roles), m_reportSettings);

            // Canceled activities are included when there is no status filter or when any filtered
            // status is a cancel status; canceled cast is included unless WithCanceled is
            // NoCanceled.
            CastFilter filter = new CastFilter
            {
                Roles = roles,
                Activities = activities,
                WithCanceledActivities = m_reportSettings.ActivityFilter.Status == null || m_reportSettings.ActivityFilter.Status.Any(s => s.IsCancelStatus),
                WithCanceledCast = m_reportSettings.WithCanceled != CastMatrix.WithCanceled.NoCanceled,
                WithCover = m_reportSettings.WithCover,
                RoleType = m_reportSettings.RoleType
            };

            // Load casts.
            List<ts_DataCast> maxCasts = new ts_DataCast_C(ts_evt.aktConnection, filter).Where(c => containsRehearsal || !c.Role.IsProductionTeam).ToList();
            // Narrows the casts by the same CastFilter setting as the roles: Leporello keeps casts
            // whose role is published by Leporello, Poster keeps those whose role is published,
            // All keeps every cast.
            maxCasts = ApplyCastFieldFilter(maxCasts, m_reportSettings.CastFilter);
            // Activities keyed by production id, so the per-production loop needs only a
            // dictionary lookup instead of a scan.
            Dictionary<int, List<ts_DataActivity>> activitiesDic = activities.GroupBy(n => n.ProductionId).ToDictionary(n1 => n1.Key, n2 => n2.ToList());
            // Casts are grouped by the production of their activity rather than of their role.
            Dictionary<int, List<ts_DataCast>> castsDic = maxCasts.GroupBy(n => n.Activity.ProductionId).ToDictionary(n1 => n1.Key, n2 => n2.ToList());

            // The production team.
            var productionTeamDic = new Dictionary<int, List<ts_DataBasicCast>>(0);

            // Person status information.
            var persStatusDic = new Dictionary<int, List<ts_DataPersStatus>>(0);

            // Load production team - whether if it is required.
            if (m_reportSettings.ShowPersonStatus || m_reportSettings.PrintProductionTeam && !containsRehearsal)
            {
                // Loaded when person status is shown, or when the team is printed and no internal
                // rehearsal is present (&& binds before ||). It covers entries for all overlapping
                // seasons and the filtered roles, up to understudy position 4.
                var castList = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter
                {
                    Seasons = seasons,
                    Roles = roles,
                    UpToUnderstudyPosition = 4
                });
                // Persons must be loaded here, because both the status lookup by PersonId and the
                // header names read basicCast.Person.
                castList.LoadPersons();
                // Entries are grouped by the production of their role; productions without entries
                // get no key, and the loop then leaves productionTeamList null.
                productionTeamDic = castList.GroupBy(n => n.Role.ProductionId).ToDictionary(n1 => n1.Key, n2 => n2.ToList());

                // Load person status - whether is required.
                if (m_reportSettings.ShowPersonStatus)
                {
                    // The status period runs from the earliest to the latest activity date. The
                    // early return above guarantees activities is not empty, so Min and Max have
                    // values. Persons in production team roles are asked for only when a rehearsal
                    // is present.
                    var persStatusList = new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter
                    {
                        AvailableStatus = AvailableStatus.Available,
                        Period = new Jalbeno.Framework.Tools.Zeitraum(activities.Min(n => n.Date), activities.Max(n => n.Date)),
                        Persons = castList.Where(n => containsRehearsal || !n.Role.IsProductionTeam).Select(n => n.Person),
                        WithCanceled = false
                    });

                    // Status entries are keyed by person id so that they can be collected per
                    // production from its basic-cast list.
                    persStatusDic = persStatusList.GroupBy(n => n.PersonId).ToDictionary(n1 => n1.Key, n2 => n2.ToList());
                }
            }

            // m_productions sets the order of the output pages.
            foreach (ts_DataProduction production in m_productions)
            {
                List<ts_DataActivity> activityList;
                // A production with no loaded activity is left out of the report entirely.
                if (!activitiesDic.TryGetValue(production.ProductionId, out activityList))
                    continue;                       // Skip when no performance exists.

                // The same role filter is applied again to this production's own roles, so each
                // matrix sees only its filtered, and possibly ordered, roles.
                IList<ts_DataRole> roleList = ApplyCastFieldFilter(production.Roles, m_reportSettings);
                if (roleList.Count <= 0)
                    continue;                       // Skip when no role exists.

                List<ts_DataCast> castList;
                // A production with activities but no matching casts still gets a matrix, whose
                // cells stay empty.
                if (!castsDic.TryGetValue(production.ProductionId, out castList))
                {
                    castList = new List<ts_DataCast>(0);
                }

                // Keeps every non-team role; production team roles stay only when a rehearsal is
                // present and team printing is requested.
                List<ts_DataRole> roleListEx = roleList.Where(n => containsRehearsal && m_reportSettings.PrintProductionTeam || !n.IsProductionTeam).ToList();
                // Activities are sorted by start time, which fixes the left-to-right column order
                // in CreateBody.
                List<ts_DataActivity> activityListEx = activityList.OrderBy(n => n.Start).ToList();

                // Collects the status entries of every person in this production's basic-cast
                // list. The list stays empty when team and status data were not loaded.
                List<ts_DataPersStatus> statusListEx = new List<ts_DataPersStatus>();
                List<ts_DataBasicCast> productionTeamList;
                if (productionTeamDic.TryGetValue(production.ProductionId, out productionTeamList))
                {
                    foreach (var basicCast in productionTeamList)
                    {
                        List<ts_DataPersStatus> persStatusListEx;
                        if (persStatusDic.TryGetValue(basicCast.Person.PersonId, out persStatusListEx))
                            statusListEx.AddRange(persStatusListEx);
                    }
                }

                // Roles are ordered by CastMatrix.OrderRoles; the canceled flag passed in is true
                // unless WithCanceled is NoCanceled. ProductionTeam starts empty and is filled
                // below.
                var pcm = new ProductionCastMatrix
                {
                    Production = production,
                    CastMatrix = new CastMatrix(CastMatrix.OrderRoles(production, roleListEx).ToList(), activityListEx, castList, false, m_reportSettings.WithCanceled != CastMatrix.WithCanceled.NoCanceled, false, m_reportSettings.ActivityFilter.Period, null),
                    ProductionTeam = new List<ts_DataBasicCast>(),
                    PersStatus = statusListEx
                };

                // Add production team members, when desired.
                if (m_reportSettings.PrintProductionTeam && productionTeamList!=null && !containsRehearsal)
                {
                    // Only entries whose role is a production team role go to the header.
                    // productionTeamList is null when this production has no basic-cast entries or
                    // none were loaded.
                    foreach (var basicCast in productionTeamList.Where(n => n.Role.IsProductionTeam))
                    {
                        pcm.ProductionTeam.Add(basicCast);
                    }
                }

                m_mxs.Add(pcm);
            }
        }

        /// <summary>
        /// Filters roles by the CastFilter value of the given settings. Leporello keeps roles
        /// published by Leporello, ordered by Leporello; Poster keeps published roles, ordered by
        /// Plakat. Both then jump to AllCast, which further restricts to ModulGroups and RoleType
        /// when these are set, using m_reportSettings rather than the parameter. An unknown value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private IList<ts_DataRole> ApplyCastFieldFilter(IEnumerable<ts_DataRole> roles, PrintCastMatrixReportSettings castFieldFilter)
        {
            switch (castFieldFilter.CastFilter)
            {
                case ConverterFieldSettings.CastFieldFilter.AllCast:
                    if (m_reportSettings.ModulGroups != null)
                    {
                        roles = roles.Where(n => m_reportSettings.ModulGroups.Contains(n.OwnerGroup));
                    }

                    if (m_reportSettings.RoleType != null)
                        roles = roles.Where(n => m_reportSettings.RoleType.Contains(n.RoleType));

                    return roles.ToList();
                case ConverterFieldSettings.CastFieldFilter.LeporelloCast:
                    roles = roles.Where(r => r.PublishByLeporello).OrderBy(o => o.Leporello);
                    goto case ConverterFieldSettings.CastFieldFilter.AllCast;
                case ConverterFieldSettings.CastFieldFilter.PosterCast:
                    roles = roles.Where(r => r.Publish).OrderBy(o => o.Plakat);
                    goto case ConverterFieldSettings.CastFieldFilter.AllCast;
                default: throw new ArgumentOutOfRangeException("castFieldFilter");
            }
        }
 
        /// <summary>
        /// Cast counterpart of the role filter: it filters on the cast's role flags only, applies
        /// no ordering or group and type restriction, and for AllCast returns the same list
        /// instance.
        /// </summary>
        private List<ts_DataCast> ApplyCastFieldFilter(List<ts_DataCast> castDAL, ConverterFieldSettings.CastFieldFilter castFieldFilter)
        {
            switch (castFieldFilter)
            {
                case ConverterFieldSettings.CastFieldFilter.AllCast: return castDAL;
                case ConverterFieldSettings.CastFieldFilter.LeporelloCast: return castDAL.Where(c => c.Role.PublishByLeporello).ToList();
                case ConverterFieldSettings.CastFieldFilter.PosterCast: return castDAL.Where(c => c.Role.Publish).ToList();
                default: throw new ArgumentOutOfRangeException("castFieldFilter");
            }

        }

        /// <summary>
        /// Data is loaded before the document exists, so InitializeDocument always starts from an
        /// empty document. A page break goes before every production except the first.
        /// </summary>
        public TsDocument CreateDocument()
        {
            LoadData();
            InitializeDocument();

            bool isFirstItem = true;
            foreach (var pcm in m_mxs)
            {
                if (!isFirstItem)
                    m_document.Elements.Add(new PageBreakElement(m_document, false, null));
                RenderProduction(pcm);
                isFirstItem = false;
            }

            return m_document;
        }

        /// <summary>
        /// The empty text element acts as a spacer line between the header table and the body
        /// tables.
        /// </summary>
        private void RenderProduction(ProductionCastMatrix pcm)
        {
            CreateHeader(pcm);
            m_document.Elements.Add(new TextElement(m_document, ""));
            CreateBody(pcm);
        }

        /// <summary>
        /// Two-column header table: row 0 holds the period, row 1 the title, then one row per
        /// production team role. The table is sized for one row per team member plus two. Several
        /// members can share a role and so share a row, which leaves the spare rows empty.
        /// </summary>
        private void CreateHeader(ProductionCastMatrix pcm)
        {
            // Bold and plain formats for captions and values; the title value alone is bold dark
            // red.
            TsFormat formatTitle1 = new TsFormat { Font = new Font(ts_evt.DefaultFont, FontStyle.Bold) };
            TsFormat formatCont1 = new TsFormat { Font = ts_evt.DefaultFont };
            TsFormat formatTitle2 = new TsFormat { Font = new Font(ts_evt.DefaultFont, FontStyle.Bold), ForeColor = Color.DarkRed };

            // Example: 3 team members in 2 roles give 5 rows; rows 2 and 3 are filled and row 4
            // stays empty.
            TableElement table = new TableElement(m_document, 2, pcm.ProductionTeam.Count + 2);
            table.Cols[0].ColWidth = 135;
            table.Cols[1].ColWidth = 135;

            // AtLeast lets the row grow beyond height 10 when its text wraps.
            table.Rows[0].SetRowHeight(10d, HeightRule.AtLeast);
            table.Rows[0].Cells[0].Text = Resources.CastMatrixDocumentBuilder_Header_Left_Row1;
            table.Rows[0].Cells[0].Format = formatTitle1;
            table.Rows[0].Cells[1].Text = m_reportSettings.ActivityFilter.Period.ToString();
            table.Rows[0].Cells[1].Format = formatTitle1;

            table.Rows[1].SetRowHeight(10d, HeightRule.AtLeast);
            table.Rows[1].Cells[0].Text = Resources.CastMatrixDocumentBuilder_Header_Left_Row2;
            table.Rows[1].Cells[0].Format = formatTitle1;
            // The original title is inserted into a resource format string, so its wording comes
            // from resources.
            table.Rows[1].Cells[1].Text = String.Format(Resources.CastMatrixDocumentBuilder_Header_Center_Row2, pcm.Production.OriginalTitle);
            table.Rows[1].Cells[1].Format = formatTitle2;

            int c = 2;
            // Role rows follow the role's Pos. Within a role, persons are ordered by
            // GroupPosition, then UnderstudyPosition, and joined with "/ " in the team name
            // format.
            foreach (var group in pcm.ProductionTeam.GroupBy(n => n.Role).OrderBy(n2 => n2.Key.Pos))
            {
                table.Rows[c].Cells[0].Text = group.Key.Name;
                table.Rows[c].Cells[0].Format = formatTitle1;

                table.Rows[c].Cells[1].Text = group.OrderBy(n => n.GroupPosition).ThenBy(n => n.UnderstudyPosition).JoinToString("/ ", n => n.Person.ToString(m_reportSettings.PersonNameFormatTeam));
                table.Rows[c].Cells[1].Format = formatCont1;

                c++;
            }

            // Show the first rehearsal, if desired.
            if (m_reportSettings.ShowRehersalstart)
            {
                // The first rehearsal is looked up among this production's activities in the
                // report period; no rehearsal means no extra row.
                var activityHelper = pcm.Production.GetActivitiesByPeriod(m_reportSettings.ActivityFilter.Period);
                var firstRehearsal = activityHelper.FirstRehearsal;
                if (firstRehearsal != null)
                {

                    // c is moved one row further, and two rows are appended. With the 5-row
                    // example, c becomes 5, the table grows to 7 rows, and row 5 holds the
                    // rehearsal date.
                    c++;
                    table.AddNewRow();
                    table.AddNewRow();

                    table.Rows[c].Cells[0].Text = Resources.CastMatrixDocumentBuilder_Header_Left_Row3;
                    table.Rows[c].Cells[1].Text = String.Format(Resources.CastMatrixDocumentBuilder_Header_Center_Row3, firstRehearsal.Date);

                    // The format is cloned so that italic does not change formatCont1. Both cells
                    // then share that one cloned format object.
                    table.Rows[c].Cells[0].Format = (TsFormat)formatCont1.Clone();
                    table.Rows[c].Cells[0].Format.Font = new Font(table.Rows[c].Cells[0].Format.Font, FontStyle.Italic);
                    table.Rows[c].Cells[1].Format = table.Rows[c].Cells[0].Format;
                }
            }

            m_document.Elements.Add(table);
        }

        /// <summary>
        /// Splits the activities into chunks of ActivityColumsNumber and renders each chunk as its
        /// own table with a role column plus one column per activity. Rows 0 to 2 hold the activity
        /// type, date and time details; row 3 holds absences when person status is shown; one row
        /// follows per role. Example: 10 activities with 4 columns give tables of 4, 4 and 2
        /// columns.
        /// </summary>
        private void CreateBody(ProductionCastMatrix pcm)
        {
            // A single border object is shared by all the formats below.
            TsBorder border = new TsBorder();
            border.SetForAllDefault();

            TsFormat formatDefault = new TsFormat { Font = ts_evt.DefaultFontTable, Border = border };
            // Gray variants are clones, so setting BackColor leaves the white formats as they are.
            TsFormat formatDefaultGray = (TsFormat)formatDefault.Clone(); formatDefaultGray.BackColor = Color.LightGray;

            TsFormat formatTitle = new TsFormat { Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold), Border = border, ForeColor = Color.DarkRed };
            TsFormat formatTitleGray = (TsFormat)formatTitle.Clone(); formatTitleGray.BackColor = Color.LightGray;

            TsFormat formatStageColumn = new TsFormat { Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold), Border = border, HorizontalAlignment = HAlign.Center };
            TsFormat formatStageColumnActivityType = new TsFormat { Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold), Border = border, ForeColor = Color.DarkRed, HorizontalAlignment = HAlign.Center };

            // Declared outside the chunk loop, so public-performance numbering continues across
            // this production's chunks; each production starts again at 0.
            int publicActivityCounter = 0;

            var activityList = pcm.CastMatrix.Activities.ToList();
            // i is the index of the first activity in the current chunk.
            for (int i = 0; i < activityList.Count; i += m_reportSettings.ActivityColumsNumber)
            {
                // Calculate the number of visible columns.
                int vcols = Math.Min(activityList.Count - i, m_reportSettings.ActivityColumsNumber);

                // Create the table
                TableElement table = new TableElement(m_document, vcols + 1, pcm.CastMatrix.Roles.Count + 3 + (m_reportSettings.ShowPersonStatus ? 1 : 0));
                // The row count is the roles plus 3 header rows, plus 1 when the absence row is
                // shown.
                table.SetDefaultRowHeight(4d, HeightRule.AtLeast);
                table.SetDefaultRowHeight(0d, HeightRule.Auto);
                table.Format.Border.SetForAllDefault();

                // The role column has a fixed width of 50.
                table.Cols[0].ColWidth = 50;

                // Despite its name, verticalOffset is a column index; column 0 holds role names,
                // so activities start at 1.
                int verticalOffset = 1;

                // Role column
                if (m_reportSettings.ShowPersonStatus)
                {
                    // Caption of the absence row, in bold on a cloned format so formatDefault
                    // keeps its font.
                    table.Rows[3].Cells[0].Text = Resources.CastMatrixReportDocumentBuilder_Absent_Caption;
                    table.Rows[3].Cells[0].Format = (TsFormat)formatDefault.Clone();
                    table.Rows[3].Cells[0].Format.Font = new Font(formatDefault.Font, FontStyle.Bold);
                }

                // Generate stage header
                for (int j = 0; j < vcols; j++)
                {
                    var activity = activityList[j + i];
                    // Integer division shares width 227 among the configured column count, e.g.
                    // 227 / 4 = 56. A narrower final chunk keeps that width, leaving the rest of
                    // the width unused.
                    table.Cols[verticalOffset].ColWidth = 227 / m_reportSettings.ActivityColumsNumber;

                    // Write header date
                    table.Rows[1].Cells[verticalOffset].Text = activity.Date.ToString("ddd").AddWithSpace(activity.Date.ToShortDateString());

                    // Write header start time
                    var stageInformation = activity.Start.ToShortTimeString();

                    // Indicate, when desired, the stage.
                    if (m_reportSettings.ShowStage)
                    {
                        // Appends the stage short name in brackets to the start time.
                        stageInformation = stageInformation.AddWithBrackets(activity.Stage.ShortName);
                    }

                    // Indicate, when desires, the subscription. Which series subscribe this activity?
                    if (m_reportSettings.ShowSubscription)
                    {
                        // Appends the activity's subscription string after a space.
                        stageInformation = stageInformation.AddWithSpace(activity.SubscriptionsString);
                    }

                    table.Rows[2].Cells[verticalOffset].Text = stageInformation;

                    // Footer / Activity type name
                    FontStyle fs = m_activityService.GetStatusStyle(activity.ActivityStatus);
                    // A non-regular status style is combined with bold on cloned formats, so the
                    // shared header formats are not changed for other columns.
                    if (fs != FontStyle.Regular)
                    {
                        table.Rows[1].Cells[verticalOffset].Format = (TsFormat)formatStageColumnActivityType.Clone();
                        table.Rows[2].Cells[verticalOffset].Format = (TsFormat)formatStageColumn.Clone();

                        table.Rows[1].Cells[verticalOffset].Format.Font = new Font(formatStageColumnActivityType.Font, formatStageColumnActivityType.Font.Style | fs);
                        table.Rows[2].Cells[verticalOffset].Format.Font = new Font(formatStageColumn.Font, formatStageColumn.Font.Style | fs);
                    }
                    else
                    {
                        // Regular status uses the shared formats directly, without cloning.
                        table.Rows[1].Cells[verticalOffset].Format = formatStageColumnActivityType;
                        table.Rows[2].Cells[verticalOffset].Format = formatStageColumn;
                    }

                    // Header / Activity Type
                    table.Rows[0].Cells[verticalOffset].Format = formatStageColumn;
                    // Only public, non-canceled activities advance the counter. Categories above
                    // RemainRehersalRange print only the type name, while the others get the
                    // running number: the third such activity reads "3 " plus ShortPrintName.
                    // Other activities show ShortName.
                    if (!activity.IsCanceled && activity.ActivityType.IsPublic)
                    {
                        publicActivityCounter++;

                        if (activity.ActivityType.ActivityTypeCategory > ts_DataActivityTypeCategory.RemainRehersalRange)
                        {
                            // Without numbering
                            table.Rows[0].Cells[verticalOffset].Text = activity.ActivityType.ShortPrintName;
                        }
                        else
                        {
                            // With numbering
                            table.Rows[0].Cells[verticalOffset].Text = publicActivityCounter + " " + activity.ActivityType.ShortPrintName;
                        }
                    }
                    else
                    {
                        table.Rows[0].Cells[verticalOffset].Text = activity.ActivityType.ShortName;
                    }

                    // Person status, when desired
                    if (m_reportSettings.ShowPersonStatus)
                    {
                        // Gathers the status entries whose date range contains activity.Date2 and
                        // groups them by status type in Sort order. Each group begins with its
                        // PrintName and a colon, and its date infos are joined with ", ".
                        var persStatusText = string.Empty;
                        foreach (var statusTypGroup in pcm.PersStatus
                            .Where(n => new Jalbeno.Framework.Tools.DatePeriod(n.StartDate, n.EndDate).ContainsDate(activity.Date2))
                            .GroupBy(n => n.StatusTyp).OrderBy(n2 => n2.Key.Sort))
                                {
                                    persStatusText = persStatusText.Add(statusTypGroup.Key.PrintName+": ", "\n");
                                    persStatusText += statusTypGroup.JoinToString(", ", n => n.GetInfoByDate(activity.Date2, true, false,true));
                                }
                        table.Rows[3].Cells[verticalOffset].Text = persStatusText;
                        // Sets a font one size smaller than the default table font on the absence
                        // cell's existing format.
                        table.Rows[3].Cells[verticalOffset].Format.Font = new Font(formatDefault.Font.FontFamily, formatDefault.Font.Size - 1);
                    }

                    // Advances to the next activity column in the current chunk.
                    verticalOffset++;
                }

                // For each role
                int horizontalOffset = 3 + (m_reportSettings.ShowPersonStatus  ? 1 : 0);

                // A role from another production adds a spanning title row with that production's
                // title. The row is appended because the row count was sized for roles only.
                int currentProductionId = pcm.Production.ProductionId;
                foreach (var roleData in pcm.CastMatrix.Roles)
                {
                    // draw a new role group
                    if (roleData.Role.ProductionId != currentProductionId)
                    {
                        currentProductionId = roleData.Role.ProductionId;
                        table.AddNewRows(1);
                        table.Rows[horizontalOffset].Cells[0].ColSpan = vcols;
                        table.Rows[horizontalOffset].Cells[0].Text = roleData.Role.Production.OriginalTitle;
                        horizontalOffset++;
                    }

                    // Ungerade Zeilen mit grauem Hintergrund versehen
                    bool isGray = horizontalOffset % 2 != 0;
                    table.Rows[horizontalOffset].Cells[0].Format = isGray ? formatTitleGray : formatTitle;
                    table.Rows[horizontalOffset].Cells[0].Text = roleData.Role.Name;

                    verticalOffset = 1;
                    for (int j = 0; j < vcols; j++)
                    {
                        var activity = activityList[j + i];
                        // A null result leaves the cell empty, with only its background format
                        // set.
                        var castList = pcm.CastMatrix.GetCastList(roleData, activity, m_reportSettings.WithCanceled);
                        CellElement cellElement = table.Rows[horizontalOffset].Cells[verticalOffset];
                        cellElement.Format = isGray ? formatDefaultGray : formatDefault;

                        if (castList != null)
                            //Name
                            for (int k = 0; k < castList.Count; k++)
                            {
                                var item = castList[k];
                                // Each cast entry adds two child elements to the cell: the
                                // formatted person name and a status text that may stay empty.
                                TextElement tx1 = new TextElement(m_document)
                                {
                                    Text = item.Person.ToString(m_reportSettings.PersonNameFormat)
                                };

                                // Status
                                TextElement tx2 = new TextElement(m_document);
                                // GetStatusText is called only when either status flag is set;
                                // otherwise tx2 stays empty.
                                if (m_reportSettings.ShowStatus || m_reportSettings.ShowContractStatus)
                                    GetStatusText(cellElement, tx2, item);

                                // Format cast element.
                                tx1.Format = isGray ? formatDefaultGray : formatDefault;

                                // Zeigt an, ob es sich um die tatsaechliche Besetzung in einer Intern-Probe Ueberbesetzung handelt
                                if (m_reportSettings.ShowHighlight && item.Cast.PrintInternalEffective == ts_CastPrint.Rehearsal)
                                {
                                    // Schreibe zwingend eine Zusatzinformationen an den Text.
                                    TsFormat tempFormat = (TsFormat)tx1.Format.Clone();
                                    // Blue and an asterisk mark an entry whose
                                    // PrintInternalEffective is Rehearsal; the format is cloned so
                                    // the shared cell format keeps its color.
                                    tempFormat.ForeColor = Color.Blue;
                                    tx1.Format = tempFormat;
                                    tx1.Text += "*";
                                }

                                // Zeigt an, ob es nich um eine Ueberbesetzung handelt
                                if (item.IsCover)
                                {
                                    // Cover entries get the cover character from resources.
                                    tx1.Text += Resources.CastMatrixReportDocumentBuilder_CoverChar;
                                }

                                // Abstand zwischen mehreren Elementen
                                if (castList.Count > 0 && k != castList.Count - 1)
                                    tx1.Text += Environment.NewLine;

                                // Indicate a cancellation.
                                if (item.IsCanceled)
                                {
                                    // Strikeout is added on a clone, so the other entries in the
                                    // cell keep their font.
                                    tx1.Format = (TsFormat)tx1.Format.Clone();
                                    tx1.Format.Font = new Font(tx1.Format.Font, tx1.Format.Font.Style | FontStyle.Strikeout);
                                }

                                //When desired, indicate the cover cast
                                if (item.IsCover)
                                {
                                    // This runs after the blue highlight, so cover entries end up
                                    // gray even when they were highlighted.
                                    tx1.Format = (TsFormat)tx1.Format.Clone();
                                    tx1.Format.ForeColor = Color.Gray;
                                }

                                // Name and status are added in pairs, in castList order.
                                cellElement.ChildElements.Add(tx1);
                                cellElement.ChildElements.Add(tx2);
                            }

                        // Advances to the next activity column for this role row.
                        verticalOffset++;
                    }

                    // Advances to the next role row.
                    horizontalOffset++;
                }

                // Cause a page break.
                if (i > 0)
                    m_document.Elements.Add(new PageBreakElement(m_document, false, null));

                // The header rows are defined.
                table.HeaderRowCount = 3;

                // Every chunk after the first is preceded by a page break. Only rows 0 to 2 are
                // marked as header rows, so the absence row is not among them.
                m_document.Elements.Add(table);
            }
        }

        /// <summary>
        /// Writes a tab-prefixed status into tx2 and sets its color. When both flags are set, the
        /// contract status overwrites the cast status because it is assigned second. Each call adds
        /// a right-aligned tab stop 2 units inside the cell width, so the status lines up at the
        /// cell's right edge.
        /// </summary>
        private void GetStatusText(CellElement cell, TextElement tx2, [NotNull] CastInformation item)
        {
            string tx = string.Empty;
            Color clr = Color.Black;

            if (m_reportSettings.ShowStatus)
            {
                tx = "\t" + item.Cast.CastStatus.NameShort;
                clr = item.Cast.CastStatus.ForeColor;
            }

            if (m_reportSettings.ShowContractStatus)
            {
                tx = "\t" + item.StatusInformationShort();
                clr = item.CastStatusColor();
            }

            // A tab stop is added to the cell on every call, so a cell gets one per cast entry.
            cell.Tabstops.Add(new Tabstop(cell.Width - 2, TabstopAlignment.Right, FillCharacter.None));
            tx2.Text += tx;
            tx2.Format.ForeColor = clr;
        }

        /// <summary>
        /// A4 landscape document with margins of 8 on all sides; the resolved IDocumentBuilder then
        /// applies the default footer to it.
        /// </summary>
        private void InitializeDocument()
        {
            m_document = new TsDocument
            {
                OneLinePerTextElement = false, // Nicht zeilweise drucken.
                PageMargins = { Bottom = 8, Top = 8, Right = 8, Left = 8 },
                PaperKind = PaperKind.A4,
                Landscape = true
            };

            Dependency.Resolve<IDocumentBuilder>().SetFooterDefault(m_document);
        }
    }
}
