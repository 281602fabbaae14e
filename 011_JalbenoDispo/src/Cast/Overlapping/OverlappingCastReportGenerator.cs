/*
 * Builds a landscape report document of cast overlap warnings for a period. GetDocument asks a
 * CastConflictManager for the warnings that match the filter and passes them, with the filter's
 * period, to CreateDocument. CreateDocument writes a bold 14-point header and then one bordered
 * two-column table. In the table, warnings are grouped by activity in order of activity start, and
 * then by person within each activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.Cast.Overlapping
{
    [UsedImplicitly]
    public class OverlappingCastReportGenerator
    {
        [NotNull] private readonly ICastService m_castService;

        public TsDocument GetDocument(OverlappingCastReportFilter filter)
        {
            var castWarningManager = new CastConflictManager(m_castService);
            // The period only feeds the header text, and which warnings appear depends on the
            // filter passed to GetWarnings.
            return CreateDocument(filter.Period, castWarningManager.GetWarnings(filter));
        }

        private static TsDocument CreateDocument(Zeitraum period, IEnumerable<CastWarning> models)
        {
            var document = new TsDocument();

            var headerElement = new TextElement(document, string.Format(Resources.OverlappingCastReportGenerator_DocumentHeaderText, period.Start, period.End));
            headerElement.Format.Font = new System.Drawing.Font(headerElement.Format.Font.FontFamily, 14, System.Drawing.FontStyle.Bold);
            document.Elements.Add(headerElement);
            document.Landscape = true;
            document.SetDefaultFooter();
            var tableElement = new TableElement(document, 2);
            tableElement.Cols[0].ColWidth = 40;
            tableElement.Cols[1].ColWidth = 220;
            tableElement.Format.Border.SetForAll(TsBorder.TsBorderStyle.Single, System.Drawing.Color.Black, 0.2);

            // Each activity produces one bold row spanning both columns, filled from its date,
            // start, end, title, activity type short name and stage name.
            foreach (var groupByActivity in models.GroupBy(model => model.Activity).OrderBy(group => group.Key.Start))
            {
                var row = tableElement.AddNewRow();
                row.Cells[0].Text = string.Format(Resources.OverlappingCastReportGenerator_CreateDocument_ActivityFormat,
                    groupByActivity.Key.Date, groupByActivity.Key.Start, groupByActivity.Key.End, groupByActivity.Key.Title, groupByActivity.Key.ActivityType.ShortName, groupByActivity.Key.Stage.Name);
                row.Cells[0].ColSpan = 2;
                tableElement.Rows[0].Format.Border.SetForAll(TsBorder.TsBorderStyle.DottedLine, System.Drawing.Color.Black, 0.2);
                row.Format.Font = new System.Drawing.Font(tableElement.Rows[0].Format.Font, System.Drawing.FontStyle.Bold);

                // One row per person holds the person's key name on the left and each of that
                // person's overlap descriptions on its own line on the right.
                foreach (var groupByPerson in groupByActivity.GroupBy(model => model.Person))
                {
                    row = tableElement.AddNewRow();
                    row.Cells[0].Text = groupByPerson.Key.KeyName;
                    row.Cells[1].Text = groupByPerson.JoinToString("\n", n => n.OverlappingDescription);
                    row.Format.Border.SetForAll(TsBorder.TsBorderStyle.DottedLine, System.Drawing.Color.Black, 0.2);
                }
            }
            // The table is added only after all rows are built, so it follows the header in the
            // document.
            document.Elements.Add(tableElement);

            return document;
        }
    }
}
