/*
 * Builds a printable table document that shows which productions share cast members and so cannot
 * run at the same time. CreateDocument stores the settings, sets up an A4 landscape page, and then
 * picks one of two layouts: a person-by-production grid for one chosen production, or a
 * production-by-production matrix for a whole season. Both layouts call LoadData, which loads the
 * matching productions and their basic casts and pairs each production with one cast entry per
 * person. The settings must be stored before a body is built, and m_allProductions is filled only
 * as a side effect of LoadData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Cast
{
    public class PrintParallelProductionsDocumentBuilder
    {
        /// <summary>
        /// Replaced by a new instance on each CreateDocument call, so a builder returns a separate
        /// document per call.
        /// </summary>
        private TsDocument m_document;
        private ParallelProductionSettings m_settings;
        /// <summary>
        /// Flattened list of part productions. LoadData assigns it, and the single-production
        /// layout reads it afterwards, so that layout must call LoadData first.
        /// </summary>
        private IList<ts_DataProduction> m_allProductions;
        /// <summary>
        /// The settings are stored before the body is built because every later step reads them
        /// from the field rather than from a parameter.
        /// </summary>
        public TsDocument CreateDocument(ParallelProductionSettings settings)
        {
            this.m_settings = settings;
            InitializeDocument();
            CreateBody();
            return m_document;
        }

        private void InitializeDocument()
        {
            m_document = new TsDocument { OneLinePerTextElement = true };
            m_document.PageMargins.Bottom = 8;
            m_document.PageMargins.Top = 8;
            m_document.PageMargins.Right = 8;
            m_document.PageMargins.Left = 8;
            m_document.PaperKind = System.Drawing.Printing.PaperKind.A4;
            m_document.Landscape = true;
            // The footer comes from whatever IDocumentBuilder the dependency container resolves.
            // The layout methods may later change page settings such as Landscape.
            Dependency.Resolve<IDocumentBuilder>().SetFooterDefault(m_document);
        }

        private List<Tuple<ts_DataProduction, Dictionary<ts_DataPerson, ts_DataBasicCast>>> LoadData()
        {
            // Stages are filtered only when both axis location sets are given. If either one is
            // null, the filter stays null and productions on every stage are loaded.
            IList<ts_DataLocation> performanceStages = null;
            if (m_settings.LocationsX != null && m_settings.LocationsY != null)
            {
                performanceStages = m_settings.LocationsX.Union(m_settings.LocationsY).Distinct().ToList();
            }

            //Lade alle Produktionen, die in den Settings enthalten sind als Basis für die folgenden Ladevorgänge
            var allProductionFilter = new ProductionFilter
            {
                Season = m_settings.Season,
                Genre = m_settings.Genres,
                OwnerGroups = m_settings.OwnerGroups,
                WithInactive = false,
                PerformanceStages = performanceStages
            };
            var allProductionLoader = new ts_DataProduction_C(ts_evt.aktConnection, allProductionFilter, null);
            allProductionLoader.LoadRoles(m_settings.OwnerGroups, null, false);
            // Each loaded production is replaced by the child productions of its parts. A
            // production therefore appears in the list only through its ProductionParts entries.
            m_allProductions = allProductionLoader.SelectMany(p => p.ProductionParts).Select(pp => pp.ChildProduction).ToList(); //Um auch die einzelnen Produktionen von multi-part Produktionen zu prüfen

            var basicCastFilter = new BasicCastFilter
            {
                Productions = m_allProductions,
                OwnerGroups = m_settings.OwnerGroups,
                Persons = m_settings.PersonsToCheck,
                Season = m_settings.Season,
                BasicCasts = BasicCastSelection.BasicCast
            };
            var allCastLoader = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter, null);
            allCastLoader.LoadRoles();

            // Production team roles are dropped. The lookup is keyed by the production the role
            // belongs to, and indexing a lookup with an unknown key yields an empty sequence
            // rather than failing.
            var allBasicCasts = allCastLoader.Where(n => !n.Role.IsProductionTeam).ToLookup(n => n.Role.ProductionId);
            var data = new List<Tuple<ts_DataProduction, Dictionary<ts_DataPerson, ts_DataBasicCast>>>(m_allProductions.Count);
            foreach (var production in m_allProductions)
            {
                var productionCast = allBasicCasts[production.ProductionId];
                // Casts of the part productions are merged into the parent's cast. A part that
                // points back to the production itself is skipped, so its cast is not counted
                // twice.
                foreach (var productionPart in production.ProductionParts)
                {
                    if (productionPart.ChildProduction != production && allBasicCasts.Contains(productionPart.ChildProductionId))
                    {
                        productionCast = productionCast.Concat(allBasicCasts[productionPart.ChildProductionId]);
                    }
                }

                // A person with several roles keeps only the first cast entry. Later checks of
                // role type therefore see only that entry. For example, if a person is cast as
                // soloist and as chorus, only whichever comes first is kept.
                var uniqueProductionCastByPerson = productionCast.GroupBy(n => n.Person).ToDictionary(n => n.Key, n2 => n2.First());
                var tuple = Tuple.Create(production, uniqueProductionCastByPerson);
                data.Add(tuple);
            }

            return data;
        }

        void CreateBody()
        {
            // Without a chosen production, every production is compared with every other. With
            // one, only that production's conflicts are listed.
            if (m_settings.Production == null)
            {
                CreateBodyForParallelCheckWithAllProductions();
            }
            else
            {
                CreateBodyForParallelCheckWithSingleProduction();
            }
        }

        /// <summary>
        /// Returns false for the same production, or when either production lists the other as a
        /// part child. Such pairs are related and are never reported as conflicts.
        /// </summary>
        private static bool IsNotProductionItselfOrMultipart(ts_DataProduction production1, ts_DataProduction production2)
        {
            if (production1 == production2) return false;
            if (production1.ProductionParts.Any(pp => pp.ChildProduction == production2)) return false;
            if (production2.ProductionParts.Any(pp => pp.ChildProduction == production1)) return false;

            return true;
        }

        private void CreateBodyForParallelCheckWithSingleProduction()
        {
            Assumes.NotNull(m_settings.Production);

            var header = new TextElement(m_document) {Text = string.Format(Resources.PrintParallelProductionsDocumentBuilder_SingleProductionHeader, m_settings.Production.Title, m_settings.Season.Name)};
            m_document.Elements.Add(header);

            var boarder = new TsBorder();
            boarder.SetForAllDefault();

            var defaultFormat = new TsFormat
            {
                Font = ts_evt.DefaultFontTable,
                Border = boarder
            };

            var data = LoadData();
            // Builds a set of (production, person) pairs for every unrelated production and each
            // person in its cast. Tuple equality compares the components, so the lookup at the "X"
            // step below matches a newly created tuple.
            var parallelProductions = data.Where(tuple => IsNotProductionItselfOrMultipart(m_settings.Production, tuple.Item1)).SelectMany(tuple => tuple.Item2, (tuple, castInfo) => Tuple.Create(tuple.Item1, castInfo.Key)).ToHashSet();

            // Only productions that share at least one checked person become table columns, sorted
            // by title.
            var parallelProductionList = parallelProductions.Select(t => t.Item1).Distinct().OrderBy(p => p.Title).ToList();
            // A production is listed here only if it has cast and every one of its cast entries is
            // a leading role. A single non-leading entry excludes it. The collective list on the
            // next line applies the same rule to collective roles.
            var parallelWithLeadingCastProductionList = data.Where(t => IsNotProductionItselfOrMultipart(m_settings.Production, t.Item1) && t.Item2.Count > 0 && t.Item2.All(c => c.Value.Role.RoleType.IsLeading)).Select(t => t.Item1).Distinct().OrderBy(p => p.Title).ToList();
            var parallelWithCollectiveProductionList = data.Where(t => IsNotProductionItselfOrMultipart(m_settings.Production, t.Item1) && t.Item2.Count > 0 && t.Item2.All(c => c.Value.Role.RoleType.IsCollective)).Select(t => t.Item1).Distinct().OrderBy(p => p.Title).ToList();
            // Productions with none of the checked persons in their cast, minus related
            // productions. These are the ones offered in the caption as possible to perform
            // alongside the chosen production.
            var overlappingProductionList = m_allProductions.Except(parallelProductionList).Where(p => IsNotProductionItselfOrMultipart(m_settings.Production, p)).OrderBy(p => p.Title).ToList();

            // The first size matches the production columns filled below, plus the label column.
            // The second matches the person rows, plus the header row. With no persons set, only
            // the header row exists.
            var planartable = new TableElement(m_document, parallelProductionList.Count + 1, (m_settings.PersonsToCheck == null ? 0 : m_settings.PersonsToCheck.Count) + 1) {Format = defaultFormat};
            // Overrides the landscape setting from InitializeDocument. For example, 30 conflicting
            // productions give 31 columns, which is not over 40, so the page turns portrait.
            m_document.Landscape = planartable.Cols.Count > 40;
            planartable.Format.Border.SetForAllDefault();
            planartable.DefaultColWidth = 4;
            // Column 0 holds the person names and is wider. The other columns hold only a rotated
            // title or an "X".
            planartable.Cols[0].ColWidth = 25;

            int rowindex = 0;
            int colindex = 1;
            planartable.Rows[0].SetRowHeight(25);
            foreach (ts_DataProduction production in parallelProductionList)
            {
                planartable.Rows[rowindex].Cells[colindex].Text = production.Title;
                planartable.Rows[rowindex].Cells[colindex].TextAngle = 90;
                colindex++;
            }
            rowindex++;

            if (m_settings.PersonsToCheck != null)
            {
                // Persons are sorted by KeyName so that row order does not depend on the order of
                // the settings list.
                foreach (ts_DataPerson person in m_settings.PersonsToCheck.OrderBy(p => p.KeyName))
                {
                    planartable.Rows[rowindex].Cells[0].Text = person.KeyName;
                    colindex = 1;
                    foreach (ts_DataProduction production in parallelProductionList)
                    {
                        var tup = Tuple.Create(production, person);
                        // An "X" marks that this person is cast in that production. Cells without
                        // a match stay empty.
                        if (parallelProductions.Contains(tup))
                        {
                            planartable.Rows[rowindex].Cells[colindex].Text = "X";
                        }
                        colindex++;
                    }

                    rowindex++;
                }
            }

            m_document.Elements.Add(planartable);

            var paragraph = new TextElement(m_document){Format = {Font = planartable.Format.Font}};
            // When at least one production is free of the checked persons, their titles are joined
            // with "\v" into the caption. Otherwise a fixed caption is used instead.
            var captionText = overlappingProductionList.Count == 0 ? Resources.PrintParallelProductionsDocumentBuilder_NoProductionCanBePerformedCaption : Resources.PrintParallelProductionsDocumentBuilder_CaptionCanPerformedParalell.Add(overlappingProductionList.JoinToString("\v", n => n.Title), "\v");
            // The leading newline separates the caption from the table above it.
            paragraph.Text = "\n" + captionText;
            m_document.Elements.Add(paragraph);

            // These extra sections are added only when a list is non-empty, so an empty heading is
            // never printed.
            if (parallelWithLeadingCastProductionList.Count > 0)
            {
                var target = new TextElement(m_document) { Format = { Font = planartable.Format.Font } };
                var locountText = parallelWithLeadingCastProductionList.JoinToString("\v", n => n.Title);
                var locaption = Resources.PrintParallelProductionsDocumentBuilder_OverlappingTeamCaption.Add(locountText, "\v");
                target.Text = "\n" + locaption;
                m_document.Elements.Add(target);
            }

            if (parallelWithCollectiveProductionList.Count > 0)
            {
                var colPara = new TextElement(m_document) { Format = { Font = planartable.Format.Font } };
                var colCountText = parallelWithCollectiveProductionList.JoinToString("\v", n => n.Title);
                var colCaption = Resources.PrintParallelProductionsDocumentBuilder_OverlappingCollectivesCaption.Add(colCountText, "\v");
                colPara.Text = "\n" + colCaption;
                m_document.Elements.Add(colPara);
            }
        }

        /// <summary>
        /// A null filter accepts every production. Otherwise a production with no stage is excluded
        /// even if the set is non-empty.
        /// </summary>
        bool LocationFilter(ts_DataProduction n, [CanBeNull] HashSet<ts_DataLocation> locationFilter)
        {
            return locationFilter == null || (n.PerformanceStage != null && locationFilter.Contains(n.PerformanceStage));
        }

        private void CreateBodyForParallelCheckWithAllProductions()
        {
            var header = new TextElement(m_document, string.Format(Resources.PrintParallelProductionsDocumentBuilder_ForAllProductions_Header, m_settings.Season.Name));
            m_document.Elements.Add(header);

            var boarder = new TsBorder();
            boarder.SetForAllDefault();

            var headerbold = new TsFormat
            {
                Font = new Font(ts_evt.DefaultFontTable, FontStyle.Bold),
                Border = boarder
            };

            // Each highlight format is cloned, so that setting a background color does not change
            // the bold header format used for the whole table.
            var highlightsoli = (TsFormat) headerbold.Clone();
            var samefilmformat = (TsFormat) highlightsoli.Clone();
            samefilmformat.BackColor = Color.LightGray;
            // These flags record which highlight was used, so that only the legend lines that
            // apply are printed under the table.
            var samefilm = false;

            var multiprodformat = (TsFormat) highlightsoli.Clone();
            multiprodformat.BackColor = Color.LightBlue;
            var multiprod = false;

            var redformat = (TsFormat) headerbold.Clone();
            redformat.BackColor = Color.LightCoral;
            var red = false;

            var orangeFormat = (TsFormat) headerbold.Clone();
            orangeFormat.BackColor = Color.Orange;
            var orange = false;

            var collectiveFormat = (TsFormat) headerbold.Clone();
            collectiveFormat.BackColor = Color.Khaki;
            var collective = false;

            var data = LoadData();
            // The column count comes from productions on the X locations and the row count from
            // productions on the Y locations, each plus one for titles. The same production can
            // therefore appear on both axes.
            var planartable = new TableElement(m_document, 
                data.Count(n => LocationFilter(n.Item1, m_settings.LocationsX)) + 1, 
                data.Count(n => LocationFilter(n.Item1, m_settings.LocationsY)) + 1) 
            {Format = headerbold};
            planartable.Format.Border.SetForAllDefault();
            planartable.DefaultColWidth = 4;
            planartable.Cols[0].ColWidth = 25;

            int rowindex = 0;
            int colindex = 1;
            planartable.Rows[0].SetRowHeight(20);
            foreach (var production in data.Where(n => LocationFilter(n.Item1, m_settings.LocationsX)))
            {
                planartable.Rows[rowindex].Cells[colindex].Text = production.Item1.Title;
                planartable.Rows[rowindex].Cells[colindex].TextAngle = 90;
                colindex++;
            }
            rowindex++;

            // Rows and columns follow the load order of LoadData, not titles, which differs from
            // the sorted single-production layout.
            foreach (var rowData in data.Where(n => LocationFilter(n.Item1, m_settings.LocationsY)))
            {
                colindex = 1;
                planartable.Rows[rowindex].Cells[0].Text = rowData.Item1.Title;
                foreach (var productionCol in data.Where(n => LocationFilter(n.Item1, m_settings.LocationsX)))
                {
                    // The diagonal cell, where a production meets itself, is shaded grey. Related
                    // multi-part productions are shaded blue. Neither is checked for shared
                    // persons.
                    if (rowData.Item1 == productionCol.Item1)
                    {
                        planartable.Rows[rowindex].Cells[colindex].Format = samefilmformat;
                        samefilm = true;
                    }
                    else if (!IsNotProductionItselfOrMultipart(productionCol.Item1, rowData.Item1))
                    {
                        planartable.Rows[rowindex].Cells[colindex].Format = multiprodformat;
                        multiprod = true;
                    }
                    else
                    {
                        // Persons in the row production's cast who also appear in the column's
                        // cast. The cell shows their count, and the cell comment lists their
                        // names.
                        var pocdersintersect = rowData.Item2.Where(n => productionCol.Item2.ContainsKey(n.Key)).ToList();
                        if (pocdersintersect.Count > 0)
                        {
                            planartable.Rows[rowindex].Cells[colindex].Value = pocdersintersect.Count;
                            planartable.Rows[rowindex].Cells[colindex].CommentText = pocdersintersect.JoinToString(", ", true, n => n.Key.KeyName);

                            // Role types are read from the row production's cast entries. Soloist
                            // roles take precedence over collective roles, then any other role.
                            // For example, if the shared persons hold a chorus role and a leading
                            // role in the row production, the cell is khaki.
                            if (pocdersintersect.Any(n => n.Value.Role.RoleType.IsSoli))
                            {
                                planartable.Rows[rowindex].Cells[colindex].Format = redformat;
                                red = true;
                            }
                            else if (pocdersintersect.Any(n => n.Value.Role.RoleType.IsCollective))
                            {
                                planartable.Rows[rowindex].Cells[colindex].Format = collectiveFormat;
                                collective = true;
                            }
                            else
                            {
                                planartable.Rows[rowindex].Cells[colindex].Format = orangeFormat;
                                orange = true;
                            }
                        }
                    }
                    colindex++;
                }
                rowindex++;
            }

            m_document.Elements.Add(planartable);
            // Legend entries follow a fixed order (soloist, collective, other, same production,
            // multi-part), and each uses the same format as the cells it explains.
            if (red) m_document.Elements.Add(new TextElement(m_document, Resources.PrintParallelProductionsDocumentBuilder_Overlappings_Soli){Format = redformat});
            if (collective) m_document.Elements.Add(new TextElement(m_document, Resources.PrintParallelProductionsDocumentBuilder_Overlappings_Collectives){Format = collectiveFormat});
            if (orange) m_document.Elements.Add(new TextElement(m_document, Resources.PrintParallelProductionsDocumentBuilder_Overlappings_Leadingtem){Format = orangeFormat});
            if (samefilm) m_document.Elements.Add(new TextElement(m_document, Resources.PrintParallelProductionsDocumentBuilder_Legend_SameProduction){Format = samefilmformat});
            if (multiprod) m_document.Elements.Add(new TextElement(m_document, Resources.PrintParallelProductionsDocumentBuilder_Legend_MultiPartProduction){Format = multiprodformat});
        }
    }
}
