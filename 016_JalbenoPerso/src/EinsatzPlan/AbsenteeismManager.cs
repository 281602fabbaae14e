/*
 * Builds a printable absence table for a set of departments and a date period, and offers helper
 * checks and calculations for absence planning. PrintIt creates the document and a table whose
 * first column holds names, followed by one column per enabled formula sum and one per day. It
 * then adds three header rows and, for each department, a title row plus one row per contract row
 * of a loaded duty roster manager. Cell formats are cached per entry name and per sum color pair
 * for the lifetime of the manager, and PrintIt must set m_selectedPeriod before any rows are
 * filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Holds the injected services and two format caches. The caches and the selected period
    /// persist across calls, so a second PrintIt on the same instance reuses formats cached by the
    /// first.
    /// </summary>
    public class AbsenteeismManager
    {
        private readonly IMessageService m_messageService;
        private readonly IColorService m_colorService;
        /// <summary>
        /// Formats for duty entries, keyed by the entry's name. The first format built for a name
        /// is reused for every later cell with that name, whatever font or fallback those later
        /// calls pass.
        /// </summary>
        private readonly Dictionary<string, TsFormat> m_entryFormats;
        /// <summary>
        /// Formats for sum cells, keyed by their back and fore color pair, so every sum with an
        /// equal color pair shares one format object.
        /// </summary>
        private readonly Dictionary<BackAndForeColor, TsFormat> m_sumFormats;
        private readonly IAbsencePlaningViewService m_absencePlaningViewService;
        /// <summary>
        /// Start of the printed period. PrintIt sets it before any rows are filled, and
        /// FillNoContractCells derives each column's date from it.
        /// </summary>
        private Zeitraum m_selectedPeriod;

        /// <summary>
        /// The format caches start empty and are filled lazily while cells are formatted.
        /// </summary>
        public AbsenteeismManager([NotNull] IMessageService messageService, [NotNull] IColorService colorService, [NotNull] IAbsencePlaningViewService absencePlaningViewService)
        {
            m_messageService = messageService;
            m_colorService = colorService;
            m_entryFormats = new Dictionary<string, TsFormat>();
            m_sumFormats = new Dictionary<BackAndForeColor, TsFormat>();
            m_absencePlaningViewService = absencePlaningViewService;
        }
        
        /// <summary>
        /// Passed to the manager's GetShortCaption for every duty cell, so it decides which caption
        /// form the day cells show.
        /// </summary>
        public bool IssueWorkingMinutes { get; set; }

        /// <summary>
        /// Returns true only when the range needs no confirmation or the user confirms it, and no
        /// contract's department is closed at the first column's date. The question comes first, so
        /// a declined question returns false without the closed check or its warning.
        /// </summary>
        public bool CheckRangeBeforeAction(int firstColIndex, int lastColIndex, int firstRowIndex, int lastRowIndex, List<ts_DataContractDepartment> contracts, DateTime startDate)
        {
            //Wurde für den RIG-Fall 2 und mehr Personen gewählt?
            if (AksBeforeBigRangeAction(firstColIndex, lastColIndex, firstRowIndex, lastRowIndex) != MessageServiceResult.Yes)
            {
                return false;
            }
            if (IsClosed(ref firstColIndex, contracts, startDate))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks only when the range spans more than one column and more than one row. For example,
        /// columns 3 to 5 on the single row 2 give a row difference of 0, so Yes is returned
        /// without a prompt.
        /// </summary>
        private MessageServiceResult AksBeforeBigRangeAction(int firstColIndex, int lastColIndex, int firstRowIndex, int lastRowIndex)
        {
            var result = MessageServiceResult.Yes;
            if (lastColIndex - firstColIndex > 0 && lastRowIndex - firstRowIndex > 0)
            {
                result = m_messageService.AskYesNoWarning(Resources.AbsenteeismManager_RigRangeQuestion);
            }
            return result;
        }

        /// <summary>
        /// The first column's date is startDate plus firstColIndex days, and a contract counts as
        /// closed when its department's MonthClosedUntil is on or after that date. TimeSpan.Days
        /// truncates toward zero, so a gap of less than one whole day before that date also gives 0
        /// and counts as closed. The loop stops at the first match, so the warning appears once; an
        /// empty list returns false.
        /// </summary>
        private bool IsClosed(ref int firstColIndex, [NotNull] List<ts_DataContractDepartment> contracts, DateTime startDate)
        {
            foreach (var c in contracts)
            {
                if ((c.WorkArea.Department.MonthClosedUntil - startDate.AddDays(firstColIndex)).Days >= 0)
                {
                    m_messageService.ShowWarning(Resources.AbsenteeismManager_LockedRangeQuestion);
                    //ok fertig
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns how many day columns the month header cell at d should span, or -1 when d starts
        /// no span. A first of month spans the month, limited by the period end: for 1 February in
        /// a 28 day month with End on 15 February, 28 February lies after End and the result is 15
        /// - 1 = 14. When d is the period start but not a first of month, the count is the month's
        /// last day minus d, so 20 January gives 31 - 20 = 11.
        /// </summary>
        public int GetMergeWidthMonth(DateTime d, Zeitraum totalPeriod)
        {
            //ist der Monat zu Ende, dann alle Zellen zusammenfassen. Aber nicht über Zeitgrenze hinaus
            if (d.Day == 1)
            {
                int numDays = d.GetYearMonth().DaysInMonth();
                if (d.AddDays(numDays - 1) > totalPeriod.End)
                {
                    //in DateTime gibt es einen Tag mehr
                    return (totalPeriod.End - d).Days;
                }
                return numDays;
            }
            //Wenn Anfang vom Zeitraum
            if (d == totalPeriod.Start)
            {
                int numDays = (d.GetLastDayInMonth() - d).Days;
                if (d.GetLastDayInMonth() > totalPeriod.End)
                {
                    //Anzahl bis zum Ende der Zeitgrenze, also ohne den letzten Tag, weil dies der Tag nach Zeitgrenze ist (in DateTime gibt es einen Tag mehr)
                    return (totalPeriod.End - d).Days;
                }
                return numDays;
            }
            // Days that are neither a first of month nor the period start get no span of their
            // own, and CreateHeaderRows leaves their ColSpan untouched.
            return -1;
        }

        /// <summary>
        /// Returns the span of the calendar week header cell at d, or -1 when d starts neither a
        /// week nor the period. At a week start the width is 7 while d plus 7 days is still before
        /// End. Otherwise it is the day count up to End, so a week start three days before End
        /// gives 3.
        /// </summary>
        public int GetMergeWidthWeek(DateTime d, Zeitraum totalPeriod)
        {
            DateTime weekStart = ts_DateTime.GetFirstDayOfWeek(d);
            if (d == weekStart)
            {
                //Falls am Montag der Wochenanfang innerhalb des Zeitraums ist die Breite immer 7
                if (d.AddDays(7) < totalPeriod.End)
                {
                    return 7;
                }
                //Wenn nicht, die Anzahl der gültigen Tage bestimmen
                return (totalPeriod.End - d).Days;
            }
            //Falls am Anfang des Zeitraumes etwas anderes als ein Montag ist und nach dem Ende des Zeitraumes die Breite des Rests (7-actual-day-of-week)
            if (totalPeriod.Start == d)
            {
                // Counts the days from d to the end of its week. Example: a period starting on
                // Wednesday gives 7 - (3 - 1) = 5, and one starting on Sunday gives 1.
                return 7 - (((int) d.DayOfWeek + 6) % 7);
            }
            // As with the month header, -1 tells CreateHeaderRows to leave the cell's ColSpan
            // unchanged.
            return -1;
        }

        /// <summary>
        /// Builds the whole print document: the header rows first, then for each department a gray
        /// title row spanning all columns, followed by that department's person rows. Departments
        /// whose manager is not a DienstplanManager get neither a title row nor person rows.
        /// </summary>
        [NotNull]
        public TsDocument PrintIt(Zeitraum preSelectPeriod, [NotNull] IList<ts_DataDepartment> departments, IEnumerable<IFormulaSelection> formulaSelections, [NotNull] AbsenteeismPrintSettings printSettings, [NotNull] AbsenteeismFilterSettings filterSettings, DateTime sumDate)
        {
            var document = CreateDocument(printSettings);
            // The day list fixes the number of day columns and is passed to the row fillers, which
            // index it in step with the table's day columns.
            var daylist = preSelectPeriod.Days.ToList();

            // Must be set before CreateValueRows, because FillNoContractCells computes its dates
            // from this period's start.
            m_selectedPeriod = preSelectPeriod;
            // This overwrites the caller's settings object, so any DatesColumnWidth set earlier is
            // replaced by a third of the filter's DataColumnWidth. A width of 0 or less later
            // means auto width.
            printSettings.DatesColumnWidth = filterSettings.DataColumnWidth / 3;

            //das ganze Kram nur bei Dienstplanobjekten auswerten
            IList<IFormulaConfiguration> enabledFormulas = new List<IFormulaConfiguration>();
            // Only the first department's permission decides whether sum columns appear for all
            // departments, and First throws on an empty list. Without ShowSums the list stays
            // empty, so the table gets no sum columns.
            if (departments.First().PrintPermission.HasFlag(DienstplanArtenPermission.ShowSums))
            {
                enabledFormulas = formulaSelections.OfType<FormulaSelectionFormula>().Where(s => s.Checked).Select(s => s.Formula).ToList();
            }

            //tolle Tabelle
            var printTable = CreateTable(document, daylist.Count, enabledFormulas.Count, printSettings);
            // The header rows are added before any department row, so they become the first three
            // rows that HeaderRowCount marks.
            CreateHeaderRows(preSelectPeriod, enabledFormulas, printTable, printSettings);

            foreach (var department in departments)
            {
                // GetManager already loads the data with the filters applied. The cast keeps only
                // DienstplanManager results, and other results are skipped.
                var dm = GetManager(department, preSelectPeriod, filterSettings, sumDate, enabledFormulas) as DienstplanManager;
                if (dm != null)
                {
                    //damn hack, don't look!
                    if (department.OwnerGroup.IsArtistic)
                    {
                        // Replaces the artistic setting built in GetManager with a new one created
                        // only from the department, after the data has been loaded.
                        dm.ArtisticManagerSetting = new ArtisticManagerSetting(department);
                    }
                
                    //Einschränkung auf Arbeitsbereiche
                    if (filterSettings.WorkAreaIdSet != null && filterSettings.WorkAreaIdSet.Count > 0)
                    {
                        dm.UseWorkAreaFilter = true;
                        dm.WorkAreas = department.Arbeitsbereiche.Where((n) => filterSettings.WorkAreaIdSet.Contains(n.WorkAreaId)).ToList();
                    }
                    else
                    {
                        dm.UseWorkAreaFilter = false;
                    }

                    //Einschränkung Ensemble
                    dm.ShowOnlyEnsemble = filterSettings.ShowOnlyEnsemble;

                    // Stays null when the department font setting is default, so the title cell
                    // keeps the table's default font.
                    Font depFont = null;
                    //nur darstellen, wenn nicht default
                    if (!IsDefaultFont(printSettings.DepartmentsFont))
                    {
                        depFont = printSettings.DefaultFont.CreateInfo(printSettings.DepartmentsFont).GetFont();
                    }
                    var depRow = printTable.AddNewRow();
                    depRow.Cells[0].Text = department.Name;
                    depRow.Cells[0].ColSpan = printTable.Cols.Count;
                    // The format is cloned before editing, so the font and the gray back color go
                    // onto this cell's own copy rather than onto the object the cell held before.
                    depRow.Cells[0].Format = (TsFormat)depRow.Cells[0].Format.Clone();
                    if (depFont != null)
                    {
                        depRow.Cells[0].Format.Font = depFont;
                    }
                    depRow.Cells[0].Format.BackColor = Color.LightGray;
                    // Person rows follow directly under their department's title row.
                    CreateValueRows(dm, daylist, printTable, printSettings);
                }
            }

            //Die Tabelle in Dokument einfügen
            document.Elements.Add(printTable);
            document.OneLinePerTextElement = false;

            return document;
        }

        /// <summary>
        /// Creates and loads a duty roster manager for one department. Artistic departments get
        /// artistic settings copied from the filter; all others get null. All filters, PreLoadTasks
        /// and the formula instances are set before LoadData, which receives the period, the work
        /// plan roster and the sum date.
        /// </summary>
        [NotNull]
        public IDutyRosterManager GetManager([NotNull] ts_DataDepartment department, Zeitraum period, [NotNull] AbsenteeismFilterSettings filterSettings, DateTime sumDate, [NotNull] IList<IFormulaConfiguration> formulas)
        {
            var dutyRosterDepartment = department;
            var artisticSettings = department.OwnerGroup.IsArtistic
                ? new ArtisticManagerSetting(department)
                    {
                        WithNotCastBasicCast = filterSettings.ShowUncastedBasicCast,
                        ShowCanceledActivityCast = filterSettings.ShowCanceledCast,
                        ShowNoFreeDayWarning = filterSettings.ShowNoFreeDayWarning,
                        ShowAllCastsInPrimaryContract = filterSettings.ShowAllCastInEnsembleContract,
                        Production = filterSettings.Production,
                        ShowCompensatedWeeks = filterSettings.ShowCompensatedWeeks
                    }
                : null;
            var dm = DienstplanManager.GetManager(dutyRosterDepartment, artisticSettings, null);
            dm.PreLoadTasks = true;
                //Einschränkung auf Arbeitsbereiche
                if (filterSettings.WorkAreaIdSet != null && filterSettings.WorkAreaIdSet.Count > 0)
                {
                    // Only the work areas whose ids are in the filter's set are kept. An empty or
                    // null set turns the filter off rather than filtering everything out.
                    dm.UseWorkAreaFilter = true;
                    dm.WorkAreas = department.Arbeitsbereiche.Where((n) => filterSettings.WorkAreaIdSet.Contains(n.WorkAreaId)).ToList();
                }
                else
                {
                    dm.UseWorkAreaFilter = false;
                }

                //Einschränkung Ensemble
                dm.ShowOnlyEnsemble = filterSettings.ShowOnlyEnsemble;


                var roster = ts_DataRosterType_C.GetArbeitsplan();
                // Each formula configuration is turned into an instance for this load. With no
                // enabled formulas the list is empty.
                var formulasToUse = formulas.Select(n => n.GetConfigurationInstanz()).ToList();

                dm.LoadData(period, roster, sumDate, formulasToUse, null, null, null);
            return dm;
        }


        /// <summary>
        /// A font setting counts as default when it is null, or when it has no family, no size and
        /// every style flag at Default. Any single value that is set makes it non-default, and
        /// callers then build a font from DefaultFont combined with it.
        /// </summary>
        private bool IsDefaultFont([CanBeNull]FontInfo fontInfo)
        {
            if (fontInfo == null)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(fontInfo.FontFamily))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(fontInfo.Size))
            {
                return false;
            }
            if (fontInfo.Bold != DefaultBoolean.Default)
            {
                return false;
            }
            if (fontInfo.Capitalized != DefaultBoolean.Default)
            {
                return false;
            }
            if (fontInfo.Italic != DefaultBoolean.Default)
            {
                return false;
            }
            if (fontInfo.Strikeout != DefaultBoolean.Default)
            {
                return false;
            }
            if (fontInfo.Underline != DefaultBoolean.Default)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds one table row per entry of the manager's ContracralviVia, in that order. Column 0
        /// gets the person name with the contract's colors. Then no-contract markers, formula sums
        /// and day entries are filled, and a row that starts a section gets a red top border on
        /// every cell.
        /// </summary>
        private void CreateValueRows(
            [NotNull] IDutyRosterManager dm, 
            [NotNull] List<DateTime> daylist,
            [NotNull] TableElement table,
            [NotNull] AbsenteeismPrintSettings printSettings)
        {
            Font personNames = null;
            //nur darstellen, wenn nicht default
            if (!IsDefaultFont(printSettings.PersonsFont))
            {
                personNames = printSettings.DefaultFont.CreateInfo(printSettings.PersonsFont).GetFont();
            }

            // A width of 0 or less means auto width for the name column.
            if (printSettings.PersonsColumnWidth > 0)
            {
                table.Cols[0].ColWidth = printSettings.PersonsColumnWidth;
            }
            else
            {
                table.Cols[0].ColAutoWidth = true;
            }

            foreach (var row in dm.ContracralviVia)
            {
                var dutyRow = table.AddNewRow();
                // The roster row is looked up by the contract and supplies the day entries, sums
                // and name colors for this table row.
                var dutyRosterRow = dm.GetDutyRosterRow(row.ContractPerso);
                dutyRow.Cells[0].Text = row.ContractPerso.Contract.PersonName;
                dutyRow.Cells[0].Format = (TsFormat) dutyRow.Cells[0].Format.Clone();
                if (personNames != null)
                {
                    dutyRow.Cells[0].Format.Font = personNames;
                }
                dutyRow.Cells[0].Format.BackColor = dutyRosterRow.ContractPerso.BackColor;
                dutyRow.Cells[0].Format.ForeColor = dutyRosterRow.ContractPerso.ForeColor;

                //Markierung für Tage ohne Vertrag
                FillNoContractCells(dutyRosterRow, daylist, dutyRow, dm);
                FillFormulaSums(dm.Formulas, dutyRow, dutyRosterRow, printSettings);
                // Runs after FillNoContractCells, so on a day without a contract the silver marker
                // is the first child element and any duty text is added after it.
                FillDays(dutyRosterRow, daylist, dutyRow, printSettings, dm);
                if (row.IsStartOfSection)
                {
                    // Every cell's format is cloned before the border change. Day cell formats can
                    // be cached objects shared through GetCellFormat, and editing them directly
                    // would recolor cells in other rows.
                    foreach (CellElement c in dutyRow.Cells)
                    {
                        c.Format = (TsFormat) c.Format.Clone();
                        c.Format.Border.Top.Color = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Writes each day's duty entries into the day columns, which start after the name column
        /// and the sum columns. Day i goes to cell i + Formulas.Count + 1, so with two formulas the
        /// first day lands in cell 3. Days for which the roster row returns null stay empty.
        /// </summary>
        private void FillDays(
            IDutyRosterRow dutyRosterRow, 
            [NotNull] List<DateTime> daylist, 
            RowElement row, 
            [NotNull] AbsenteeismPrintSettings printSettings,
            [NotNull] IDutyRosterManager dm)
        {
            Font dutyFont = null;
            //nur darstellen, wenn nicht default
            if (!IsDefaultFont(printSettings.DutiesFont))
            {
                dutyFont = printSettings.DefaultFont.CreateInfo(printSettings.DutiesFont).GetFont();
            }

            for (int i = 0; i < daylist.Count; i++)
            {
               
                var day = dutyRosterRow[daylist[i]];
                if (day != null)
                {
                    CellElement dayCell = row.Cells[i + dm.Formulas.Count + 1];
                    //Zellinhalte für Dienste bestimmen
                    var entries = GetCellValue(day, dm);
                    if (entries != null)
                    {
                        foreach (var cellFormatAndText in entries)
                        {
                            
                            // Built from the cell's current format on the first use of this entry
                            // name, and taken from the cache afterwards.
                            var xlsFormat = GetCellFormat(cellFormatAndText, dutyFont, dayCell.Format);

                            //Zahlen als Zahl angeben, da die Summe in Printdocument auch als Zahlen haben möchte.
                            int numericValue;
                            // A single entry whose text parses as an integer is stored as a
                            // number. With two or more entries, every text, numeric or not,
                            // becomes its own child element.
                            if (entries.Count == 1 && int.TryParse(cellFormatAndText.Text, out numericValue))
                            {
                                dayCell.Value = numericValue;
                                // The first GetCellFormat call has already cached a format under
                                // this entry's name, so this call returns that same object, and
                                // the cell shares it with every other cell of that name.
                                dayCell.Format = GetCellFormat(cellFormatAndText, dutyFont, xlsFormat);
                                //falls mehr als 1 Shift hat die Zelle Elemente
                            }
                            else
                            {
                                // Each entry is added as a text element with its own format, so
                                // one cell can show several entries in different colors.
                                dayCell.ChildElements.Add(new TextElement(dayCell.Doc, cellFormatAndText.Text) { Format = xlsFormat });
                            }
                            //falls da was ist und noch mehr als 1 Shift in der Zelle ist bisher keine Möglichkeit das Format anzupassen

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Markiert Zellen wenn kein Vertrag vorhanden ist
        /// </summary>
        /// <param name="dutyRosterRow"></param>
        /// <param name="daylist"></param>
        /// <param name="row"></param>
        private void FillNoContractCells(
            IDutyRosterRow dutyRosterRow,
            [NotNull] List<DateTime> daylist,
            RowElement row,
            IDutyRosterManager dm)
        {
            //fehlende Verträge
            for (int i = 0; i < daylist.Count; i++)
            {
                // The date comes from the selected period's start plus i rather than from daylist.
                // PrintIt must therefore have set m_selectedPeriod to the same period that
                // produced daylist.
                DateTime currentDate = m_selectedPeriod.Start.AddDays(i);

                if (!dm.IsMatchingContract(dutyRosterRow.ContractPerso, currentDate))
                {
                    // Uses the same column offset as FillDays, placing the marker after the name
                    // and sum columns.
                    CellElement dayCell = row.Cells[i + dm.Formulas.Count + 1];
                    //Kann man eigentlich nicht machen wegen Performance, ist aber hier ok
                    dayCell.ChildElements.Add(new TextElement(dayCell.Doc, string.Empty) { Format = new TsFormat() { BackColor = Color.Silver } });
                }
            }
        }

        /// <summary>
        /// Füllt die die Zellen mit den Summen aus
        /// </summary>
        /// <param name="formulas"></param>
        /// <param name="row"></param>
        /// <param name="rosterRow"></param>
        /// <param name="printSettings"></param>
        private void FillFormulaSums([NotNull] IList<FormulaInstanz> formulas, RowElement row, IDutyRosterRow rosterRow, [NotNull] AbsenteeismPrintSettings printSettings)
        {
            Font sumFont = null;
            //nur darstellen, wenn nicht default
            if (!IsDefaultFont(printSettings.SumValuesFont))
            {
                sumFont = printSettings.DefaultFont.CreateInfo(printSettings.SumValuesFont).GetFont();
            }

            //Die Summen
            for (int i = 1; i <= formulas.Count; i++)
            {
                // The loop starts at 1, so i is also the cell index. Column 0 holds the name, and
                // formula i - 1 goes to cell i, matching the header order built in
                // CreateHeaderRows.
                var formula = formulas[i - 1];
                CellElement formulaCel = row.Cells[i];
                var sumItem = rosterRow.GetFormulaSum(formula);
                formulaCel.Value = sumItem.Sum;
                // The value stays numeric and is shown with two decimals using the standard N2
                // format.
                formulaCel.FormatString = "N2";
                // In this overload the fallback format comes before the font in the argument list.
                formulaCel.Format = GetCellFormat(sumItem, formulaCel.Format, sumFont);
            }
        }

        /// <summary>
        /// Returns the cached format for the entry's name, or builds one by cloning fallBack and
        /// applying the entry's colors, alignment and font. A non-regular style derives a new font
        /// in that style from the given font, or from the fallback's font when none is given. A
        /// regular style takes the given font only when there is one.
        /// </summary>
        private TsFormat GetCellFormat([NotNull] CellFormat shift, [CanBeNull] Font font, TsFormat fallBack)
        {
            var key = shift.GetName();
            TsFormat xlsFormat;
            //geht nicht automatisch, weil ForeColor und BackColor als Listeintrag benötigt wird (kann nicht über Equals gehen)
            //liefert die Funktion etwas, so kann das Objekt gleich verwendet werden (kein Clone nötig)
            if (!m_entryFormats.TryGetValue(key, out xlsFormat))
            {
                xlsFormat = (TsFormat) fallBack.Clone();
                //wenn für diesen Eintrag bereits eine Farbe gesetzt ist, muss dieser verwendet werden.
                //ansonsten setz man den Default-Wert
                xlsFormat.ForeColor = shift.Colors.ForeColor;
                xlsFormat.BackColor = shift.Colors.BackColor;
                xlsFormat.HorizontalAlignment = shift.HorizontalAlign;
                if (shift.FontStyle != FontStyle.Regular)
                {
                    xlsFormat.Font = new Font(font ?? xlsFormat.Font, shift.FontStyle);
                }
                else if (font != null)
                {
                    xlsFormat.Font = font;
                }
                // Add cannot hit an existing key here, because TryGetValue has just failed for it.
                m_entryFormats.Add(key, xlsFormat);
            }
            return xlsFormat;
        }

        /// <summary>
        /// Uses the same caching scheme for sum cells, keyed by the sum item's color pair instead
        /// of a name. The font is applied before the colors, and a format already in the cache
        /// ignores the fallback and font of later calls.
        /// </summary>
        private TsFormat GetCellFormat([NotNull] SumItem sumItem, TsFormat fallBack, [CanBeNull] Font font)
        {
            TsFormat xlsFormat;
            if (!m_sumFormats.TryGetValue(sumItem.BackAndForeColor, out xlsFormat))
            {
                xlsFormat = (TsFormat) fallBack.Clone();
                if (font != null)
                {
                    xlsFormat.Font = font;
                }
                xlsFormat.ForeColor = sumItem.BackAndForeColor.ForeColor;
                xlsFormat.BackColor = sumItem.BackAndForeColor.BackColor;
                m_sumFormats.Add(sumItem.BackAndForeColor, xlsFormat);
            }
            return xlsFormat;
        }

        /// <summary>
        /// Adds the three header rows: month, calendar week and day, with the sum codes in the
        /// third row above the sum columns. Date columns start after the name and sum columns. Each
        /// date writes its month text and week number into its own cell, and the spans from
        /// GetMergeWidthMonth and GetMergeWidthWeek let the first cell of a month or week extend
        /// over the following ones.
        /// </summary>
        private void CreateHeaderRows(Zeitraum preSelectPeriod, [NotNull]IList<IFormulaConfiguration> formulas, [NotNull]TableElement table, [NotNull] AbsenteeismPrintSettings printSettings)
        {
            //erster Header
            table.Format.Border.SetForAllDefault();

            // Each header row's format is cloned before the gray back color is set, so only that
            // row's own copy changes.
            var monthRow = table.AddNewRow();
            monthRow.Format = (TsFormat) monthRow.Format.Clone();
            monthRow.Format.BackColor = Color.LightGray;

            //zweiter Header
            RowElement weekRow = table.AddNewRow();
            weekRow.Format = (TsFormat) weekRow.Format.Clone();
            weekRow.Format.BackColor = Color.LightGray;

            //dritter Header, weil da landen auch die Summen
            RowElement dayRow = table.AddNewRow();
            dayRow.Format = (TsFormat) dayRow.Format.Clone();
            dayRow.Format.BackColor = Color.LightGray;

            Font sumFont = null;
            //nur darstellen, wenn nicht default
            if (!IsDefaultFont(printSettings.SumsFont))
            {
                sumFont = printSettings.DefaultFont.CreateInfo(printSettings.SumsFont).GetFont();
            }

            //Summenspalten
            var currentColumn = 1;
            // Sum codes go into columns 1 to formulas.Count, the same columns that FillFormulaSums
            // fills in each person row.
            foreach (var n in formulas)
            {
                dayRow.Cells[currentColumn].Text = n.Code;
                if (sumFont != null)
                {
                    dayRow.Cells[currentColumn].Format.Font = sumFont;
                }

                // A sum column width of 0 or less leaves the column on auto width.
                if (printSettings.SumsColumnWidth > 0)
                {
                    table.Cols[currentColumn].ColWidth = printSettings.SumsColumnWidth;
                }
                else
                {
                    table.Cols[currentColumn].ColAutoWidth = true;
                }

                currentColumn++;
            }

            //HeaderÜberschriften (Monat, Woche und Tag )

            Font dateFont = null;
            //nur darstellen, wenn nicht default
            if (!IsDefaultFont(printSettings.DatesFont))
            {
                dateFont = printSettings.DefaultFont.CreateInfo(printSettings.DatesFont).GetFont();
            }

            // The first date column follows the name column and every sum column, so with three
            // formulas it is column 4.
            var currentColIndex = formulas.Count + 1;
            foreach (var d in preSelectPeriod.Days)
            {
                var monthCell = monthRow.Cells[currentColIndex];
                var weekCell = weekRow.Cells[currentColIndex];
                var dayCell = dayRow.Cells[currentColIndex];

                //ganz oben den Monat darstellen
                monthCell.Text = d.ToString("Y");

                //in der Mitte die Kalenderwoche
                var mergeMonth = GetMergeWidthMonth(d, preSelectPeriod); //muss vor dem überschreiben verwendet werden
                var mergeWeek = GetMergeWidthWeek(d, preSelectPeriod); //muss vor dem überschreiben verwendet werden
                // A span is set only where a month or the period starts. All other cells keep
                // their default span.
                if (mergeMonth != -1)
                {
                    monthCell.ColSpan = mergeMonth;
                }
                
                // Every day's cell gets its week number; the span set on a week's first cell
                // extends over the cells of the following days.
                weekCell.Value = d.GetKWfromDate();
                if (mergeWeek != -1)
                {
                    weekCell.ColSpan = mergeWeek;
                }

                //unten den Tag
                dayCell.Value = d.Day;

                //Breiten setzen
                if (printSettings.DatesColumnWidth > 0)
                {
                    table.Cols[currentColIndex].ColWidth = printSettings.DatesColumnWidth;
                }
                else
                {
                    table.Cols[currentColIndex].ColAutoWidth = true;
                }
                //Sonntage und Feiertage bekommen beim Tag die hervorhebende Farbe
                dayCell.Format = dayCell.Format.Clone(m_colorService.GetColorForDate(d, dayCell.Format.BackColor, true));

                if (dateFont != null)
                {
                    monthCell.Format.Font = dateFont;
                    weekCell.Format.Font = dateFont;
                    dayCell.Format.Font = dateFont;
                }
                currentColIndex++;
            }

            // The three header rows and the name column are fixed as headers, repeated as print
            // titles and frozen.
            table.HeaderRowCount = 3;
            table.HeaderColumnCount = 1;
            table.UseHeaderAsPrintTitle = true;
            table.FreezeHeaderPanes = true;
        }



        /// <summary>
        /// Berechnungvorschrift für den Inhalt der Zelle
        /// </summary>
        [CanBeNull]
        public IList<CellFormatAndText> GetCellValue([CanBeNull]DutyDay entry, [CanBeNull]IDutyRosterManager manager)
        {
            // A null entry or manager yields null, which FillDays treats as a day without content.
            if (entry == null || manager == null)
            {
                return null;
            }
            //Zelle Text/Format verwenden.
            return manager.GetShortCaption(IssueWorkingMinutes, entry);
        }

        /// <summary>
        /// The column count is one name column plus one per sum and one per day, so 31 days with
        /// two sums give 34 columns.
        /// </summary>
        [NotNull]
        private TableElement CreateTable(TsDocument tsDoc, int days, int sums, [NotNull] AbsenteeismPrintSettings printSettings)
        {
            var tableElement = new TableElement(tsDoc, days + sums + 1);
            tableElement.Format.Font = printSettings.DefaultFont.GetFont();
            return tableElement;
        }

        /// <summary>
        /// Copies the orientation, paper size and four margins from the print settings into a new
        /// document.
        /// </summary>
        [NotNull]
        private TsDocument CreateDocument([NotNull] AbsenteeismPrintSettings printSettings)
        {
            return new TsDocument
                       {
                           Landscape = printSettings.PageSettings.LandScape,
                           PaperKind = printSettings.PageSettings.PaperKind,
                           PageMargins =
                               {
                                   Bottom = printSettings.PageSettings.Bottom,
                                   Top = printSettings.PageSettings.Top,
                                   Left = printSettings.PageSettings.Left,
                                   Right = printSettings.PageSettings.Right
                               }
                       };
        }

        /// <summary>
        /// Falls back to the current date when no fixed date is given and delegates the calculation
        /// to the absence planning view service. It returns null when the service returns null;
        /// otherwise the result is turned into a list.
        /// </summary>
        [CanBeNull]
        public List<ts_DataPersStatus> CalculateAbsences(DatePeriod datePeriod, List<ts_DataContract> contracts, Date? fixDate, IList<ts_DataDepartment> department)
        {
            var date = fixDate ?? new Date(DateTime.Now);
            var result = m_absencePlaningViewService.CalculateAbsenceModels(contracts, datePeriod.ToDate_DateTimePeriod(), date, department);
            return result?.ToList();
        }
    }

    /// <summary>
    /// Einstellungen für den Hintergrund (z.b. Symmetrisch, auf einer Seite, ...) und die Schriftart (Fett/Kursiv/Größe)
    /// </summary>
    [XmlRoot]
    [SettingsInfo("Absenteeism", "AbsenteeismPrintSettings")]
    public class AbsenteeismPrintSettings
    {
        /// <summary>
        /// Defaults to A4 landscape with margins of 10 and an Arial default font of size 8. The
        /// other fonts start as empty FontInfo objects, which IsDefaultFont treats as default, so
        /// those parts use the table's default font until set. The column widths start at 0, which
        /// means auto width.
        /// </summary>
        public AbsenteeismPrintSettings()
        {
            PageSettings = new Framework.PageSettings
                            {
                                PaperKind = PaperKind.A4,
                                LandScape = true,
                                Bottom = 10,
                                Top = 10,
                                Left = 10,
                                Right = 10
                            };
            DefaultFont = new FontInfo {FontFamily = "Arial", Size = "8"};
            DepartmentsFont = new FontInfo();
            PersonsFont = new FontInfo();
            DatesFont = new FontInfo();
            DutiesFont = new FontInfo();
            SumsFont = new FontInfo();
            SumValuesFont = new FontInfo();
        }

        

        public FontInfo DefaultFont { get; set; }
        public FontInfo DepartmentsFont { get; set; }
        public FontInfo PersonsFont { get; set; }
        public FontInfo DatesFont { get; set; }
        public FontInfo DutiesFont { get; set; }
        public FontInfo SumsFont { get; set; }
        public FontInfo SumValuesFont { get; set; }
        public double PersonsColumnWidth { get; set; }
        /// <summary>
        /// PrintIt overwrites this from the filter settings' DataColumnWidth on every print.
        /// </summary>
        public double DatesColumnWidth { get; set; }
        public double SumsColumnWidth { get; set; }
        public Framework.PageSettings PageSettings { get; set; }

    }
}
