/*
 * Builds a printable duty roster as a TsDocument from a RosterDocumentBuilderConfiguration.
 * CreateDocument resolves a print layout and walks the configured periods, week or month, one at a
 * time. For each period, AppendDutyRosterDocumentContent loads the activity schedule, writes a
 * header text, and creates a table through InitializeTable. It then fills the table with activity
 * rows, daily-note rows, one row block per contract and a footer. Each table keeps one column
 * order: a name column, first-section sum columns, NumColumnsPerDay columns per day, then
 * last-section sum columns. GetNumCols and every index computation rely on that order. The static
 * m_evenOdd flag is reset by the constructor and set while building; SetNoteCellColor reads it
 * later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Activities;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Print
{
    public partial class DutyRosterDocumentBuilder
    {
        /// <summary>
        /// Background of the department attendance header row that AppendRosterData writes when
        /// several departments are printed as one.
        /// </summary>
        private static readonly Color SectionHeaderBackgroundColor = Color.Gray;

        /// <summary>
        /// Output service that InitializeDocument passes to TsDocument.SetTemplate when the layout
        /// names a template.
        /// </summary>
        private readonly IDocumentOutputService m_dos;
        /// <summary>
        /// Sum and working-time format with one mandatory and one optional decimal: 8 prints "8.0",
        /// 7.5 prints "7.5" and 7.333 prints "7.33".
        /// </summary>
        private const string NumberFormat = "0.0#";
        private RosterDocumentBuilderConfiguration m_configuration;
        /// <summary>
        /// Static, so it is shared by every builder instance. The constructor resets it to false,
        /// and AppendDutyRosterDocumentContent sets it to true when any department has an odd-row
        /// colour. After that it stays true until the next construction, and SetNoteCellColor then
        /// skips change-marking colours.
        /// </summary>
        private static bool m_evenOdd;
        /// <summary>
        /// Step used by AppendNotes to round note row heights down to a multiple of five.
        /// </summary>
        private const int RowFraction = 5;

        /// <summary>
        /// Distinct persons whose contract rows were emitted by the last CreateDocument call. It is
        /// assigned only when that call gets past its department and layout checks.
        /// </summary>
        public IList<ts_DataPerson> PersonsInRoster { get; private set; }

        public DutyRosterDocumentBuilder(IDocumentOutputService dos)
        {
            // The flag is static, so constructing a new builder also clears it for any other
            // instance.
            m_evenOdd = false;
            m_dos = dos;
        }

        public static string GetDefaultFileName(RosterDocumentBuilderConfiguration configuration)
        {
            // Uses the resolved layout's file name format, or the layout class default when
            // GetLayout finds no layout.
            var format = GetLayout(configuration)?.FileNameFormat ?? ts_DataDutyRosterPrintLayout.DefaultFileNameFormat;
            // First() throws on an empty sequence, so this needs at least one department; only the
            // start day and the first department feed the name.
            var converter = new RosterDocumentFileNameConverter(new RosterDocumentFileNameFormatData {StartDay = configuration.StartDay, Department = configuration.Departments.First()});
            // The converter is advanced once before evaluation; the same
            // MoveNext-then-EvaluateString pattern is used for every converter in this class.
            converter.MoveNext();
            return converter.EvaluateString(format);
        }

        /// <summary>
        /// Runs the same two checks that make CreateDocument return null, so callers can report a
        /// reason instead of getting an empty result.
        /// </summary>
        public static ValidationResult ValidateConfiguration(RosterDocumentBuilderConfiguration configuration)
        {
            if (configuration.Departments == null || configuration.Departments.Count == 0)
            {
                return ValidationResult.Failed(new List<string> {Resources.RosterDocumentBuilder_ValidateConfiguration_NoDepartment});
            }

            if (GetLayout(configuration) == null)
            {
                return ValidationResult.Failed(new List<string> {Resources.RosterDocumentBuilder_ValidateConfiguration_NoLayout});
            }

            return ValidationResult.Succeeded();
        }

        /// <summary>
        /// Returns null when there is no department or no layout can be resolved; otherwise it
        /// returns one document covering NumberOfPeriodsToIssue consecutive periods and refreshes
        /// PersonsInRoster.
        /// </summary>
        [CanBeNull]
        public TsDocument CreateDocument(RosterDocumentBuilderConfiguration configuration)
        {
            m_configuration = configuration;

            if (configuration.Departments == null || configuration.Departments.Count == 0)
            {
                return null;
            }

            var layout = GetLayout(configuration);
            if (layout == null)
            {
                return null;
            }

            // A single BuildParameters instance is reused for all periods; only its Period changes
            // per iteration.
            var buildParameters = GetBuildParameters(configuration, layout.Settings);
            // The HashSet collects each person once, even when they appear in several periods or
            // departments.
            var personsInRoster = new HashSet<ts_DataPerson>();
            var startDay = configuration.StartDay;
            var doc = InitializeDocument(buildParameters);
            // Holds every period when the layout is not multi-section; in multi-section mode it
            // only carries the overall name.
            var summarySection = new SectionElement(doc);

            for (int i = 0; i < configuration.NumberOfPeriodsToIssue; i++)
            {
                // MultiSection gives each period its own section; otherwise all periods append
                // into the shared summary section.
                var allShiftsSection = buildParameters.LayoutSettings.MultiSection ? new SectionElement(doc) : summarySection;

                // Month mode takes the day count of the start day's month, so a start in February
                // of a leap year gives 29; week mode always uses 7.
                var numberOfDays = buildParameters.IsMonthPeriod
                    ? DateTime.DaysInMonth(startDay.Year, startDay.Month)
                    : 7;
                Zeitraum zeitraum = new Zeitraum(startDay, numberOfDays);
                // A period that starts after MaxDate is skipped, but startDay still advances past
                // it. A period that contains MaxDate is cut to end on MaxDate.
                if (configuration.MaxDate.HasValue)
                {
                    if (zeitraum.Start > configuration.MaxDate.Value)
                    {
                        startDay = zeitraum.End.AddDays(1);
                        continue;
                    }
                    else if (zeitraum.ContainsDate(configuration.MaxDate.Value, false))
                    {
                        zeitraum = new Zeitraum(zeitraum.Start, configuration.MaxDate.Value);
                    }
                }

                // Every Append* call below reads the period from buildParameters, so it must be
                // set before content is built.
                buildParameters.Period = zeitraum;

                // Explicit breaks are only needed here: with HeaderAsHeader,
                // AppendDepartmentHeader adds its own page break carrying the header, and in
                // multi-section mode each period already has its own section.
                if (i > 0 && !layout.HeaderAsHeader && !layout.MultiSection)
                {
                    allShiftsSection.ChildElements.Add(new PageBreakElement(doc, false, null));
                }

                AppendDutyRosterDocumentContent(doc, buildParameters, personsInRoster, allShiftsSection);

                // The next period starts the day after this one ends, so a period cut by MaxDate
                // makes every following period start after MaxDate and be skipped.
                startDay = zeitraum.End.AddDays(1);
                allShiftsSection.SectionName = zeitraum.PrettyPrint("All");
                // The shared section is added only on the first pass, when the document is still
                // empty; multi-section mode adds each new section.
                if (doc.Elements.Count == 0 || buildParameters.LayoutSettings.MultiSection)
                {
                    doc.Elements.Add(allShiftsSection);
                }

                // Rewritten on every pass, so after the loop the name spans from the configured
                // start day to the end of the last period built.
                summarySection.SectionName = new Zeitraum(configuration.StartDay, zeitraum.End).PrettyPrint("All");
            }

            //emptyElements entfernen
            doc.Elements.Where(n => n.ChildElements.Count == 0 && n.Text == null).ToList()
                .ForEach(n => doc.Elements.RemoveAt(doc.Elements.IndexOf(n)));

            // Assigned only after all periods are done, so it reflects the whole document.
            PersonsInRoster = personsInRoster.ToList();

            return doc;
        }

        /// <summary>
        /// Falls back to ts_DataRosterType_C.GetArbeitsplan() when the configuration has no
        /// EintragArt. The first department becomes the reference department. Period stays unset
        /// here; CreateDocument assigns it per period.
        /// </summary>
        private static BuildParameters GetBuildParameters(RosterDocumentBuilderConfiguration configuration, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            var departmentEntryType = configuration.EintragArt ?? ts_DataRosterType_C.GetArbeitsplan();
            var referenceDepartment = configuration.Departments[0];
            var buildParameters = new BuildParameters(layout, departmentEntryType, referenceDepartment) { Configuration = configuration };
            return buildParameters;
        }

        /// <summary>
        /// Chooses between two shapes. One header and one table hold all departments when
        /// PrintMultipleDepartmentsAsOne, DoNotIssueDuties or a non-multi-section layout is set.
        /// Otherwise each department gets its own inner section, header, table and footer, added
        /// straight to the document.
        /// </summary>
        private static void AppendDutyRosterDocumentContent(TsDocument document, BuildParameters buildParameters, HashSet<ts_DataPerson> persons, SectionElement section)
        {
            // Activities are loaded for the reference department and the current period; the
            // combined branch uses them for every department.
            var scheduleManager = LoadScheduleData(buildParameters);

            var configuration = buildParameters.Configuration;
            if (configuration.PrintMultipleDepartmentsAsOne || buildParameters.LayoutSettings.DoNotIssueDuties || !buildParameters.LayoutSettings.MultiSection)
            {
                //gemeinsamer Kopfbereich 
                AppendDepartmentHeader(configuration.Departments, buildParameters, section);
                // The table is created after the header, so the header text or header element
                // comes first in the section.
                var table = InitializeTable(section, buildParameters);
                if (buildParameters.LayoutSettings.PrintActivities)
                {
                    AppendActivitiesSection(scheduleManager, table, buildParameters);
                }

                // In the combined branch, the daily notes shown come from the reference department
                // only.
                AppendNotes(table, buildParameters, buildParameters.ReferenceDepartment);
                // With a full header on each page, the date row, activity rows and note rows
                // written so far all repeat on every page; otherwise only the date row repeats.
                if (configuration.PrintFullHeaderOnEachPage)
                {
                    table.HeaderRowCount = table.Rows.Count;
                }
                else
                {
                    table.HeaderRowCount = 1;
                }

                //Diensteinträge
                if (configuration.Departments.Any(n =>
                        n.DutyRosterLayoutSettings.OddRowColor.HasValue && n.DutyRosterLayoutSettings.OddRowColor.Value != Color.FromArgb(0, 0, 0, 0)))
                {
                    // A colour equal to ARGB 0,0,0,0 is treated as not set, so only a real odd-row
                    // colour turns the flag on.
                    m_evenOdd = true;
                }

                // DoNotIssueDuties leaves only the header, activities, notes and footer; no
                // contract rows are written.
                if (!buildParameters.LayoutSettings.DoNotIssueDuties)
                {
                    foreach (var department in configuration.Departments)
                    {
                        // Passed by ref because AppendRosterData replaces the table when a work
                        // area starts on a new page. Later departments and the footer then
                        // continue in that new table.
                        AppendRosterData(department, buildParameters, persons, ref table, scheduleManager);
                    }
                }

                AppendFooter(buildParameters.LayoutSettings, table, configuration.Departments, buildParameters.Period, buildParameters.DepartmentEntryType, section);
            }
            else
            {
                // Per-department branch: each department gets an inner section, and the outer
                // section receives no content.
                foreach (var department in configuration.Departments)
                {
                    var innerSection = new SectionElement(section.Doc);
                    // The section name takes at most the first five characters of the department
                    // name, joined through AddWithSpace with the period text; a name like
                    // "Orchestra" becomes "Orche" plus the period.
                    innerSection.SectionName = department.Name.Length > 5 ? department.Name.Substring(0, 5).AddWithSpace(buildParameters.Period.PrettyPrint("All")) : department.Name.AddWithSpace(buildParameters.Period.PrettyPrint("All"));

                    // Without UseDepartmentHeader, every department reuses the first department's
                    // parameters and activity schedule. With it, both are rebuilt for this
                    // department, and that reassignment carries over to later iterations and to
                    // the printer check below.
                    if (configuration.UseDepartmentHeader)
                    {
                        buildParameters = new BuildParameters(buildParameters.LayoutSettings, buildParameters.DepartmentEntryType, department) { Configuration = buildParameters.Configuration, Period = buildParameters.Period };
                        scheduleManager = LoadScheduleData(buildParameters);
                    }

                    //gemeinsamer Kopfbereich 
                    AppendDepartmentHeader(new[] { department }, buildParameters, innerSection);

                    var table = InitializeTable(innerSection, buildParameters);
                    if (buildParameters.LayoutSettings.PrintActivities)
                    {
                        AppendActivitiesSection(scheduleManager, table, buildParameters);
                    }

                    AppendNotes(table, buildParameters, department);

                    if (configuration.PrintFullHeaderOnEachPage)
                    {
                        table.HeaderRowCount = table.Rows.Count;
                    }
                    else
                    {
                        table.HeaderRowCount = 1;
                    }

                    AppendRosterData(department, buildParameters, persons, ref table, scheduleManager);


                    AppendFooter(buildParameters.LayoutSettings, table, new[] { department }, buildParameters.Period, buildParameters.DepartmentEntryType, innerSection);

                    // Inner sections go straight into the document, after anything already there.
                    section.Doc.Elements.Add(innerSection);
                }

                // The outer section is removed here; CreateDocument still adds it in multi-section
                // mode, and empty sections are stripped when CreateDocument finishes.
                section.Remove();
            }

            //per default printer in doc speichern
            if (!string.IsNullOrEmpty(buildParameters.LayoutSettings.DefaultPrinter))
            {
                // The layout's default printer name is stored on the document; with no name, the
                // document keeps its preferred printer settings.
                document.PreferredPrinterSettings = new PrinterSettings { PrinterName = buildParameters.LayoutSettings.DefaultPrinter };
            }
        }

        /// <summary>
        /// Creates a SpielplanManager for the reference department with hidden activities excluded,
        /// and loads the current period. A configured LayerFilter is turned into a where clause by
        /// ActivityTsSqlWhereGenerator. Without one, the department's own print filter criteria are
        /// used.
        /// </summary>
        private static SpielplanManager LoadScheduleData(BuildParameters buildParameters)
        {
            var department = buildParameters.ReferenceDepartment;
            var scheduleManager = new SpielplanManager(department, department.DutyRosterHeaderSettings)
            {
                ShowNotVisibleActivities = false
            };

            var configuration = buildParameters.Configuration;
            var activityFilter = new ActivityFilter(buildParameters.Period);

            if (configuration.LayerFilter != null)
            {
                activityFilter.FilterString = new ActivityTsSqlWhereGenerator().Process(configuration.LayerFilter);
            }
            else
            {
                activityFilter.FilterString = department.DutyRosterHeaderSettings.GetPrintFilterCriteriaSQLWhere();
            }

            scheduleManager.LoadSpielplan(activityFilter, null, configuration.UserContext);

            return scheduleManager;
        }

        /// <summary>
        /// Ermittelt das <see cref="ts_DataDutyRosterPrintLayout"/> bei dem die Druck-Ansichten auf der Abteilung konfiguriert werden.
        /// </summary>
        /// <returns>Das gefundene <see cref="ts_DataDutyRosterPrintLayout"/>. </returns>
        [CanBeNull]
        public static ts_DataDutyRosterPrintLayout GetLayout(RosterDocumentBuilderConfiguration configuration)
        {
            // Resolution order: the explicit configuration layout, then the first department's
            // layout, then the first layout in the master-data cache; null only when all three are
            // missing.
            if (configuration.Layout != null)
            {
                return configuration.Layout;
            }

            var department = configuration.Departments.FirstOrDefault();
            if (department != null && department.DutyRosterPrintLayout != null)
            {
                return department.DutyRosterPrintLayout;
            }

            return ts_evt.DataCache.GetMasterDataList<ts_DataDutyRosterPrintLayout_C, ts_DataDutyRosterPrintLayout>().FirstOrDefault();
        }

        /// <summary>
        /// Adds one row per note category that has notes in the period, with one cell per day
        /// spanning that day's columns. Returns without touching the table when the notes manager
        /// has no data.
        /// </summary>
        private static void AppendNotes(TableElement table, BuildParameters buildParameters, ts_DataDepartment department)
        {
            var notesManager = new DailyNotesPlanManager(buildParameters.Period, department, true);
            if (!notesManager.HasData())
            {
                return;
            }

            var layout = buildParameters.LayoutSettings;

            //Gibt es bereits mehrere Spalten und Zeilen die wegen einer Aktionszeitzeile oder einem Stagenamen spannen
            var offset = table.Rows.Count;
            // Number of sum columns before the day columns; day cells start after these and the
            // name column.
            var firstColumnSetting = layout.RosterPrintColumnSettingsFiltered.Count(s => s.IsFirstSection);

            foreach (var category in notesManager.Categories)
            {
                if (notesManager.HasNotesForCategory(category))
                {
                    var row = table.AddNewRow();
                    row.Format.Border.SetForAll(layout.TableLayoutSettings.CellBorderStyle, Color.Black, layout.TableLayoutSettings.CellBorderWidth);

                    row.Cells[0].Text = category.Name;
                    // Row heights of five or more are rounded down to a multiple of RowFraction
                    // and then reduced further. RowHigh 12 gives 10, minus 12/5+1 = 3, so 7 exact.
                    // RowHigh 7 rounds to 5, which is kept exactly. Below 5 the row grows to fit.
                    if (category.RowHigh >= RowFraction)
                    {
                        //Die Zeilenhöhe wird erniedrigt, da die Schrift
                        //sonst irgendwann nicht mehr in die Zelle passt                        
                        var height = category.RowHigh - (category.RowHigh % RowFraction);
                        if (height == 5)
                        {
                            row.SetRowHeight(height, HeightRule.Exact);
                        }
                        else
                        {
                            row.SetRowHeight(height - (category.RowHigh / RowFraction + 1), HeightRule.Exact);
                        }
                    }
                    else
                    {
                        row.SetRowHeight(0, HeightRule.AtLeast);
                    }


                    // First day column: the name column plus the first-section sum columns.
                    var col = 1 + firstColumnSetting;
                    row.Cells[0].Format.Font = layout.FontName;
                    foreach (var tag in notesManager.Period.Days)
                    {
                        var note = notesManager.GetNote(tag, category, false);
                        var cell = row.Cells[col];
                        cell.IsTextWrapped = true;
                        // Each note cell spans all columns of its day so it lines up with the date
                        // header.
                        cell.ColSpan = buildParameters.NumColumnsPerDay;
                        if (note != null)
                        {
                            SetNoteContentAndFormatting(note, cell, buildParameters.LayoutSettings.FontDailyNotes);
                        }
                        else
                        {
                            // Days without a note take the back colour of the department's first
                            // day-note category, not of the row's own category.
                            var noteCategory = department.DayNoteCategorys.FirstOrDefault();
                            cell.Format.Font = layout.FontDailyNotes;
                            if (noteCategory != null)
                            {
                                cell.Format = cell.Format.Clone(noteCategory.BackColor);
                            }
                        }

                        col += buildParameters.NumColumnsPerDay;
                    }
                }
            }

            //Falls die Zellen einer spanning Row gespannt haben, müssen
            //alle neu erzeugten Zeilen gespannt werden
            var addedRows = table.Rows.Count - offset;
            // With two or more note rows, the first note row's leading sum cells and trailing
            // last-section sum cells span all of them. The trailing loop starts at GetNumCols -
            // NumSumColumns + firstColumnSetting. Take one name column, two first sums, one last
            // sum and seven days of two columns: that gives 18 - 3 + 2 = 17, the last-section sum
            // column.
            if (addedRows > 1)
            {
                var firstRow = table.Rows[offset];
                for (int i = buildParameters.GetNumCols() - buildParameters.NumSumColumns + firstColumnSetting; i < firstRow.Cells.Count; i++)
                {
                    firstRow.Cells[i].RowSpan = addedRows;
                }

                for (int i = 1; i <= firstColumnSetting; i++)
                {
                    firstRow.Cells[i].RowSpan = addedRows;
                }
            }
        }

        /// <summary>
        /// Keeps the base font's family and size and takes only the style from the note's effective
        /// format. Foreground and background are changed only when the note defines them.
        /// </summary>
        private static void SetNoteContentAndFormatting([NotNull] ts_DataDayNote note, [NotNull] CellElement cell, [NotNull] Font baseFont)
        {
            cell.Text = note.Note;
            var formatSetting = note.EffectiveFontFormat;
            cell.Format.Font = new Font(baseFont, formatSetting.Font.GetFontStyle());
            if (formatSetting.ForeColor.HasValue)
            {
                cell.Format.ForeColor = formatSetting.ForeColor.Value;
            }

            if (formatSetting.BackColor.HasValue)
            {
                cell.Format = cell.Format.Clone(formatSetting.BackColor.Value);
            }
        }

        /// <summary>
        /// Yields the time range and print name of each shift type that IsSingleArbeitszeit reports
        /// as one working-time block; other shift types are skipped.
        /// </summary>
        private static IEnumerable<Tuple<Zeitraum, string>> GetSingleShiftEnumerator(IEnumerable<ts_DataAZTypen> shifts)
        {
            foreach (var shift in shifts)
            {
                if (shift.IsSingleArbeitszeit(out var zeitraum))
                {
                    yield return Tuple.Create(zeitraum.Value, shift.PrintName);
                }
            }
        }

        /// <summary>
        /// Fills the table with one row block per contract of the department. Contracts are grouped
        /// and captioned by work area unless every work area has Sort -1. It may replace the table
        /// on work-area page breaks, hence the ref parameter. Each emitted person is also added to
        /// the shared persons set.
        /// </summary>
        private static void AppendRosterData(ts_DataDepartment department, BuildParameters buildParameters, HashSet<ts_DataPerson> persons, ref TableElement table, SpielplanManager schedulesManager)
        {
            // InitializeTable sets this parent, so page breaks and replacement tables can be
            // appended to the same section.
            var section = table.ParentElement as SectionElement;
            HolidayBalanceService holidayService = null;
            var layout = buildParameters.LayoutSettings;
            var zeitraum = schedulesManager.Period;
            // The holiday service stays null unless holiday balance dates are printed;
            // SetDpEintrag only uses it under the same setting.
            if (layout.PrintHolidayBalanceDates)
            {
                holidayService = new HolidayBalanceService(department, zeitraum);
            }

            var dutyRosterManager = DienstplanManager.GetManager(department, null, null);
            dutyRosterManager.UseWorkAreaFilter = true;
            dutyRosterManager.PreLoadTasks = true;
            // In month mode the extra load date is six days before the date GetLastSundayInMonth
            // returns for the period start; in week mode it is the period start.
            var start = (layout.IsMonthPeriod ? zeitraum.Start.GetLastSundayInMonth().AddDays(-6) : zeitraum.Start);
            var columns = layout.RosterPrintColumnSettingsFiltered;
            // The formula order matches the sum column order in InitializeTable, so the sum cells
            // written later land under their headers.
            var sumListFirstSection = columns.Where(c => c.IsFirstSection).Select(n => n.FormulaConfiguration.GetConfigurationInstanz()).ToList();
            var sumListLastSection = columns.Where(c => !c.IsFirstSection).Select(n => n.FormulaConfiguration.GetConfigurationInstanz()).ToList();

            dutyRosterManager.LoadData(zeitraum, buildParameters.DepartmentEntryType, start, sumListFirstSection.Concat(sumListLastSection).ToList(), null, null,
                buildParameters.Configuration.UserContext);

            IDutyRosterStyleManager styleManager;
            // With change marking on, a second manager loads the same period without an entry
            // type. It is handed, with the configured change colours, to
            // ComparerDutyRosterStyleManager.
            if (!buildParameters.LayoutSettings.MarkRosterChanges)
            {
                styleManager = new DefaultDutyRosterStyleManager();
            }
            else
            {
                var loader = DienstplanManager.GetManager(department, null, null);
                loader.UseWorkAreaFilter = true;
                loader.LoadData(zeitraum, null, start, null, null, null, buildParameters.Configuration.UserContext);
                styleManager = new ComparerDutyRosterStyleManager(loader)
                {
                    RosterChangeColors = buildParameters.LayoutSettings.RosterChangColors
                };
            }

            // ToList runs the deferred filter and sort from GetContracts once, so both row loops
            // and the free-day sums see the same list.
            var sortedContracts = GetContracts(buildParameters.Configuration.ShowOnlyTeamLeader, layout.HideEmptyContractsRows, dutyRosterManager).ToList();

            //Add Freeday count sums
            DienstplanSummenListe sumItem = null;
            var freeDayTimeAccount = ts_DataTimeAccount_C.GetFreeDay();
            // Free-day sums need both the layout option and a configured free-day time account. In
            // month mode they run up to the month's last Sunday unless the period already ends on
            // a Sunday.
            if (buildParameters.LayoutSettings.PrintNumberOfFreeDays && freeDayTimeAccount != null)
            {
                var endDate = zeitraum.End;
                if (layout.IsMonthPeriod && endDate.DayOfWeek != DayOfWeek.Sunday)
                {
                    endDate = endDate.GetLastSundayInMonth();
                }

                sumItem = new DienstplanSummenListe(department,
                    sortedContracts.Select(n => n.Contract).Distinct().ToList(), freeDayTimeAccount, endDate, false, null);
            }
            // Shift types with a print name and the standard formula are reduced to single
            // working-time ranges. When two shift types share a range, Distinct keeps the first
            // print name, which keeps ToDictionary from failing on duplicate keys.
            var namedShifts = dutyRosterManager.ShiftTypes.Where(s => s.PrintName != string.Empty && s.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Standard)
                .SelectMany(s => GetSingleShiftEnumerator(new[] { s })).Distinct(new DynamicEqualityComparer<Tuple<Zeitraum, string>>((a, b) => Equals(a.Item1, b.Item1))).ToDictionary(s => s.Item1, s => s.Item2);

            Schichtanwesenheitsplan attendances = null;
            // Attendance is computed only when sums are printed; the callbacks below return "N/A"
            // when it is null.
            if (layout.PrintAttendanceSum)
            {
                attendances = dutyRosterManager.GetSchichtanwesenheiten();
            }

            // Flat mode: contracts are written in sort order with no captions or work-area page
            // breaks.
            if (department.Arbeitsbereiche.All(c => c.Sort == -1))
            {
                //In diesem Projekt wird nicht nach Arbeitsbereichen sortiert
                var rowNumber = 1;
                foreach (var persoContract in sortedContracts)
                {
                    var freeDayOffset = 0.0;
                    if (sumItem != null)
                    {
                        // Each contract's free-day total becomes the starting offset for its
                        // DayOffLabeler.
                        freeDayOffset = sumItem.GetSum(persoContract.Contract, ts_DataTimeAccount_C.GetFreeDay()).Sum;
                    }

                    persons.Add(persoContract.Contract.Person);
                    // rowNumber starts at 1, so the odd-row flag is false for the first contract,
                    // true for the second, and alternates after that.
                    AddRosterDataForContract(persoContract, holidayService, dutyRosterManager, buildParameters, table, namedShifts, sumListFirstSection, sumListLastSection, freeDayOffset
                        , styleManager, rowNumber % 2 == 0);
                    rowNumber += 1;
                }
            }
            else
            {
                // Groups are ordered by work-area Sort, then Name; the alternating row flag keeps
                // counting across groups.
                var rowsGroupedByWorkArea = from c in sortedContracts group c by c.WorkArea;
                var first = true;
                var rowNumber = 1;
                foreach (var rowsForArea in rowsGroupedByWorkArea.OrderBy(g => g.Key.Sort).ThenBy(g => g.Key.Name))
                {
                    // A work area marked PageBreakBefore first closes the current table with a
                    // footer, unless this is the first group or repeated footers are off. It then
                    // adds a page break and starts a fresh table in the same section.
                    if (rowsForArea.Key.PageBreakBefore)
                    {
                        if (!first && buildParameters.LayoutSettings.PrintTableFooterRepeatedly)
                        {
                            AppendFooter(buildParameters.LayoutSettings, table, new[] { department }, buildParameters.Period, buildParameters.DepartmentEntryType, section);
                        }

                        section.ChildElements.Add(new PageBreakElement(section.Doc, false, null));
                        table = InitializeTable(section, buildParameters);
                        table.HeaderRowCount++;
                        // With a full header on each page, the new table gets activities and this
                        // work area department's notes again, and all those rows repeat.
                        if (buildParameters.Configuration.PrintFullHeaderOnEachPage)
                        {
                            if (layout.PrintActivities)
                            {
                                AppendActivitiesSection(schedulesManager, table, buildParameters);
                            }

                            AppendNotes(table, buildParameters, rowsForArea.Key.Department);
                            table.HeaderRowCount = table.Rows.Count;
                        }
                    }

                    // Start index of this work area's rows, used for the keep-together group
                    // below.
                    var firstRowIndex = table.Rows.Count;
                    // When departments are printed as one, a department caption with the
                    // department-wide attendance precedes only the first work area of each
                    // department.
                    if (first && buildParameters.Configuration.PrintMultipleDepartmentsAsOne)
                    {
                        Func<DateTime, string> attendanceFunc = date => attendances != null ? attendances.GetAllSumsString(date) : "N/A";
                        AppendAttendanceHeader(department.Name, attendanceFunc, SectionHeaderBackgroundColor, table, buildParameters, zeitraum);
                    }

                    //Schichtanwesenheitsplan pro Arbeitsbereich generieren
                    if (layout.PrintWorkCellCaption)
                    {
                        // With a null callback, AppendAttendanceHeader writes just the caption
                        // across the full row; that happens whenever departments are printed as
                        // one.
                        var workCell = rowsForArea.Key;
                        Func<DateTime, string> getAttendanceCallBack = null;

                        if (!buildParameters.Configuration.PrintMultipleDepartmentsAsOne)
                        {
                            getAttendanceCallBack = date =>
                            {
                                if (attendances == null)
                                {
                                    return "N/A";
                                }

                                var a = attendances.GetSchichtanwesenheit(workCell, date);
                                // A work area with no attendance entry on that date shows the
                                // empty sums string instead of "N/A".
                                return a == null ? attendances.GetEmptySumsString() : a.GetAllSumsString();
                            };
                        }

                        AppendAttendanceHeader(workCell.Name, getAttendanceCallBack, Color.LightGray, table, buildParameters, zeitraum);
                    }

                    foreach (var contractData in rowsForArea)
                    {
                        var freeDayOffset = 0.0;
                        if (sumItem != null)
                        {
                            freeDayOffset = sumItem.GetSum(contractData.Contract, ts_DataTimeAccount_C.GetFreeDay()).Sum;
                        }

                        persons.Add(contractData.Contract.Person);
                        AddRosterDataForContract(contractData, holidayService, dutyRosterManager, buildParameters, table, namedShifts, sumListFirstSection, sumListLastSection, freeDayOffset
                            , styleManager, rowNumber % 2 == 0);
                        rowNumber++;
                    }

                    var lastRowIndex = table.Rows.Count;
                    // Covers the work area's caption and all its contract rows in one group that
                    // cannot split across pages. Rows 10 to 21 give StartIndex 10 and Length 12.
                    if (layout.KeepWorkcellsTogether)
                    {
                        var length = lastRowIndex - firstRowIndex;
                        table.RowGroups.Add(new TableElement.RowGroup {CanSplit = false, Length = length, StartIndex = firstRowIndex});
                    }

                    first = false;
                }
            }
        }

        /// <summary>
        /// A null showOnlyTeamLeader keeps all contracts; true keeps only the TeamLeader person
        /// category, false keeps every other category. Optionally rows with empty duty roster data
        /// are dropped, and the rest are ordered by SortKey. The query is deferred until the caller
        /// enumerates it.
        /// </summary>
        private static IEnumerable<ts_DataContractDepartment> GetContracts(bool? showOnlyTeamLeader, bool noEmptyContracts, DienstplanManager dutyRosterManager)
        {
            IEnumerable<ts_DataContractDepartment> contracts;
            if (showOnlyTeamLeader.HasValue)
            {
                if (showOnlyTeamLeader.Value)
                {
                    contracts = dutyRosterManager.ContracralviVia.Where(c => c.ContractPerso.Contract.Person.ContactCategory.PersonCategoryType == ts_DataContactCategory.ralviVianCategoryType.TeamLeader)
                        .Select(n => n.ContractPerso);
                }
                else
                {
                    contracts = dutyRosterManager.ContracralviVia.Where(c => c.ContractPerso.Contract.Person.ContactCategory.PersonCategoryType != ts_DataContactCategory.ralviVianCategoryType.TeamLeader)
                        .Select(n => n.ContractPerso);
                }
            }
            else
            {
                contracts = dutyRosterManager.ContracralviVia.Select(n => n.ContractPerso);
            }

            if (noEmptyContracts)
            {
                contracts = contracts.Where(n => !dutyRosterManager.GetDutyRosterRow(n).IsEmpty);
            }

            contracts = contracts.OrderBy(c => c.SortKey);
            return contracts;
        }

        /// <summary>
        /// Writes one contract's block: ShiftRows shift rows plus an optional notes row above or
        /// below them. It then fills the day cells through SetDpEintrag and writes the name and sum
        /// cells into whichever row comes first. Those cells span the whole block.
        /// </summary>
        private static void AddRosterDataForContract(ts_DataContractDepartment persoContract, HolidayBalanceService holidayBalanceService, DienstplanManager dutyRosterManager, BuildParameters buildParameters, TableElement table, IDictionary<Zeitraum,string> namedShifts,
            List<FormulaInstanz> sumListFirstSection, List<FormulaInstanz> sumListLastSection, double freeDayOffset, IDutyRosterStyleManager dutyRosterStyleManager, bool isOddRow)
        {
            var layout = buildParameters.LayoutSettings;
            var row = dutyRosterManager.GetDutyRosterRow(persoContract);
            DayOffLabeler dayOfLabeler = null;
            if (layout.PrintNumberOfFreeDays)
            {
                dayOfLabeler = new DayOffLabeler(row, freeDayOffset, buildParameters.Period);
            }

            RowElement notesRow = null;
            RowElement singleRow = null;
            // When notes come before shifts, the notes row is created first and becomes the row
            // that carries the name and sums.
            if (layout.SwapNoteAndShift)
            {
                notesRow = AddNotesRow(buildParameters, table, layout);
                singleRow = notesRow;
            }

            // Each shift row gets the odd-row colour when flagged, the cell borders, and either
            // the fixed RowHeight1 or an auto height.
            var dpZeilen = new RowElement[layout.ShiftRows];
            for (int i = 0; i <= layout.ShiftRows - 1; i++)
            {
                dpZeilen[i] =  table.AddNewRow();
                if (isOddRow && persoContract.WorkArea.Department.DutyRosterLayoutSettings.OddRowColor.HasValue)
                {
                    dpZeilen[i].Format.BackColor = persoContract.WorkArea.Department.DutyRosterLayoutSettings.OddRowColor.Value;
                }

                dpZeilen[i].Format.Border.SetForAll(layout.TableLayoutSettings.CellBorderStyle, Color.Black, layout.TableLayoutSettings.CellBorderWidth);
                if (layout.RowHeight1 > 0)
                {
                    dpZeilen[i].SetRowHeight(layout.RowHeight1, HeightRule.Exact);
                }
                else
                {
                    dpZeilen[i].SetRowHeight(0, HeightRule.AtLeast);
                }
            }

            if (singleRow == null)
            {
                singleRow = dpZeilen[0];
            }

            // In normal order the notes row follows the shift rows; AddNotesRow returns null when
            // the layout has no notes row.
            if (!layout.SwapNoteAndShift)
            {
                notesRow = AddNotesRow(buildParameters, table, layout);
            }

            if (notesRow != null && isOddRow && persoContract.WorkArea.Department.DutyRosterLayoutSettings.OddRowColor.HasValue)
            {
                notesRow.Format = notesRow.Format.Clone(persoContract.WorkArea.Department.DutyRosterLayoutSettings.OddRowColor.Value);
            }

            // The day cells start after the name column and the first-section sum columns; col
            // then walks past all days, leaving it on the first last-section sum column.
            var col = 1 + sumListFirstSection.Count;
            foreach (var day in buildParameters.Period.Days)
            {
                // row[day] can be null for days with no entry; SetDpEintrag then only draws
                // borders and the working-time cell.
                SetDpEintrag(dpZeilen, notesRow, col, persoContract, row[day], holidayBalanceService, dayOfLabeler, buildParameters, namedShifts, dutyRosterStyleManager);
                col += buildParameters.NumColumnsPerDay;
            }

            var rowsOfPerson = layout.ShiftRows;
            // The notes row is kept when it has a fixed height or any text; otherwise it is
            // removed. If it was the name row, the first shift row takes over. Two shift rows plus
            // a kept notes row give rowsOfPerson 3.
            if (notesRow != null && (layout.RowHeight2 > 0 || notesRow.Cells.Any(n => !String.IsNullOrEmpty(n.Text))))
            {
                rowsOfPerson += 1;
                SetBorderBetweenShiftsAndNoteRow(layout, dpZeilen, notesRow);
                if (layout.RowHeight2 > 0)
                {
                    notesRow.SetRowHeight(layout.RowHeight2, HeightRule.Exact);
                }
                else
                {
                    notesRow.SetRowHeight(0, HeightRule.AtLeast);
                }
            }
            else if (notesRow != null)
            {
                if (notesRow == singleRow)
                {
                    singleRow = dpZeilen[0];
                }

                table.Rows.Remove(notesRow);
            }

            var firstColumn = singleRow.Cells[0];
            // The person name is formatted with the layout's NameFormat and placed in the first
            // column.
            firstColumn.Text = persoContract.Contract.Person.ToString(layout.NameFormat.ToString());
            // Contract colours are applied only when colours are printed and the contract defines
            // them.
            if (!layout.PrintWithoutColors)
            {
                if (!persoContract.BackColor.ARGBEquals(Color.Empty))
                {
                    singleRow.Cells[0].Format.BackColor = persoContract.BackColor;
                }

                if (!persoContract.ForeColor.ARGBEquals(Color.Empty))
                {
                    singleRow.Cells[0].Format.ForeColor = persoContract.ForeColor;
                }
            }

            // The name cell spans every row of this contract so the block reads as one entry.
            singleRow.Cells[0].RowSpan = rowsOfPerson;
            singleRow.Cells[0].Format.Font = layout.FontName;

            // First-section sums fill columns 1 upward. A SumText from the formula takes
            // precedence over the numeric sum, and the text is centred rather than right-aligned.
            var beginOfRegularDayColumns = 1;
            foreach (var column in sumListFirstSection)
            {
                var sumItem = row.GetFormulaSum(column);
                if (sumItem.SumText == null)
                {
                    SetSumCell(singleRow, beginOfRegularDayColumns, rowsOfPerson, row.GetFormulaSum(column).Sum,buildParameters);
                }
                else
                {
                    var sumcell = singleRow.Cells[beginOfRegularDayColumns];
                    sumcell.Text = sumItem.SumText;
                    sumcell.RowSpan = rowsOfPerson;
                    sumcell.Format.Font = buildParameters.LayoutSettings.FontSumme;
                    sumcell.Format.HorizontalAlignment = HAlign.Center;
                }

                beginOfRegularDayColumns++;
            }

            // Last-section sums continue at col, which the day loop has already moved past the
            // final day column.
            foreach (var column in sumListLastSection)
            {
                var sumItem = row.GetFormulaSum(column);
                if (sumItem.SumText == null)
                {                   
                    SetSumCell(singleRow, col, rowsOfPerson, row.GetFormulaSum(column).Sum, buildParameters);
                }
                else
                {
                    var sumcell = singleRow.Cells[col];
                    sumcell.Text = sumItem.SumText;
                    sumcell.RowSpan = rowsOfPerson;
                    sumcell.Format.Font = buildParameters.LayoutSettings.FontSumme;
                    sumcell.Format.HorizontalAlignment = HAlign.Center;
                }

                col++;
            }

            //Vertikales Zusammenfügen der Arbeitsbereichseinstellung
            if (!layout.KeepWorkcellsTogether && rowsOfPerson > 1)
            {
                table.RowGroups.Add(new TableElement.RowGroup {CanSplit = false, Length = rowsOfPerson, StartIndex = singleRow.Index});
            }

           
        }

        /// <summary>
        /// Draws the horizontal day border on the edge where the shift rows meet the notes row,
        /// whichever order the two are in.
        /// </summary>
        private static void SetBorderBetweenShiftsAndNoteRow(ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, RowElement[] shiftRows, RowElement notesRow)
        {
            if (layout.SwapNoteAndShift)
            {
                //Setze oberen Rand
                foreach (var cell in shiftRows[0].Cells)
                {
                    cell.Format.Border.Top = GetHorizontalDayBorder(layout);
                }

                //Setze unteren Rand
                foreach (var notesCell in notesRow.Cells)
                {
                    notesCell.Format.Border.Bottom = GetHorizontalDayBorder(layout);
                }
            }
            else
            {
                //Setze unteren Rand
                foreach (var cell in shiftRows[shiftRows.Length - 1].Cells)
                {
                    cell.Format.Border.Bottom = GetHorizontalDayBorder(layout);
                }

                //Setze oberen Rand
                foreach (var notesCell in notesRow.Cells)
                {
                    notesCell.Format.Border.Top = GetHorizontalDayBorder(layout);
                }
            }
        }

        /// <summary>
        /// Builds a black border line from the horizontal day border style and width, as a new
        /// object on each call.
        /// </summary>
        private static TsBorderLine GetHorizontalDayBorder(ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            return new TsBorderLine()
            {
                BorderStyle = layout.TableLayoutSettings.HorizontalDayBorderStyle,
                Color = Color.Black,
                Width = layout.TableLayoutSettings.HorizontalDayBorderWidth
            };
        }

        /// <summary>
        /// Fügt den Tabelle ein neues Row-Element hinzu, falls die Notizen nicht wie die Arbeitszeiten neben der Schicht stehen, sondern in einer eigene zweiten Zeile.
        /// </summary>
        /// <param name="buildParameters"></param>
        /// <param name="table">Die Tabelle in der die Daten einiagriert werden sollen.</param>
        /// <param name="layout">Zugehöriges Layout.</param>
        /// <returns>Das neu zur Tabelle hinzugefügte Element falls die Notizen in einer eigene Zeile gedruckt werden soll.</returns>        
        [CanBeNull]
        private static RowElement AddNotesRow(BuildParameters buildParameters, TableElement table, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            RowElement notesRow = null;
            // A notes row exists only when the layout has two rows per employee. Within that, it
            // is skipped when there are several shift rows and shift notes are kept separate.
            if (layout.RowsPerEmployee == 2 && (layout.ShiftRows <= 1 || !buildParameters.SeparateShiftNotes))
            {
                notesRow = table.AddNewRow();
                notesRow.Format.Border.SetForAll(layout.TableLayoutSettings.CellBorderStyle, Color.Black, layout.TableLayoutSettings.CellBorderWidth);
            }

            return notesRow;
        }

        /// <summary>
        /// Writes a numeric sum with the "0.0#" format, right-aligned in the sum font, spanning all
        /// rows of the contract.
        /// </summary>
        private static void SetSumCell(RowElement firsRow, int colIndex, int rowSpan, double sum, BuildParameters buildParameters)
        {
            CellElement summe = firsRow.Cells[colIndex];
            summe.Value = sum;
            summe.FormatString = NumberFormat;
            summe.RowSpan = rowSpan;
            summe.Format.Font = buildParameters.LayoutSettings.FontSumme;
            summe.Format.HorizontalAlignment = HAlign.Right;
        }

        /// <summary>
        /// Fills one day of one contract: first the inner borders of the day's cell block, then the
        /// shift texts for the chosen shape. Holiday info, the working-time cell and its colour
        /// rule are added when the layout enables them. row holds the shift rows, row2 the optional
        /// notes row.
        /// </summary>
        private static void SetDpEintrag(RowElement[] row, RowElement row2, int col, ts_DataContractDepartment persoContract, DutyDay dpe, HolidayBalanceService holidayBalanceService, DayOffLabeler dayOfLabeler, BuildParameters buildParameters, IDictionary<Zeitraum,string> namedShifts, IDutyRosterStyleManager dutyRosterStyleManager)
        {
            var layout = buildParameters.LayoutSettings;

            //Border horizontal/vertikal setzen            
            if (layout.ShiftCols > 1)
            {
                var borderLine = new TsBorderLine {BorderStyle = layout.TableLayoutSettings.VerticalDayBorderStyle, Width = layout.TableLayoutSettings.VerticalDayBorderWidth};
                row[0].Cells[col].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;

                // Note also two cells are included
                if (row2 != null)
                {
                    row2.Cells[col].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
                }

                for (int k = 1; k < layout.ShiftCols - 1; k++)
                {
                    row[0].Cells[col + k].Format.Border.Right = borderLine;
                    row[0].Cells[col + k].Format.Border.Left = borderLine;

                    if (row2 != null)
                    {
                        row2.Cells[col + k].Format.Border.Right = borderLine;
                        row2.Cells[col + k].Format.Border.Left = borderLine;
                    }
                }

                row[0].Cells[col + layout.ShiftCols - 1].Format.Border.Left = borderLine;

                if (row2 != null)
                {
                    row2.Cells[col + layout.ShiftCols - 1].Format.Border.Left = borderLine;
                    if (!buildParameters.SeparateShiftNotes)
                    {
                        row2.Cells[col].ColSpan = layout.ShiftCols;
                    }
                }
            }

            // Stacked shift rows get the horizontal day border between each pair, with the note
            // column mirrored when notes have their own column. Each shift cell also gets it as
            // its right border.
            if (layout.ShiftRows > 1)
            {
                var borderLine = GetHorizontalDayBorder(layout);
                row[0].Cells[col].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.None;
                for (int i = 0; i < layout.ShiftRows; i++)
                {
                    if (i < layout.ShiftRows - 1)
                    {
                        row[i].Cells[col].Format.Border.Bottom = borderLine;
                        if (buildParameters.IsNoteInSeparateColumn)
                        {
                            row[i].Cells[col + 1].Format.Border.Bottom = borderLine;
                        }
                    }

                    if (i > 0)
                    {
                        row[i].Cells[col].Format.Border.Top = borderLine;
                        if (buildParameters.IsNoteInSeparateColumn)
                        {
                            row[i].Cells[col + 1].Format.Border.Top = borderLine;
                        }
                    }

                    row[i].Cells[col].Format.Border.Right = borderLine;
                }
            }

            if (dpe != null)
            {
                var department = dpe.ContractDepartment.WorkArea.Department;
                var dienstplaneintragSchichten = new DienstplaneintragSchichten(persoContract, dpe, department, layout, namedShifts, dayOfLabeler, dutyRosterStyleManager);

                // A day without working time but with a single shift type is printed as an absence
                // spread over all shift columns. This applies only with several shift columns and
                // when the department does not keep shift notes separate.
                if (layout.ShiftCols > 1 && !dpe.HasArbeitszeit() && dpe.HasSingleAzTyp() && !department.SeparateShiftNotes)
                {
                    //Abwesenheiten werden ohne Zeiten, aber breit über die gesamte Zeile gedruckt
                    SetMultiColumnAbsence(row, row2, col, dpe, buildParameters, dienstplaneintragSchichten, layout);
                }
                else if (layout.ShiftRows == 1)
                {
                    SetSingleShiftRowData(row, row2, col, buildParameters, layout, dienstplaneintragSchichten);
                }
                else
                {
                    SetMultiShiftRowData(row, row2, col, buildParameters, layout, dienstplaneintragSchichten);
                }

                // Holiday or balance info is appended to the first shift cell after the shift
                // text, so it must run after the shift setters.
                if (layout.PrintHolidayBalanceDates)
                {
                    AddHolidayBalanceDates(row, col, dpe, holidayBalanceService, buildParameters);
                }
            }

            // The working-time column is the last column of the day block. It shows hours
            // converted from minutes, spans all shift rows, and is bordered against the cell to
            // its left. An empty day shows 0.0 and is still coloured by the rule for 0 minutes.
            if (layout.ColumnWidthWorkingTime > 0)
            {
                var colIndex = col + buildParameters.NumColumnsPerDay - 1;
                row[0].Cells[colIndex].Format.Font = layout.FontAZ;
                row[0].Cells[colIndex].Format.HorizontalAlignment = HAlign.Right;
                row[0].Cells[colIndex].FormatString = NumberFormat;
                var workingTime = dpe == null ? 0 : dpe.TotalWorkingMinutes;
                row[0].Cells[colIndex].Value = workingTime.MinutesToHour();
                SetColorByWorkingTime(row[0].Cells[colIndex], workingTime, layout);

                for (int i = 0; i < layout.ShiftRows; i++)
                {
                    row[i].Cells[colIndex].Format.Border.Left = new TsBorderLine()
                    {
                        BorderStyle = layout.TableLayoutSettings.VerticalDayBorderStyle,
                        Width = layout.TableLayoutSettings.VerticalDayBorderWidth,
                        Color = Color.Black
                    };
                    row[i].Cells[colIndex - 1].Format.Border.Right = new TsBorderLine()
                    {
                        BorderStyle = layout.TableLayoutSettings.VerticalDayBorderStyle,
                        Width = layout.TableLayoutSettings.VerticalDayBorderWidth,
                        Color = Color.Black
                    };
                }

                row[0].Cells[colIndex].RowSpan = layout.ShiftRows;
                // The notes cell at col + ShiftCols - 1 is widened by one so the notes row also
                // covers the working-time column.
                if (row2 != null)
                {
                    row2.Cells[col + layout.ShiftCols - 1].ColSpan++;
                }
            }
        }

        /// <summary>
        /// Picks the last rule in list order whose FromMinutes is at most the working time. With
        /// rules listed as 0, 240 and 480, a 300-minute day matches 0 and 240 and takes 240. The
        /// cell format is reset before the rule's non-empty colours are applied.
        /// </summary>
        private static void SetColorByWorkingTime(CellElement cell, int workingTime, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layoutSettings)
        {
            // ReSharper disable PossibleNullReferenceException
            // ReSharper disable AssignNullToNotNullAttribute
            var rules = layoutSettings.TimeRangeColorRules;
            if (rules.Count <= 0)
            {
                return;
            }

            var timeRangeColorRule =  rules.LastOrDefault(n => workingTime >= n.FromMinutes);
            if (timeRangeColorRule != null)
            {
                cell.Format = cell.Format.Clone(Color.Empty);
                if (!timeRangeColorRule.BackColor.IsEmpty)
                {
                    cell.Format.BackColor = timeRangeColorRule.BackColor;
                }

                if (!timeRangeColorRule.ForeColor.IsEmpty)
                {
                    cell.Format.ForeColor = timeRangeColorRule.ForeColor;
                }
            }

            // ReSharper restore AssignNullToNotNullAttribute
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// Shift row i shows shift i+1; the first row uses Shift1Format and every later row
        /// Shift2Format. Notes go into the adjacent note column per row. Without that column, only
        /// the first shift's note goes into the notes row.
        /// </summary>
        private static void SetMultiShiftRowData(RowElement[] row, RowElement row2, int col, BuildParameters buildParameters, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, DienstplaneintragSchichten ds)
        {
            for (int i = 0; i < layout.ShiftRows; i++)
            {
                var shift = ds.GetSchicht(i + 1, !buildParameters.IsNoteInSeparateColumn);
                SetShift(row[i].Cells[col], shift, buildParameters, i == 0 ? layout.Shift1Format : layout.Shift2Format);
                if (buildParameters.IsNoteInSeparateColumn)
                {
                    row[i].Cells[col + 1].Text = GetNoteText(shift, layout, i == 0 ? layout.Note1Format : layout.Note2Format);
                    row[i].Cells[col + 1].Format.Font = layout.FontNotes;
                    row[i].Cells[col + 1].Format.HorizontalAlignment = layout.NoteAlignment;
                    SetNoteCellColor(row[i].Cells[col + 1], layout, shift);
                }
                else if (i == 0 && row2 != null)
                {
                    row2.Cells[col].Text = GetNoteText(shift, layout, layout.Note1Format);
                    row2.Cells[col].Format.Font = layout.FontNotes;
                    row2.Cells[col].Format.HorizontalAlignment = layout.NoteAlignment;
                    SetNoteCellColor(row2.Cells[col], layout, shift);
                }
            }
        }

        /// <summary>
        /// With change marking, the note colours replace the cell format, unless any department
        /// uses odd-row colours, in which case the cell is left as is. Without change marking, a
        /// NotesFontColor other than empty or white is applied first. Note colours then override it
        /// when UseNoteColors is set and colours are printed.
        /// </summary>
        private static void SetNoteCellColor(CellElement cell, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, Shift shift)
        {
            if (layout.MarkRosterChanges)
            {
                if (!shift.NoteColors.IsEmpty && !m_evenOdd)
                {
                    cell.Format = cell.Format.Clone(Color.Empty);                    
                    cell.Format.ForeColor = shift.NoteColors.ForeColor;
                    cell.Format.BackColor = shift.NoteColors.BackColor;
                }
            }
            else
            {
                if (!layout.NotesFontColor.ARGBEquals(Color.Empty))
                {
                    if (!layout.NotesFontColor.ARGBEquals(Color.White))
                    {
                        cell.Format = cell.Format.Clone(Color.Empty);
                        cell.Format.ForeColor = layout.NotesFontColor;
                    }
                }

                if (layout.UseNoteColors && !layout.PrintWithoutColors)
                {
                    if (!shift.NoteColors.IsEmpty)
                    {
                        cell.Format = cell.Format.Clone(Color.Empty);
                        cell.Format.ForeColor = shift.NoteColors.ForeColor;
                        cell.Format.BackColor = shift.NoteColors.BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// An empty format returns the raw note; otherwise the format is evaluated against the
        /// shift and layout.
        /// </summary>
        private static string GetNoteText(Shift shift, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings settings, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return shift.Note;
            }

            var zw = new ShiftConverter(new ShiftWithLayout(shift, settings));
            zw.MoveNext();
            return zw.EvaluateString(format);
        }

        /// <summary>
        /// Appends the holiday or balance text to the first shift cell with a space and recomputes
        /// the font from the combined text, so long combinations can shrink.
        /// </summary>
        private static void AddHolidayBalanceDates(RowElement[] row, int col, DutyDay MiscWorkingMinutes, HolidayBalanceService holidayBalanceService, BuildParameters buildParameters)
        {
            var text = holidayBalanceService.GetHolidayOrBalanceInfo(MiscWorkingMinutes);
            if (!string.IsNullOrEmpty(text))
            {
                row[0].Cells[col].Text = row[0].Cells[col].Text.Add(text, " ");
                row[0].Cells[col].Format.Font = SetFontSizeByTextLen(row[0].Cells[col].Text, buildParameters);
            }
        }

        /// <summary>
        /// Single-row layout: shift column i shows shift i+1, with its note directly below in the
        /// notes row when there is one.
        /// </summary>
        private static void SetSingleShiftRowData(RowElement[] row, RowElement row2, int col, BuildParameters buildParameters, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, DienstplaneintragSchichten ds)
        {
            for (int i = 0; i < layout.ShiftCols; i++)
            {
                var shift = ds.GetSchicht(i + 1, false);
                SetShift(row[0].Cells[col + i], shift, buildParameters, i == 0 ? layout.Shift1Format : layout.Shift2Format);
                if (row2 != null)
                {
                    row2.Cells[col + i].Text = GetNoteText(shift, layout, i == 0 ? layout.Note1Format : layout.Note2Format);
                    row2.Cells[col + i].Format.Font = layout.FontNotes;
                    row2.Cells[col + i].Format.HorizontalAlignment = layout.NoteAlignment;
                    SetNoteCellColor(row2.Cells[col + i], layout, shift);
                }
            }
        }

        /// <summary>
        /// Shows shift 2 when shift 1 is empty, otherwise shift 1, centred across all shift
        /// columns. Its note uses the matching note format and the layout's note colour, ignoring
        /// empty and white.
        /// </summary>
        private static void SetMultiColumnAbsence(RowElement[] row, RowElement row2, int col, DutyDay miscWorkingMinutes, BuildParameters buildParameters, DienstplaneintragSchichten ds, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            //Sonderbehandlung für abwesende Tage
            var zwShiftNr = miscWorkingMinutes.GetWorkShift(ts_Schicht.Shift1).IsEmpty ? 2 : 1;
            var shift = ds.GetSchicht(zwShiftNr, false);
            SetShift(row[0].Cells[col], shift, buildParameters, zwShiftNr - 1 == 0 ? layout.Shift1Format : layout.Shift2Format);
            row[0].Cells[col].ColSpan = layout.ShiftCols;
            row[0].Cells[col].Format.HorizontalAlignment = HAlign.Center;
            if (row2 != null)
            {
                row2.Cells[col].Text = GetNoteText(shift, layout, zwShiftNr - 1 == 0 ? layout.Note1Format : layout.Note2Format);
                row2.Cells[col].Format.Font = layout.FontNotes;
                row2.Cells[col].Format.HorizontalAlignment = layout.NoteAlignment;
                if (!layout.NotesFontColor.ARGBEquals(Color.Empty))
                {
                    if (!layout.NotesFontColor.ARGBEquals(Color.White))
                    {
                        row2.Cells[col].Format.ForeColor = layout.NotesFontColor;
                    }
                }
            }
        }

        /// <summary>
        /// Colour precedence: PrintWithoutColors returns the original unchanged. Otherwise
        /// non-empty department-specific colours win, then activity-type colours when coloured
        /// activities are enabled, then title colours when production colours are enabled. If none
        /// apply, the original is returned.
        /// </summary>
        private static BackAndForeColor GetActivityColors(BackAndForeColor original, [NotNull] ts_DataActivity activity, [CanBeNull] ts_DataActivityDepartmentData departmentActivityInformation, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings printLayout)
        {
            if(printLayout.PrintWithoutColors)
            {
                return original;
            }
            
            if (departmentActivityInformation != null)
            {
                if (!departmentActivityInformation.Colors.IsEmpty)
                {
                    return departmentActivityInformation.Colors;
                }
            }

            if (printLayout.PrintActivitiesColored)
            {
                if (!activity.ActivityType.Colors.IsEmpty)
                {
                    return activity.ActivityType.Colors;
                }
            }

            if (printLayout.PrintActivitiesByProductionColor)
            {
                if (!activity.ColorsTitle.IsEmpty)
                {
                    return activity.ColorsTitle;
                }
            }

            return original;
        }

        /// <summary>
        /// Formats one activity cell. Font style comes from the activity status and public flag,
        /// colours from GetActivityColors starting from white on black, and the text from the
        /// configured format.
        /// </summary>
        private static void SetAuff(CellElement cell, ts_DataActivity activity, SpielplanManager scheduleManager, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            var department = scheduleManager.Abteilung;
            // The department details are matched by department id and may be null, which
            // GetActivityColors and the text builders accept.
            var departmentActivityInformation = activity.DepartmentDetails.FirstOrDefault(n => n.DepartmentId == scheduleManager.Abteilung.DepartmentId);
            var activityStyle = ActivityService.GetFontStyleImp(activity.ActivityStatus, activity.ActivityType.IsPublic);
            if (activityStyle != FontStyle.Regular)
            {
                cell.Format.Font = new Font(layout.FontOfActivities, activityStyle);
            }
            else
            {
                cell.Format.Font = layout.FontOfActivities;
            }

            var colors = GetActivityColors(new BackAndForeColor(Color.White, Color.Black), activity, departmentActivityInformation, layout);
            if(!colors.IsEmpty)
            {
                cell.Format.SetColors(colors);
            }									

            var text = GetActivityText(activity, departmentActivityInformation, layout, department);
            // In sideways mode AppendActivitiesSection writes all rows of a stage into one table
            // row. Several activities on the same day therefore append to one cell, separated by
            // line breaks, and the text is rotated 90 degrees.
            if (layout.TurnDispoHorizontal)
            {
                cell.Text = cell.Text.Add(text, "\n");
                cell.TextAngle = 90;
            }
            else
            {
                cell.Text = text;
            }

            cell.IsTextWrapped = true;
        }

        /// <summary>
        /// Selects the activity header text by format mode. Printer setting uses the fixed
        /// composition, department setting uses the department's header cell format, and custom
        /// uses the layout format. An empty custom format gives an empty text, and an unknown mode
        /// throws.
        /// </summary>
        private static string GetActivityText(ts_DataActivity activity, [CanBeNull] ts_DataActivityDepartmentData departmentDetails, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, ts_DataDepartment department)
        {
            switch (layout.HeaderActivityFormatType)
            {
                case ActivityPrintFormatType.RosterPrinterSetting:
                    return GetDefaultActivityText(activity, departmentDetails, layout, department);

                case ActivityPrintFormatType.DepartmentSetting:
                    var format = GetDepartmentHeaderCellFormat(department);
                    return GetActivityTextUsingConverter(activity, departmentDetails, department, format);

                case ActivityPrintFormatType.CustomFormat:
                    if(string.IsNullOrEmpty(layout.HeaderActivityFormat))
                    {
                        return string.Empty;
                    }

                    return GetActivityTextUsingConverter(activity, departmentDetails, department, layout.HeaderActivityFormat);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Falls back to the shared default header cell format when the department defines none.
        /// </summary>
        private static string GetDepartmentHeaderCellFormat(ts_DataDepartment department)
        {
            if (!string.IsNullOrEmpty(department.HeaderCellFormat))
            {
                return department.HeaderCellFormat;
            }

            return ts_DataDepartment_C.GetDefaultDutyRosterHeaderCellFormat(false);
        }

        /// <summary>
        /// Joins times, type short name, ProbenNr and the department note. An external stage's name
        /// is added in brackets when guest stages are grouped. The separator, title and technical
        /// note follow, and then the qualification list when demand is shown in the header.
        /// </summary>
        private static string GetDefaultActivityText(ts_DataActivity activity, [CanBeNull] ts_DataActivityDepartmentData departmentDetails, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, ts_DataDepartment department)
        {
            string text = activity.Times(layout.TimeFormat);
            text = text.AddWithSpace(activity.ActivityType.ShortPrintName).AddWithSpace(activity.ProbenNr()).AddWithSpace(departmentDetails?.Note);
            if (department.DutyRosterHeaderSettings.GroupGuestPerformingStages)
            {
                if (activity.Stage.Locality == ts_DataLocation.ts_Locality.Extern)
                {
                    text = text.AddWithBrackets(activity.Stage.Name);
                }
            }

            text = text + layout.SeparatorSplit;
            text = (text + activity.TitleFormatted).AddWithSpace(activity.TechnicalNote);

            if (layout.ShowDemandInHeader)
            {
                var ztJob = new ts_DataTechnicalJob_C(ts_evt.aktConnection, activity);
                var converter = new RosterHeaderConverterData(activity, department, activity.Season,
                    activity.GetDepartmendDetails(department), ztJob);

                var convertedText = RosterHeaderConverter.GetQualifications(converter, new FieldConverterParameters
                {
                    Format = "[Qualifications]"
                });

                text = text.Add(convertedText, @"\n");
            }

            return text;
        }

        /// <summary>
        /// Evaluates the given format against the activity, department, season, department details
        /// and a technical job lookup for the activity.
        /// </summary>
        private static string GetActivityTextUsingConverter(ts_DataActivity activity, [CanBeNull] ts_DataActivityDepartmentData departmentDetails, ts_DataDepartment department, string format)
        {
            var ztJob = new ts_DataTechnicalJob_C(ts_evt.aktConnection, activity);
            var zw = new RosterHeaderConverter(new RosterHeaderConverterData(activity, department, activity.Season, departmentDetails, ztJob));
            zw.MoveNext();
            return zw.EvaluateString(format);
        }

        /// <summary>
        /// With ShrinkActivityFontSize set, any text longer than six characters gets FontZeiten at
        /// half size, so a 12-point font becomes 6 points for "08:00-16:00". Otherwise FontZeiten
        /// is returned unchanged.
        /// </summary>
        private static Font SetFontSizeByTextLen(string text, BuildParameters buildParameters)
        {
            var layoutSettings = buildParameters.LayoutSettings;
            if (buildParameters.LayoutSettings.ShrinkActivityFontSize && text.Length > 6)
            {
                return new Font(layoutSettings.FontZeiten.FontFamily, layoutSettings.FontZeiten.Size / 2, layoutSettings.FontZeiten.Style);
            }

            return layoutSettings.FontZeiten;
        }

        /// <summary>
        /// Writes one shift cell: size by text length, the shift's font style, colours unless
        /// printing without colours, alignment, then the raw or formatted text.
        /// </summary>
        private static void SetShift(CellElement cell, Shift shift, BuildParameters buildParameters, string format)
        {
            cell.Format.Font = SetFontSizeByTextLen(shift.Text, buildParameters);
            if (shift.FontStyle != FontStyle.Regular)
            {
                cell.Format.Font = new Font(cell.Format.Font, shift.FontStyle);
            }

            cell.IsTextWrapped = true;
            if (!buildParameters.LayoutSettings.PrintWithoutColors)
            {
                if (!shift.BackColor.IsEmptyColor())
                {
                    // The red, green and blue parts add up to 765 only for 255 each, so a pure
                    // white background is skipped and the cell keeps its row colour.
                    var col = shift.BackColor.R + shift.BackColor.B + shift.BackColor.G;
                    if (col != 765)
                    {
                        cell.Format.BackColor = shift.BackColor;
                    }
                }

                cell.Format.ForeColor = shift.ForeColor;
            }

            cell.Format.HorizontalAlignment = shift.Alignment;
            if (string.IsNullOrEmpty(format))
            {
                cell.Text = shift.Text;
            }
            else
            {
                var zw = new ShiftConverter(new ShiftWithLayout(shift, buildParameters.LayoutSettings));
                zw.MoveNext();
                cell.Text = zw.EvaluateString(format);
            }
        }

        /// <summary>
        /// Adds a caption row. Without attendance sums or a callback, the caption spans the whole
        /// row. Otherwise the caption sits in the name column, followed by blank first-section
        /// cells, one attendance text per day and blank last-section cells. All of them are framed
        /// with double top and bottom borders.
        /// </summary>
        private static void AppendAttendanceHeader(string text, [CanBeNull] Func<DateTime, string> getAttendanceCallBack, Color backgroundColor, TableElement table, BuildParameters buildParameters, Zeitraum period)
        {
            var layout = buildParameters.LayoutSettings;
            var row = table.AddNewRow();
            row.SetRowHeight(0, HeightRule.AtLeast);
            if (!layout.PrintAttendanceSum || getAttendanceCallBack == null)
            {
                var cell = row.Cells[0];
                cell.Text = text;
                cell.ColSpan = table.Cols.Count;
                cell.Format.Border.SetForAllDefault();
                cell.Format.Font = layout.FontSectionHeaders;
                cell.Format.BackColor = backgroundColor;
                return;
            }

            var i = 0;
            row.Cells[i].Text = text;
            row.Cells[i].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.Double;
            row.Cells[i].Format.Border.Left.Color = Color.Black;
            row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
            row.Cells[i].Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.Double;
            row.Cells[i].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Double;
            row.Cells[i].Format.Font = layout.FontSectionHeaders;
            row.Cells[i].Format.BackColor = backgroundColor;
            i++;

            //Spalten vor der Arbeitsbereichsbenennung
            var columns = layout.RosterPrintColumnSettingsFiltered;
            var firstColumnSetting = columns.Count(s => s.IsFirstSection);
            for (int k = 0; k < firstColumnSetting; k++)
            {
                // The double right border is drawn only on the cell that reaches the table's last
                // column, so the frame closes on whichever group ends the row.
                if (i == table.Cols.Count - 1)
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Double;
                    row.Cells[i].Format.Border.Right.Color = Color.Black;
                }
                else
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
                }

                row.Cells[i].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.None;
                row.Cells[i].Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.Double;
                row.Cells[i].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Double;
                row.Cells[i].Format.BackColor = backgroundColor;
                i++;
            }

            foreach (var d in period.Days)
            {
                row.Cells[i].ColSpan = buildParameters.NumColumnsPerDay;
                row.Cells[i].Text = getAttendanceCallBack(d);
                row.Cells[i].Format.HorizontalAlignment = HAlign.Center;
                row.Cells[i].Format.Font = layout.FontSectionHeaders;
                row.Cells[i].Format.BackColor = backgroundColor;
                // A day cell spanning two columns starting at 16 ends at 17; if 17 is the last
                // column index, that cell closes the frame.
                if (i + buildParameters.NumColumnsPerDay - 1 == table.Cols.Count - 1)
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Double;
                    row.Cells[i].Format.Border.Right.Color = Color.Black;
                }
                else
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
                }

                row.Cells[i].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.None;
                row.Cells[i].Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.Double;
                row.Cells[i].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Double;
                i += buildParameters.NumColumnsPerDay;
            }

            //Spalten nach dem Datum in denen die Summen gedruckt werden
            var lastColumnSetting = columns.Count(s => !s.IsFirstSection);
            for (int k = 0; k < lastColumnSetting; k++)
            {
                if (i == table.Cols.Count - 1)
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Double;
                    row.Cells[i].Format.Border.Right.Color = Color.Black;
                }
                else
                {
                    row.Cells[i].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
                }

                row.Cells[i].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.None;
                row.Cells[i].Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.Double;
                row.Cells[i].Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Double;
                row.Cells[i].Format.BackColor = backgroundColor;
                i++;
            }
        }

        /// <summary>
        /// Adds one block of rows per stage group, one row per activity line, or a single row when
        /// the dispo is turned sideways. The stage caption spans the block. Activity cells start
        /// after the name and first-section sum columns. Dividers separate activities within a
        /// stage and the stages themselves.
        /// </summary>
        private static void AppendActivitiesSection(SpielplanManager spManager, TableElement table, BuildParameters buildParameters)
        {
            var layoutSettings = buildParameters.LayoutSettings;
            var stageGroups = spManager.StageGroups;
            var turnDispoSideways = layoutSettings.TurnDispoHorizontal;
            //Die ersten Zeilen sind für die Datumsanzeige reserviert
            var actionOffset = 1 + layoutSettings.RosterPrintColumnSettingsFiltered.Count(s => s.IsFirstSection);
            for (int groupOffset = 0; groupOffset < stageGroups.Length; groupOffset++)
            {
                var stage = stageGroups[groupOffset];
                var zeile = spManager.GetSpielplanZeile(stage);
                var numRows = turnDispoSideways ? 1 : zeile.NumZeilen;
                var rows = table.AddNewRows(numRows);
                for (int i = 0; i < zeile.NumZeilen; i++)
                {
                    var row = turnDispoSideways ? rows[0] : rows[i];
                    if (layoutSettings.ActivityScheduleRowHeight < 0)
                    {
                        row.SetRowHeight(0, HeightRule.AtLeast);
                    }
                    else
                    {
                        row.SetRowHeight(layoutSettings.ActivityScheduleRowHeight, HeightRule.Exact);
                    }

                    row.Format.Border.SetForAll(layoutSettings.TableLayoutSettings.CellBorderStyle, Color.Black, layoutSettings.TableLayoutSettings.CellBorderWidth);
                    if (i == 0)
                    {
                        row.Cells[0].RowSpan = numRows;
                        row.Cells[0].Text = stage.Caption;
                        if (!layoutSettings.PrintWithoutColors)
                        {
                            row.Cells[0].Format.SetColors(stage[0].Colors);
                        }

                        row.Cells[0].Format.Font = layoutSettings.FontName;
                    }

                    //Setzen der Aktion
                    for (int dateOffset = 0; dateOffset < zeile.NumTage; dateOffset++)
                    {
                        //Termin holen
                        var activity = zeile.GetAuffuehrung(i, dateOffset);
                        //Setzen der Farbe und Schrift des Termins, wenn es Termin gibt 
                        var actionIndex = actionOffset + (buildParameters.NumColumnsPerDay * dateOffset);
                        row.Cells[actionIndex].ColSpan = buildParameters.NumColumnsPerDay;
                        if (activity != null)
                        {
                            SetAuff(row.Cells[actionIndex], activity, spManager, layoutSettings);
                        }

                        //Trenner zwischen Proben einer Bühne zeichnen
                        if (i > 0)
                        {
                            row.Cells[actionIndex].Format.Border.Top = new TsBorderLine
                                {BorderStyle = layoutSettings.TableLayoutSettings.ActivityDeviderBorderStyle, Color = Color.Black, Width = layoutSettings.TableLayoutSettings.ActivityDeviderWidth};
                        }

                        // Every group but the last gets an activity divider under each day cell;
                        // the last group's bottom edge comes from the stage divider below.
                        if (groupOffset < stageGroups.Length - 1)
                        {
                            row.Cells[actionIndex].Format.Border.Bottom = new TsBorderLine
                                {BorderStyle = layoutSettings.TableLayoutSettings.ActivityDeviderBorderStyle, Color = Color.Black, Width = layoutSettings.TableLayoutSettings.ActivityDeviderWidth};
                        }
                    }

                    //Setzen des Trenners zwischen zwei Bühnen
                    if (groupOffset > 0 && i == 0)
                    {
                        foreach (var cell in row.Cells)
                        {
                            cell.Format.Border.Top.BorderStyle = layoutSettings.TableLayoutSettings.StagesDeviderBorderStyle;
                            cell.Format.Border.Top.Color = Color.Black;
                            cell.Format.Border.Top.Width = layoutSettings.TableLayoutSettings.StagesDeviderWidth;
                        }
                    }

                    //Setzen des unteren Trenners
                    if (i == zeile.NumZeilen - 1)
                    {
                        foreach (var cell in row.Cells)
                        {
                            cell.Format.Border.Bottom.BorderStyle = layoutSettings.TableLayoutSettings.StagesDeviderBorderStyle;
                            cell.Format.Border.Bottom.Color = Color.Black;
                            cell.Format.Border.Bottom.Width = layoutSettings.TableLayoutSettings.StagesDeviderWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a table with one date header row and sets every column width in the same order
        /// GetNumCols counts. Each day adds ShiftCols columns, plus one note column when notes have
        /// their own column, plus one working-time column when its width is above zero. That sum
        /// must equal NumColumnsPerDay or later indices shift.
        /// </summary>
        private static TableElement InitializeTable(SectionElement section, BuildParameters buildParameters)
        {
            var colsCount = buildParameters.GetNumCols();
            var table = new TableElement(section.Doc, colsCount, 1);
            section.ChildElements.Add(table);
            table.ParentElement = section;
            var layoutSettings = buildParameters.LayoutSettings;
            table.Format.Border.SetForAll(layoutSettings.TableLayoutSettings.TableBorderStyle, Color.Black, layoutSettings.TableLayoutSettings.TableBorderWidth);

            var headerRow = table.Rows[0];
            headerRow.Format.Border.SetForAllDefault();
            if (layoutSettings.DateHeaderRowHeight < 0)
            {
                headerRow.SetRowHeight(0, HeightRule.AtLeast);
            }
            else
            {
                headerRow.SetRowHeight(layoutSettings.DateHeaderRowHeight, HeightRule.Exact);
            }

            var col = 0;
            table.Cols[col].ColWidth = layoutSettings.ColumnWidthName;
            col++;

            var columns = layoutSettings.RosterPrintColumnSettingsFiltered;
            var firstColumnSettings = columns.Where(s => s.IsFirstSection);

            foreach (var columnSetting in firstColumnSettings)
            {
                table.Cols[col].ColWidth = columnSetting.ColumnWidth;
                headerRow.Cells[col].Text = columnSetting.FormulaConfiguration?.Code;
                headerRow.Cells[col].Format.HorizontalAlignment = HAlign.Center;
                headerRow.Cells[col].Format.Font = layoutSettings.FontSumme;
                col++;
            }


            foreach (var day in buildParameters.Period.Days)
            {
                var cell = headerRow.Cells[col];
                cell.Text = string.Format(layoutSettings.HeaderDateFormat, day);
                cell.Format.HorizontalAlignment = HAlign.Center;
                cell.ColSpan = buildParameters.NumColumnsPerDay;
                cell.Format.Font = layoutSettings.FontDatum;
                cell.IsTextWrapped = true;
                // Holidays, and Sundays in month mode, get the holiday fore colour unless it is
                // empty, transparent or colours are off.
                if (ts_evt.BasicCache.IsHoliday(day) || (day.DayOfWeek == DayOfWeek.Sunday && layoutSettings.IsMonthPeriod))
                {
                    if(!layoutSettings.ForeColorHoliday.ARGBEquals(Color.Empty))
                    {
                        if(!layoutSettings.ForeColorHoliday.ARGBEquals(Color.Transparent) && !layoutSettings.PrintWithoutColors)
                        {
                            cell.Format.ForeColor = layoutSettings.ForeColorHoliday;
                        }
                    }					
                }

                for (int j = 0; j < layoutSettings.ShiftCols; j++)
                {
                    table.Cols[col].ColWidth = layoutSettings.ColumnWidthShift;
                    col++;
                }

                if (buildParameters.IsNoteInSeparateColumn)
                {
                    table.Cols[col].ColWidth = layoutSettings.ColumnWidthNote;
                    col++;
                }

                if (layoutSettings.ColumnWidthWorkingTime > 0)
                {
                    table.Cols[col].ColWidth = layoutSettings.ColumnWidthWorkingTime;
                    col++;
                }
            }

            var columnsLast = columns.Where(s => !s.IsFirstSection);
            foreach (var columnSetting in columnsLast)
            {
                table.Cols[col].ColWidth = columnSetting.ColumnWidth;
                headerRow.Cells[col].Text = columnSetting.FormulaConfiguration?.Code;
                headerRow.Cells[col].Format.HorizontalAlignment = HAlign.Center;
                headerRow.Cells[col].Format.Font = layoutSettings.FontSumme;
                col++;
            }

            return table;
        }

        /// <summary>
        /// Evaluates the layout's header text against the departments, period and entry type, and
        /// adds it either as a page header element or as plain text at the current position.
        /// </summary>
        private static void AppendDepartmentHeader(IList<ts_DataDepartment> departments, BuildParameters buildParameters, SectionElement section)
        {
            var period = buildParameters.Period;
            var printHeaderAsHeader = buildParameters.LayoutSettings.HeaderAsHeader;
            var returnToNewPage = !buildParameters.LayoutSettings.MultiSection;

            //Erzeugen des Headers für die Spalenkpfeinformation des Schichtplans über Datum, Mitarbeiter und Schichten hinweg
            var converter = new RosterModelConverter(new RosterModel {Departments = departments, Period = period, EntryType = buildParameters.DepartmentEntryType});
            converter.MoveNext();
            string text = converter.EvaluateString(buildParameters.LayoutSettings.HeaderText);
            var cell = new TextElement(section.Doc)
            {
                Format = {Font = buildParameters.LayoutSettings.FontOfHeaderText},
                Text = text
            };
            if (printHeaderAsHeader)
            {
                var header = new HeaderElement(section.Doc);
                header.Left.Add(cell);
                // In a section that already has content and is not multi-section, the header is
                // added as part of a page break, so each period's header starts a new page.
                if (section.ChildElements.Count > 0 & returnToNewPage)
                {
                    section.ChildElements.Add(new PageBreakElement(section.Doc, true, header));
                }
                else
                {
                    section.ChildElements.Add(header);
                }
            }
            else
            {             
                section.ChildElements.Add(cell);
            }
        }

        /// <summary>
        /// Creates the document, applies an optional template with an empty mail-merge field
        /// converter, and sets margins, paper kind and orientation. A missing template is reported
        /// through the message service, and the document is built without it.
        /// </summary>
        private TsDocument InitializeDocument(BuildParameters buildParameters)
        {
            var layout = buildParameters.LayoutSettings;
            var doc = new TsDocument();
            if (layout.Template != null)
            {
                try
                {
                    doc.SetTemplate(m_dos, layout.Template);
                    doc.MailMergeOptions = new TsDocumentMailMergeOptions {FieldConverter = new EmptyConverter()};
                }
                catch (tsDataVorlagenException ex)
                {
                    Dependency.Resolve<IMessageService>().ShowError(Resources.RosterDocumentBuilder_TemplateNotFoundError, ex);
                }
            }

            doc.PageMargins.Bottom = layout.MarginBottom;
            doc.PageMargins.Top = layout.MarginTop;
            doc.PageMargins.Right = layout.MarginRight;
            doc.PageMargins.Left = layout.MarginLeft;
            doc.PaperKind = layout.PaperKind;
            doc.Landscape = layout.IsLandscape;
            return doc;
        }

        /// <summary>
        /// Adds a one-row footer table with the left, centre and right texts evaluated against the
        /// roster model. The footer copies the roster table's column widths. Returns without adding
        /// anything when all three texts are empty.
        /// </summary>
        private static void AppendFooter(ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, TableElement table, IList<ts_DataDepartment> departments, Zeitraum period, ts_DataRosterType buildParametersDepartmentEntryType, SectionElement section)
        {
            if (string.IsNullOrEmpty(layout.TextLeft) && string.IsNullOrEmpty(layout.TextCenter) && string.IsNullOrEmpty(layout.TextRight))
            {
                return;
            }

            var footerTable = new TableElement(table.Doc, table.Cols.Count);
            var colWidthLeft = table.Width / 3;
            var footerCells = new int[3, 2];
            var cellIndex = 0;
            double widthsum = 0;
            // Columns are split into three runs by width. A new run starts at the first column
            // reached after the running sum is already at least a third of the table width. With
            // width 300 and columns of 40, the first run takes three columns (120) and the fourth
            // column starts the next. Row 0 of footerCells holds each run's start index, row 1 its
            // column count.
            for (int i = 0; i < footerTable.Cols.Count; i++)
            {
                if (widthsum >= colWidthLeft)
                {
                    widthsum = 0;
                    cellIndex++;
                    footerCells[cellIndex, 0] = i;
                }

                footerTable.Cols[i].ColWidth = table.Cols[i].ColWidth;
                widthsum += table.Cols[i].ColWidth;
                footerCells[cellIndex, 1]++;
            }

            var converter = new RosterModelConverter(new RosterModel { Departments = departments, Period = period, EntryType = buildParametersDepartmentEntryType });
            converter.MoveNext();
            var rowFooter = footerTable.AddNewRow();
            var cellLeft = rowFooter.Cells[footerCells[0, 0]];
            cellLeft.Format.HorizontalAlignment = HAlign.Left;
            cellLeft.Format.Font = new Font(layout.FontFamilyName, 11, FontStyle.Bold);
            cellLeft.Text = converter.EvaluateString(layout.TextLeft);
            cellLeft.ColSpan = footerCells[0, 1];
            var cellCenter = rowFooter.Cells[footerCells[1, 0]];
            cellCenter.Format.HorizontalAlignment = HAlign.Center;
            cellCenter.Format.Font = new Font(layout.FontFamilyName, 11, FontStyle.Bold);
            cellCenter.Text = converter.EvaluateString(layout.TextCenter);
            cellCenter.ColSpan = footerCells[1, 1];
            var cellRight = rowFooter.Cells[footerCells[2, 0]];
            cellRight.Format.HorizontalAlignment = HAlign.Right;
            cellRight.Format.Font = new Font(layout.FontFamilyName, 11, FontStyle.Bold);
            cellRight.Text = converter.EvaluateString(layout.TextRight);
            cellRight.ColSpan = footerCells[2, 1];
            section.ChildElements.Add(footerTable);
        }

        public partial class BuildParameters
        {
            /// <summary>
            /// Department whose activities, notes and header data are loaded; per-department
            /// sections may replace it.
            /// </summary>
            public ts_DataDepartment ReferenceDepartment
            {
                get;
            }
            public bool SeparateShiftNotes { get; }
            public ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings LayoutSettings { get; }
            public bool IsMonthPeriod { get; }
            public bool IsNoteInSeparateColumn { get; }
            public ts_DataRosterType DepartmentEntryType { get; }
            public int NumSumColumns { get; }
            public int NumColumnsPerDay { get; }

            /// <summary>
            /// Total columns: name, all sum columns and each day's block. Seven days, three sums
            /// and two columns per day give 1 + 3 + 14 = 18.
            /// </summary>
            public int GetNumCols()
            {
                return 1 + NumSumColumns + (Period.NumDays * NumColumnsPerDay);            
            }

            /// <summary>
            /// Settable because CreateDocument reuses one instance and assigns the current period
            /// before building each one.
            /// </summary>
            public Zeitraum Period { get; set; }
            public RosterDocumentBuilderConfiguration Configuration { get; set; }
        }
    }
}
