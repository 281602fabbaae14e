/*
 * Builds a printable roster of one day's shifts for a set of departments, then passes it to the
 * document output service in the requested file format. OutputTSDoc builds the document on its
 * first call and keeps it in m_doc. CreateTSDoc writes a bold caption and then picks a layout by
 * OrderBy. The layouts are a separate two-column table per shift time, a banded table with one
 * four-column band per work-area block, or a banded table grouped by shift note. Each layout
 * reloads the day's shifts through LoadData and can add formatted task text to a cell through
 * PrintTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextElement = Jalbeno.Framework.Document.TextElement;
using TsDocument = Jalbeno.Framework.Document.TsDocument;
using TsFormat = Jalbeno.Framework.Document.TsFormat;
using System.Xml.Serialization;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Print
{
    public class PrintDailyRoster
    {
        /// <summary>
        /// OrderBy takes one of these values; StartTimeName is 0, so a new instance starts with it.
        /// StartTimeName and StartTimeWorkingCellPos share the per-time layout and differ only in
        /// the order of rows within a time.
        /// </summary>
        public enum OrderTypes
        {
            /// <summary>
            /// Tag/Zeit/(Anwesenheitszeit) -> Mitarbeitername
            /// </summary>
            [XmlEnum("StartTimeName")]
            StartTimeName = 0,
            /// <summary>
            /// Tag/Zeit/(Anwesenheitszeit) -> Bereich -> Platz -> Mitarbeiter
            /// </summary>
            [XmlEnum("StartTimeWorkingCellPos")]
            StartTimeWorkingCellPos = 1,
            /// <summary>
            /// Puts each work-area block in its own four-column band, side by side. Rows are
            /// ordered by area sort, then department sort, with a header row whenever the area name
            /// changes.
            /// </summary>
            [XmlEnum("WorkingCellPos")]
            WorkingCellPos = 2,
            /// <summary>
            /// Bemerkung -> Bereich -> Zeit -> Platz -> Mitarbeiter
            /// </summary>
            [XmlEnum("Note")]
            Note = 4
        }

        /// <summary>
        /// A band holds COL_COUNT columns, and the COL_ indexes are offsets inside a band. So band
        /// b's shift column is COL_SHIFT + b * COL_COUNT, e.g. 1 + 2 * 4 = 9 for the third band.
        /// </summary>
        private const int COL_COUNT = 4;
        private const int COL_NAME = 0;
        private const int COL_NAME_WIDTH = 30;
        private const int COL_SHIFT = 1;
        private const int COL_SHIFT_WIDTH = 17;
        private const int COL_NOTE = 2;
        private const int COL_NOTE_WIDTH = 23;
        private const int COL_TASK = 3;
        private const int COL_TASK_WIDTH = 80;
        /// <summary>
        /// Width of the task column when tasks are not printed, leaving a narrow gap between bands.
        /// </summary>
        private const int COL_SPACE_WIDTH = 1;

        private readonly bool m_printTasks;
        /// <summary>
        /// Field expression evaluated per cast; when null, task cells get no text even if
        /// m_printTasks is set.
        /// </summary>
        private readonly string m_taskFormat;
        private readonly DateTime m_day;
        private readonly IEnumerable<ts_DataDepartment> m_departments;
        /// <summary>
        /// Built by CreateTSDoc on the first OutputTSDoc call and reused after that.
        /// </summary>
        private TsDocument m_doc;

        public PrintDailyRoster(DateTime day, IEnumerable<ts_DataDepartment> departments, bool printTasks, string taskFormat = null)
        {
            m_day = day;
            m_departments = departments;
            m_printTasks = printTasks;
            m_taskFormat = taskFormat;
        }

        /// <summary>
        /// Read by CreateTSDoc and GroupDataByTime, so it must be set before the first OutputTSDoc
        /// call.
        /// </summary>
        public OrderTypes OrderBy { get; set; }

        public void OutputTSDoc(ts_FileTools.FileFormat format)
        {
            AsposeTools.LoadLicense();
            // Only the first call builds the document; later calls save the same document again,
            // even if OrderBy has changed since.
            if (m_doc == null)
            {
                CreateTSDoc();
            }
            TsDocToAspose(m_doc, format);
        }

        private void CreateTSDoc()
        {
            m_doc = new TsDocument {PageMargins = {Bottom = 5, Top = 5, Left = 15, Right = 7}};
            // This empty element is the spacer between the caption and the tables.
            TextElement empty = new TextElement(m_doc, string.Empty);

            TextElement headerElement = new TextElement(m_doc, string.Empty) {Text = GetCaption()};
            // Keeps the default font family but uses 16 point bold for the caption.
            headerElement.Format.Font = new System.Drawing.Font(headerElement.Format.Font.FontFamily, 16, System.Drawing.FontStyle.Bold);
            m_doc.Elements.Add(headerElement);
            m_doc.Elements.Add(empty);
            // The banded layouts get their groups as a list with ToList, because the table code
            // counts and enumerates them several times.
            switch (OrderBy)
            {
                case OrderTypes.StartTimeName:
                case OrderTypes.StartTimeWorkingCellPos:
                    {
                        var data = GroupDataByTime();
                        CreateTSDocTableTimeSort(data);
                        return;
                    }
                case OrderTypes.WorkingCellPos:
                    {
                        var data = GroupDataByBlockNo().ToList();
                        CreateTSDocTableMultiColumn(data);
                        return;
                    }
                case OrderTypes.Note:
                    var data2 = GroupDataByNote().ToList();
                    CreateTsDocTableNote(data2);
                    return;
                // Any other value leaves only the caption and the spacer.
                default:
                    return;
            }
        }

        private void CreateTsDocTableNote(IEnumerable<IGrouping<int, DutyDay>> data)
        {
            // One band of COL_COUNT columns per block; Math.Max keeps at least one band. For
            // example, 3 blocks give 12 columns, and 0 blocks give 4.
            TableElement te = new TableElement(m_doc, COL_COUNT * Math.Max(1, data.Count()));
            te.SetDefaultRowHeight(5, HeightRule.Auto);
            SetColWidth(te);
            // The first call sizes the first band even when there are no blocks; the second sizes
            // every band.
            SetColWidth(te, data);

            int count = 0;
            // Pre-creates as many rows as the largest block has entries; header rows are appended
            // later, as they occur.
            foreach (var dg in data)
            {
                if (dg.Count() > count)
                    count = dg.Count();
            }

            for (int i = 0; i < count; i++)
            {
                te.AddNewRow();
            }
            TsFormat format = new TsFormat();
            format.Border.SetForAllDefault();
            format.Font = ts_evt.DefaultFontTable;
            format.WordWrap = false;
            // The header formats are clones, so bold and gray don't change the base format used
            // for entry cells.
            TsFormat formatGroup = (TsFormat)format.Clone();
            formatGroup.Font = new System.Drawing.Font(formatGroup.Font, System.Drawing.FontStyle.Bold);
            formatGroup.BackColor = System.Drawing.Color.LightGray;
            TsFormat formatGroupSub = (TsFormat)formatGroup.Clone();
            formatGroupSub.BackColor = System.Drawing.Color.DarkGray;

            // Blocks go in side by side, and each starts again at row 0 in its own band of
            // COL_COUNT columns.
            int startY = 0;
            foreach (var lineSpan in data)
            {
                int i = 0;
                int startX = startY * COL_COUNT;
                string group = string.Empty;
                string groupSub = string.Empty;
                foreach (DutyDay ds in lineSpan)
                {
                    // A new note starts a light gray header row spanning the band. AddNewRow
                    // appends one row so the table keeps room for the pushed-down entries.
                    // Clearing group forces the work-area header to repeat under the new note.
                    if (groupSub != ((IShift)ds.GetWorkShift(ts_Schicht.ArbeitsschichtOrginal)).Note)
                    {
                        groupSub = ((IShift)ds.GetWorkShift(ts_Schicht.ArbeitsschichtOrginal)).Note;
                        CellElement Cell_group_sub = te.Rows[i].Cells[COL_NAME + startX];
                        te.AddNewRow();
                        i++;
                        Cell_group_sub.Text = groupSub;
                        Cell_group_sub.ColSpan = COL_COUNT;
                        Cell_group_sub.Format = formatGroup;
                        group = string.Empty;
                    }
                    // A dark gray work-area header whenever the area changes within the current
                    // note.
                    if (group != ds.ContractDepartment.WorkArea.Name)
                    {
                        group = ds.ContractDepartment.WorkArea.Name;
                        CellElement Cell_group_sub = te.Rows[i].Cells[COL_NAME + startX];
                        te.AddNewRow();
                        i++;
                        Cell_group_sub.Text = group;
                        Cell_group_sub.ColSpan = COL_COUNT;
                        Cell_group_sub.Format = formatGroupSub;
                    }
                    CellElement Cell_Name = te.Rows[i].Cells[COL_NAME + startX];
                    Cell_Name.Text = ds.Contract.PersonName;
                    Cell_Name.Format = format;

                    CellElement Cell_Shift = te.Rows[i].Cells[COL_SHIFT + startX];
                    // "StartEnd" with ", " as separator gives the duty day's shift times.
                    Cell_Shift.Text = ds.ToString("StartEnd", ", ");
                    Cell_Shift.Format = format;

                    CellElement Cell_Note = te.Rows[i].Cells[COL_NOTE + startX];
                    Cell_Note.Text = ((IShift)ds.GetWorkShift(ts_Schicht.ArbeitsschichtOrginal)).Note;
                    Cell_Note.Format = format;

                    // The task cell gets a format and text only when tasks are printed.
                    CellElement Cell_Task = te.Rows[i].Cells[COL_TASK + startX];
                    if (m_printTasks)
                    {
                        PrintTask(ds.Cast, Cell_Task, format);
                    }

                    i++;
                }
                startY++;
                // Afterwards count holds the row count of the deepest band, header rows included.
                count = Math.Max(i, count);
            }
            // Drops the spare rows at the end. For example, blocks of 5 and 3 entries with two
            // headers each create 5 + 2 + 2 = 9 rows; the first block reaches i = 7, so rows 7 and
            // 8 are removed.
            while (te.Rows.Count > count)
            {
                te.Rows.RemoveAt(count);
            }
            m_doc.Elements.Add(te);
        }

        private void CreateTSDocTableMultiColumn(IEnumerable<IGrouping<int, WorkShift>> data)
        {
            // One four-column band per block, in the order given by GroupDataByBlockNo.
            TableElement te = new TableElement(m_doc, COL_COUNT * data.Count());
            te.SetDefaultRowHeight(5, HeightRule.Auto);
            SetColWidth(te, data);

            int count = 0;
            foreach (var lineSpan in data)
            {
                if (lineSpan.Count() > count)
                    count = lineSpan.Count();
            }

            for (int i = 0; i < count; i++)
            {
                te.AddNewRow();
            }

            TsFormat format = new TsFormat();
            format.Border.SetForAllDefault();
            format.Font = ts_evt.DefaultFontTable;
            TsFormat formatGroup = (TsFormat)format.Clone(); //gruppen
            formatGroup.Font = new System.Drawing.Font(formatGroup.Font, System.Drawing.FontStyle.Bold);

            int startY = 0;
            foreach (var lineSpan in data)
            {
                int i = 0;
                int startX = startY * COL_COUNT;
                string group = string.Empty;

                foreach (WorkShift ws in lineSpan)
                {
                    if (group != ws.ContractDepartment.WorkArea.Name)
                    {
                        group = ws.ContractDepartment.WorkArea.Name;
                        CellElement Cell_group = te.Rows[i].Cells[startX];
                        te.AddNewRow();
                        i++;
                        Cell_group.Text = group;
                        Cell_group.ColSpan = COL_COUNT;
                        Cell_group.Format = formatGroup;
                        Cell_group.Format.BackColor = System.Drawing.Color.LightGray;
                    }

                    CellElement Cell_Name = te.Rows[i].Cells[startX];
                    Cell_Name.Text = ws.Contract.PersonName;
                    Cell_Name.Format = format;

                    CellElement Cell_Shift = te.Rows[i].Cells[COL_SHIFT + startX];
                    Cell_Shift.Text = ws.DisplayString;
                    // Each shift cell gets its own clone, so the per-shift colors stay out of the
                    // shared format.
                    TsFormat formatShift = (TsFormat)format.Clone();
                    // fuer Schichten immer Gruppenfarben verwenden, keine Tätigkeitsfarben
                    var shiftColors = ws.Colors;
                    formatShift.BackColor = shiftColors.BackColor;
                    formatShift.ForeColor = shiftColors.ForeColor;
                    Cell_Shift.Format = formatShift;

                    CellElement Cell_Note = te.Rows[i].Cells[COL_NOTE + startX];
                    Cell_Note.Text = ws.Note;
                    Cell_Note.Format = format;

                    CellElement Cell_Task = te.Rows[i].Cells[COL_TASK + startX];
                    if (m_printTasks)
                    {
                        // The tasks come from the casts of the shift's daily entry.
                        PrintTask(ws.DailyEntry.Cast, Cell_Task, format);
                    }
                    i++;
                }
                startY++;
                count = Math.Max(i, count);
            }

            while (te.Rows.Count > count)
            {
                te.Rows.RemoveAt(count);
            }
            m_doc.Elements.Add(te);
        }

        private void CreateTSDocTableTimeSort(IEnumerable<IGrouping<string, WorkShift>> data)
        {
            // Uses the general default font, not the table font used by the banded layouts.
            TsFormat format = new TsFormat { Font = ts_evt.DefaultFont };
            format.Border.SetForAllDefault();
            TsFormat formatGroup = (TsFormat)format.Clone();
            formatGroup.Font = new System.Drawing.Font(formatGroup.Font, System.Drawing.FontStyle.Bold);
            formatGroup.BackColor = System.Drawing.Color.LightGray;

            // The same empty text element is added before each table as a spacer.
            TextElement te = new TextElement(m_doc, string.Empty);

            foreach (var grouping in data)
            {
                m_doc.Elements.Add(te);
                TableElement table = new TableElement(m_doc, 2) { Format = format };
                table.Cols[0].ColWidth = 80; //name
                // The second column holds the tasks and is narrowed to 20 when tasks are off.
                table.Cols[1].ColWidth = m_printTasks ? COL_TASK_WIDTH : 20; //time+task

                RowElement group = table.AddNewRow();
                group.Format = formatGroup;
                group.Cells[0].ColSpan = 2;
                group.Cells[0].Text = grouping.Key;
                // The header cell gets its own format clone, so recoloring it below leaves the row
                // formats untouched.
                group.Cells[0].Format = (TsFormat)formatGroup.Clone();

                foreach (var ws in grouping)
                {
                    // The header colors are rewritten for every shift in the group, so the colors
                    // of the last shift remain.
                    var groupColors = ws.Colors;
                    group.Cells[0].Format.BackColor = groupColors.BackColor;
                    group.Cells[0].Format.ForeColor = groupColors.ForeColor;
                    RowElement row = table.AddNewRow();
                    row.Format = format;
                    row.Cells[0].Text = ws.Contract.PersonName;
                    if (m_printTasks)
                    {
                        PrintTask(ws.DailyEntry.Cast, row.Cells[1], format);
                    }
                }
                m_doc.Elements.Add(table);
            }
        }

        private void PrintTask(IList<ts_DataCast> casts, CellElement cell, TsFormat cellFormat)
        {
            cell.Format = cellFormat;
            // The cell format is applied even without a task format. The task text is appended to
            // the cell's existing text, not put in its place.
            if (m_taskFormat == null) return;
            // For example, two casts give "A, B", with each part produced by GetFormatedTask.
            cell.Text += casts.JoinToString(", ", GetFormatedTask);
        }

        private string GetFormatedTask(ts_DataCast ca)
        {
            CastConverter ce = new CastConverter(ca);
            // MoveNext puts the converter on its single cast before the format expression is
            // evaluated.
            ce.MoveNext();
            return ce.EvaluateString(m_taskFormat);
        }

        private void SetColWidth(TableElement te)
        {
            te.Cols[COL_NAME].ColWidth = COL_NAME_WIDTH;
            te.Cols[COL_SHIFT].ColWidth = COL_SHIFT_WIDTH;
            te.Cols[COL_NOTE].ColWidth = COL_NOTE_WIDTH;
            // 80 when tasks are printed, otherwise just a 1-wide spacer.
            te.Cols[COL_TASK].ColWidth = m_printTasks ? COL_TASK_WIDTH : COL_SPACE_WIDTH;
        }

        private void SetColWidth<T>(TableElement te, IEnumerable<T> data)
        {
            // Null data leaves the widths as they are. Otherwise the groups are counted once, and
            // band i gets its widths at offset i * COL_COUNT.
            if (data != null)
            {
                int countG = data.Count();
                for (int i = 0; i < countG; i++)
                {
                    int startX = i * COL_COUNT;
                    te.Cols[COL_NAME + startX].ColWidth = COL_NAME_WIDTH;
                    te.Cols[COL_SHIFT + startX].ColWidth = COL_SHIFT_WIDTH;
                    te.Cols[COL_NOTE + startX].ColWidth = COL_NOTE_WIDTH;
                    te.Cols[COL_TASK + startX].ColWidth = m_printTasks ? COL_TASK_WIDTH : COL_SPACE_WIDTH;
                }
            }
        }

        private static void TsDocToAspose(TsDocument doc, ts_FileTools.FileFormat format)
        {
            IDocumentOutputService _documentOutputService = Dependency.Resolve<IDocumentOutputService>();

            // The resolved service gets the format, "perso", the default file name from the
            // resources and the document.
            _documentOutputService.SaveDocument(format, "perso", Resources.PrintDailyRoster_DailyScheduleDefaultFileName, doc);

        }

        private string GetCaption()
        {
            // Arguments to the resource text, in order: the department names joined by commas, the
            // day, the result of GetKWfromDate and that of GetYearFromDateByKW.
            return string.Format(Resources.PrintDailyRoster_DocumentHeaderText, m_departments.JoinToString(",", aa => aa.Name), m_day, m_day.GetKWfromDate(), m_day.GetYearFromDateByKW());
        }

        private IEnumerable<IGrouping<string, WorkShift>> GroupDataByTime()
        {
            var data = LoadData();
            // Both orders sort by DisplayString first. GroupBy keeps keys in first-appearance
            // order and elements in sequence, so times come out in sorted order. StartTimeName
            // then sorts names within a time; the other option sorts by area, then by department.
            if (OrderBy == OrderTypes.StartTimeName)
                return data.OrderBy(ws => ws.DisplayString).ThenBy(ws => ws.Contract.PersonName).GroupBy(aa => aa.DisplayString);
            return data.OrderBy(ws => ws.DisplayString).ThenBy(ws => ws.ContractDepartment.WorkArea.Sort).ThenBy(ws => ws.ContractDepartment.Sort).GroupBy(aa => aa.DisplayString);
        }

        private IEnumerable<WorkShift> LoadData()
        {
            //load daten
            ts_DataContract_C ts_DataCon = new ts_DataContract_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, new ContractFilter { OnlyMainDepartment = false, Departments = m_departments, Period = new Zeitraum(m_day, m_day) });
            // Roster entries are limited to the same one-day period, to the roster type from
            // GetArbeitsplan and to the contracts above. Those contracts are not limited to the
            // main department.
            ts_DataDutyRoster_C ts_DataDutyRoster = new ts_DataDutyRoster_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, new DienstplanFilter(new Zeitraum(m_day, m_day)) { DutyRosterType = ts_DataRosterType_C.GetArbeitsplan(), Contracts = ts_DataCon });

            // Initial capacity assumes about two shifts per roster entry.
            List<WorkShift> erg = new List<WorkShift>(ts_DataDutyRoster.Count * 2);

            foreach (DutyDay day in ts_DataDutyRoster.GetDutyDays())
            {
                // Cast throws InvalidCastException if a duty day returns a shift that is not a
                // WorkShift.
                erg.AddRange(day.GetWorkShifts().Cast<WorkShift>());
            }
            // Leaves out shifts with an empty DisplayString; erg is already filled, so only the
            // filter is deferred.
            return erg.Where(ws => ws.DisplayString != string.Empty);
        }
        private IEnumerable<IGrouping<int, WorkShift>> GroupDataByBlockNo()
        {
            // Sorting by BlockNo first makes the groups, and so the bands, run left to right by
            // ascending block number.
            return LoadData().OrderBy(ws => ws.ContractDepartment.WorkArea.BlockNo).ThenBy(ws => ws.ContractDepartment.WorkArea.Sort).ThenBy(ws => ws.ContractDepartment.Sort).GroupBy(aa => aa.ContractDepartment.WorkArea.BlockNo);
        }
        private IEnumerable<IGrouping<int, DutyDay>> GroupDataByNote()
        {
            // Keeps only working-time shifts and wraps each daily entry in a DutyDay; Distinct
            // relies on DutyDay's equality. The sort by block, note, area sort, shift times and
            // department sort drives the header rows in CreateTsDocTableNote.
            return LoadData().Where(ws => ws.IsWorkingTime).Select(ws => new DutyDay(ws.DailyEntry)).Distinct().OrderBy(dpe => dpe.ContractDepartment.WorkArea.BlockNo).ThenBy(dpe => ((IShift)dpe.GetWorkShift(ts_Schicht.ArbeitsschichtOrginal)).Note).ThenBy(dpe => dpe.ContractDepartment.WorkArea.Sort).ThenBy(dpe => dpe.ToString("StartEnd", ", ")).ThenBy(dpe => dpe.ContractDepartment.Sort).GroupBy(dpe => dpe.ContractDepartment.WorkArea.BlockNo);
        }
    }
}
