/*
 * Builds a scenario grid for a production and hands it to the resolved IDocumentOutputService in
 * the requested format. Rows list each time-flow entry (act), followed by its scenes with page,
 * duration and start time within the act. After five fixed columns, one column per role marks the
 * scenes that role appears in. The constructor used decides the cast row: an activity prints that
 * activity's cast, a season prints the season's default cast, and with neither there is no cast
 * row. Scene rows must be laid out first, because role columns are filled by looking up each
 * scene's row in the map those rows build.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core.Documents;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Productions
{
    public class PrintScenario
    {
        /// <summary>
        /// These are the indexes of the fixed columns; role columns follow from index 5.
        /// </summary>
        private const int COLName = 0;
        private const int COLDescription = 1;
        private const int COLPage = 2;
        private const int COLDuration = 3;
        private const int COLTime = 4;

        /// <summary>
        /// When set, scene rows and role columns grow from 4 to 20, and role notes are no longer
        /// attached as cell comments.
        /// </summary>
        public bool PrintCostumeNotes { get; set; }

        private readonly ts_DataProduction m_production;
        [CanBeNull]
        private readonly ts_DataActivity m_activity;
        [CanBeNull]
        private readonly ts_DataSeason m_season;


        /// <summary>
        /// Prints the cast of one activity. The production is read from the activity immediately,
        /// so activity must not be null.
        /// </summary>
        public PrintScenario(ts_DataActivity activity, HashSet<ts_DataOwnerGroup> ownerGroupFiler)
        {
            OwnerGroupFiler = ownerGroupFiler;
            m_production = activity.Production;
            m_activity = activity;
        }


        /// <summary>
        /// Prints the season's default cast; a null season gives a grid without a cast row.
        /// </summary>
        public PrintScenario(ts_DataProduction production, ts_DataSeason season,
            HashSet<ts_DataOwnerGroup> ownerGroupFiler)
        {
            m_production = production;
            OwnerGroupFiler = ownerGroupFiler;
            m_season = season;
        }

        public HashSet<ts_DataOwnerGroup> OwnerGroupFiler { get; }

        public void CreateDocument(ts_FileTools.FileFormat fileFormat)
        {
            var doc = new TsDocument();
            var index = 0;

            Dictionary<ts_DataRole, List<ScenarioCast>> castDict = null;
            if (m_activity != null)
            {
                castDict = ScenarioCast.GetActivityCastCastModelsDictionary(m_activity, OwnerGroupFiler);
            }
            else if (m_season != null)
            {
                castDict = ScenarioCast.GetBasicCastModelsDictionary(m_production, m_season, OwnerGroupFiler);
            }

            var models = RoleSceneModel.CreateModels(
                RoleSceneModel.GetRoles(m_production, OwnerGroupFiler),
                castDict,
                PrintCostumeNotes);

            // Filled by AddPrintSceneRows and read by AddRoleCols, so it must be complete before
            // any role column is added; act rows never enter it.
            var rowDict = new Dictionary<int, int>(); // sceneID, Index in rows

            // There are five fixed columns plus one per role, and one row per scene and per act
            // plus two. For example, 2 acts with 3 and 4 scenes give 11 rows, which a cast row
            // layout fills as rows 0 to 10.
            var tab = new TableElement(doc,
                models.Count + 5,
                m_production
                    .ProductionTimeFlows.Where(n => n.Scenes != null).SelectMany(n => n.Scenes)
                    .Count() + m_production.ProductionTimeFlows.Count + 2 // Stücktitel und Beschreibungszeile erhalten
                )
            {
                Format =
                {
                    Font = ts_evt.DefaultFontTable
                }
            };
            tab.Cols[COLName].ColWidth = 20;
            tab.Cols[COLDescription].ColWidth = 40;
            tab.Cols[COLPage].ColWidth = 10;
            tab.Cols[COLDuration].ColWidth = 15;
            tab.Cols[COLTime].ColWidth = 15;
            tab.Format.Border.SetForAllDefault();

            //--- Szenen
            tab.Rows[0].Cells[COLName].Text = Resources.PrintScenario_Scene_Column;
            tab.Rows[0].Cells[COLDescription].Text = Resources.PrintScenario_SceneDescription_Column;
            tab.Rows[0].Cells[COLPage].Text = Resources.PrintScenario_Page_Column;
            tab.Rows[0].Cells[COLDuration].Text = Resources.PrintScenario_Duration_Column;
            tab.Rows[0].Cells[COLTime].Text = Resources.PrintScenario_StartTime_Column;
            tab.Rows[0].Format.BackColor = Color.LightGray;

            // Decides whether row 1 holds the cast caption and whether AddRoleCols writes cast
            // names into it.
            bool withCasting = false;
            if (m_activity != null)
            {
                tab.Rows[1].Cells[0].Text =
                        Resources.PrintScenario_CastOfAktivity
                        .AddWithSpace(
                            m_activity.ActivityType.Name
                            .AddWithSpace(m_activity.ProbenNr())
                            .AddWithBrackets(m_activity.Date2.ToShortDateString()
                            .AddWithSpace(m_activity.Times()), m_activity.Stage.Name));
                withCasting = true;
            }
            else if (m_season != null)
            {
                tab.Rows[1].Cells[0].Text = Resources.PrintScenario_DefaultCastOfSeason.AddWithSpace(m_season.Name);
                withCasting = true;
            }
            if (withCasting)
            {
                // index tracks the last used row, and AddPrintSceneRows increments it before
                // writing, so the first act lands on row 2 here, or on row 1 without a cast row.
                index = 1;
                // The caption spans the five fixed columns, leaving the role cells of row 1 free
                // for cast names.
                tab.Rows[1].Cells[0].ColSpan = 5;
            }

            // Alle Szenen
            foreach (var act in m_production.ProductionTimeFlows)
            {
                AddPrintSceneRows(tab
                    , act, ref index, rowDict);
            }

            doc.Elements.Add(new TextElement(doc, m_production.OriginalTitle)
            {
                Format = new TsFormat()
                {
                    Font = DefaultReportFonts.DefaultHeaderFont
                }
            });
            doc.Elements.Add(tab);

            //--- Rollen
            int col = 4;
            // col starts at 4 and is incremented before use, so the first role lands in column 5.
            foreach (var model in models)
            {
                col++;
                AddRoleCols(tab, model, col, rowDict, withCasting);
            }

            Dependency.Resolve<IDocumentOutputService>()
                .SaveDocument(fileFormat, string.Empty, doc, false);
        }


        private void AddRoleCols(TableElement tab,
            RoleSceneModel model,
            int col,
            Dictionary<int, int> sceneIdInRow, bool withCast)
        {
            tab.Rows[0].Cells[col].Text = model.RoleName;
            tab.Rows[0].Cells[col].TextAngle = 90;
            tab.Rows[0].Cells[col].Format.HorizontalAlignment = HAlign.Center;
            tab.Cols[col].ColWidth = PrintCostumeNotes ? 20 : 4;
            if (withCast)
            {
                // Redundant Typen aus ScenarioCast entfernen
                var distScenarioCast = model.ScenarioCast
                    .GroupBy(n => n.GroupPosition)
                    .OrderBy(sn => sn.Key).ToList();
                // Builds one line per GroupPosition group, with groups ordered by key and a null
                // key first. Each line reads key then names sorted by SortInGroup, and a null key
                // prints just the names.
                tab.Rows[1].Cells[col].Text =
                    distScenarioCast.JoinToString("\n"
                    , n => (n.Key.HasValue ? n.Key + " " : string.Empty)
                           + n.OrderBy(sn => sn.SortInGroup).JoinToString(", ", n2 => n2.Person.KeyName));
                tab.Rows[1].Cells[col].TextAngle = 90;
                tab.Rows[1].Cells[col].Format.HorizontalAlignment = HAlign.Center;
                // This overrides the earlier width with 4 per group, at least 4, so three groups
                // give 12 even when PrintCostumeNotes asked for 20.
                tab.Cols[col].ColWidth = Math.Max(distScenarioCast.Count, 1) * 4;
            }

            // Every scene row gets a cell for this role; a missing lookup leaves roleScene or
            // jobSteps null, and GetText receives them that way.
            foreach (var scene in sceneIdInRow)
            {
                model.RoleSceneBySceneId.TryGetValue(scene.Key, out ts_DataRoleScene roleScene);
                model.RoleJobStepsBySceneId.TryGetValue(scene.Key, out List<ts_DataRoleJobStep> jobSteps);

                tab.Rows[scene.Value].Cells[col].Text =
                    RoleSceneModel.GetText(roleScene,
                        jobSteps, PrintCostumeNotes);

                if (roleScene != null)
                {
                    tab.Rows[scene.Value].Cells[col].Format.BackColor = Color.LightGray;
                    if (!string.IsNullOrEmpty(roleScene.Note) && !PrintCostumeNotes)
                    {
                        tab.Rows[scene.Value].Cells[col].CommentText = roleScene.Note;
                    }
                }

                // A single job step lasting more than one scene spans that many rows and takes the
                // preparation colour over the grey; SceneDuration 3 on row 7 covers rows 7 to 9.
                if (jobSteps?.Count == 1 && jobSteps[0].SceneDuration > 1)
                {
                    tab.Rows[scene.Value].Cells[col].RowSpan = jobSteps[0].SceneDuration;
                    tab.Rows[scene.Value].Cells[col].Format.BackColor = RoleSceneModel.PreparationColor;
                }
            }
        }


        private void AddPrintSceneRows(TableElement tab,
            ts_DataProductionTimeFlow act,
            ref int index,
            Dictionary<int, int> rowDict)
        {
            // AKT
            index = index + 1;
            // The act row is bold, and its time cell spans from COLTime to the last role column,
            // so role columns hold nothing on act rows.
            tab.Rows[index].Cells[COLName].Format.Font = new Font(tab.Rows[index].Cells[COLName].Format.Font, FontStyle.Bold);
            tab.Rows[index].Cells[COLName].Text = act.NameOrContent;
            tab.Rows[index].Cells[COLDuration].Text = act.Duration2.ToString("g");
            tab.Rows[index].Cells[COLTime].ColSpan = tab.Cols.Count - COLTime;

            if (act.Scenes == null)
            {
                return;
            }

            // Remembers the act row so a duration mismatch note can be attached to it after the
            // scenes.
            var sceneRow = index;

            // SZENEN
            TimeSpan timeCounter = new TimeSpan();


            // Start times are relative to the act: the counter starts at zero for each act, and
            // each scene shows the sum of the durations before it. Scenes of 10 and 15 minutes
            // start at 0:00:00 and 0:10:00.
            foreach (var scene in act.Scenes)
            {
                index = index + 1;
                // Dictionary.Add throws on a SceneId already added, so a scene may appear only
                // once across all acts.
                rowDict.Add(scene.SceneId, index);

                tab.Rows[index].SetRowHeight(PrintCostumeNotes ? 20 : 4, HeightRule.Exact);
                tab.Rows[index].Cells[COLName].Text = scene.Name;
                tab.Rows[index].Cells[COLDescription].Text = scene.Note;
                tab.Rows[index].Cells[COLPage].Text = scene.PageInPianoScore;
                tab.Rows[index].Cells[COLDuration].Text = scene.Duration.ToString("g");
                tab.Rows[index].Cells[COLTime].Text = timeCounter.ToString("g");
                timeCounter = timeCounter.Add(scene.Duration);
            }

            // The note appears only when act.Duration is non-zero, the scenes sum to more than
            // zero and Duration2 differs from that sum; it shows the scene total.
            if (act.Duration != 0
                && timeCounter.TotalSeconds > 0
                && act.Duration2 != timeCounter)
            {
                tab.Rows[sceneRow].Cells[COLDuration].CommentText =
                    Resources.PrintScenario_AddPrintSceneRows_DifferentDuration_Note.AddWithSpace(timeCounter.ToString("g"));
            }
        }
    }
}
