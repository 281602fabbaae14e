/*
 * Renders appointments into a printable month-calendar document and exports them to iCalendar
 * files. OutputMonthCalender stores the subject format and time display mode in fields, then
 * builds a landscape A4 TsDocument. That document has a page header followed by one week-grid
 * table, either for the whole period or for each month slice from BlaIterator with a page break
 * after each. Each table is widened to whole weeks, and appointments for that widened range come
 * from the caller's load function. Every day cell gets a date header plus one coloured text line
 * per matching appointment, whose text comes from FormatText subscribers or a default format
 * string. The class also maps status to font styles and looks up groupings by id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalbeno.Framework.Document;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;
using Jalbeno.Core.Calendar;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core
{
    public class AppointmentService : IAppointmentService
    {
        /// <summary>
        /// Every cell format is built in the constructor from m_defaultFormat; each alternate
        /// variant differs from its base by the AlternateBackColorPrint back colour and is used to
        /// shade alternating months in the grid.
        /// </summary>
        private readonly TsFormat m_defaultFormat;
        private readonly TsFormat m_cellHeaderCellFormat;
        private readonly TsFormat m_alternateCellHeaderCellFormat;
        private readonly TsFormat m_tableHeaderCellFormat;
        private readonly TsFormat m_rowHeaderCellFormat;
        private readonly TsFormat m_contentCellFormat;
        private readonly TsFormat m_alternateContentCellFormat;
        private readonly TsFormat m_pageHeaderFormat;
        private readonly TsFormat m_holidayFormat;
        private readonly IColorService m_colorService;
        private readonly IDictionary<string, IAppointmentGrouping> m_groupings;
        /// <summary>
        /// m_showTimes and m_subjectDefaultFormat are set by OutputMonthCalender and read while
        /// cells are filled; the export and grouping methods do not use them.
        /// </summary>
        private ShowTimes m_showTimes;
        private string m_subjectDefaultFormat;
        private readonly IMessageService m_messageService;
        /// <summary>
        /// The page is A4 landscape; RowHeaderColumnWidth and TableHeaderRowHeight are subtracted
        /// from GetEffictivePaperSize's result when sizing cells, so they are taken in the same
        /// unit.
        /// </summary>
        const PaperKind CalenderPaperKind = PaperKind.A4;
        const bool Landscape = true;
        const double RowHeaderColumnWidth = 5.0;
        const double TableHeaderRowHeight = 5.0;

        /// <summary>
        /// Raised for each appointment text in a month calendar; a subscriber must set
        /// FormatedString itself, because the default format is then not applied.
        /// </summary>
        public event EventHandler<FormatStringEventArgs> FormatText;

        public AppointmentService(IColorService colorService, IEnumerable<IAppointmentGrouping> groupings, IMessageService messageService)
        {
            m_colorService = colorService;
            // Keyed by AppointmentGroupingId; ToDictionary throws ArgumentException if two
            // groupings share an id.
            m_groupings = groupings.ToDictionary(g => g.AppointmentGroupingId);
            m_messageService = messageService;

            var tableRowColor = m_colorService.GetSystemColor(SystemColorType.AlternateBackColorPrint);

            m_defaultFormat = new TsFormat();
            // Every other format starts as a Clone of this one: 8 pt text with default borders on
            // all sides. Holidays then use 6 pt, day and table headers 10 pt bold, and the page
            // header 16 pt.
            m_defaultFormat.Font = new Font(m_defaultFormat.Font.FontFamily, 8);
            m_defaultFormat.Border.SetForAllDefault();

            m_holidayFormat = (TsFormat)m_defaultFormat.Clone();
            m_holidayFormat.Font = new Font(m_holidayFormat.Font.FontFamily, 6);

            m_cellHeaderCellFormat = (TsFormat)m_defaultFormat.Clone();
            m_cellHeaderCellFormat.Font = new Font(m_cellHeaderCellFormat.Font.FontFamily, 10, FontStyle.Bold);
            m_alternateCellHeaderCellFormat = (TsFormat)m_cellHeaderCellFormat.Clone();
            m_alternateCellHeaderCellFormat.BackColor = tableRowColor;

            m_tableHeaderCellFormat = (TsFormat)m_defaultFormat.Clone();
            m_tableHeaderCellFormat.HorizontalAlignment = HAlign.Center;
            m_tableHeaderCellFormat.Font = new Font(m_cellHeaderCellFormat.Font.FontFamily, 10, FontStyle.Bold);
            m_rowHeaderCellFormat = (TsFormat)m_defaultFormat.Clone();
            m_rowHeaderCellFormat.HorizontalAlignment = HAlign.Center;
            m_rowHeaderCellFormat.VerticalAlignment = VAlign.Center;

            m_contentCellFormat = (TsFormat)m_defaultFormat.Clone();
            m_alternateContentCellFormat = (TsFormat)m_contentCellFormat.Clone();
            m_alternateContentCellFormat.BackColor = tableRowColor;

            m_pageHeaderFormat = (TsFormat)m_defaultFormat.Clone();
            m_pageHeaderFormat.Font = new Font(m_pageHeaderFormat.Font.FontFamily, 16f);

        }

        private DayOfWeek FirstDayOfWeek
        {
            get
            {
                return CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            }
        }
        private DayOfWeek LastDayOfWeek
        {
            get
            {
                // Day before FirstDayOfWeek, wrapping around: Monday (1) gives (1+6)%7 = 0,
                // Sunday; Sunday (0) gives 6, Saturday.
                return (DayOfWeek)(((int)FirstDayOfWeek + 6) % 7);
            }
        }

        /// <summary>
        /// Cuts a period into consecutive slices, each clamped to the FirstDay and LastDay of the
        /// YearMonth of its start date; the next slice starts the day after the previous one ends.
        /// Only dates are used, so times of day are dropped. For 15 Jan to 10 Mar this yields 15–31
        /// Jan, 1–28 Feb (29 in a leap year) and 1–10 Mar.
        /// </summary>
        IEnumerable<Zeitraum> BlaIterator(Zeitraum period)
        {
            var start = period.Start.Date;
            var end = period.End.Date;
            DateTime? retStart = null;
            DateTime? retEnd = null;

            // The loop ends once a slice reaches the period end. The comparison uses the
            // date-only end, so an end with a time of day after midnight is still reached.
            while (retEnd == null || retEnd.Value < end)
            {
                var yearMonth = start.GetYearMonth();
                if (start > yearMonth.FirstDay)
                {
                    retStart = start;
                }
                else
                {
                    retStart = yearMonth.FirstDay;
                }
                if (end < yearMonth.LastDay)
                {
                    retEnd = end;
                }
                else
                {
                    retEnd = yearMonth.LastDay;
                }
                yield return new Zeitraum(retStart, retEnd);
                start = retEnd.Value.AddDays(1);
            }
        }

        /// <summary>
        /// The page header is added once for the whole period. With pageBreakeperMonth each slice
        /// gets its own table and a page break after it, the last slice included; because every
        /// table is widened to full weeks, days at slice edges can appear in two tables.
        /// </summary>
        private TsDocument CreateMonthCalendarView(Func<Zeitraum, IEnumerable<IAppointment>> loadFunction, DateTime printStart, DateTime printEnd, string header, bool pageBreakeperMonth)
        {
            var document = CreateNewDocument();

            // Cell sizes depend only on paper size and margins, so they are computed once and
            // shared by all tables of the document.
            var dayColumnWidth = GetMonthCalenderDataColumnWidth(document);
            var dayRowHeight = GetMonthCalenderDataRowHeight(document);

            var period = new Zeitraum(printStart, printEnd);

            CreateDocumentHeader(header, document, period);
            if (pageBreakeperMonth == true)
            {
                foreach (var peri in BlaIterator(period))
                {
                    document.Elements.Add(Maketable(loadFunction, peri.Start, peri.End, document, dayColumnWidth, dayRowHeight));
                    document.Elements.Add(new PageBreakElement(document, false, null));
                }
            }
            else
            {
                document.Elements.Add(Maketable(loadFunction, period.Start, period.End, document, dayColumnWidth, dayRowHeight));
            }
            return document;
        }

        private TsDocument CreateNewDocument()
        {

            // Each document gets the default footer plus the class's fixed paper kind and
            // orientation.
            var document = new TsDocument();
            document.SetDefaultFooter();
            document.PaperKind = CalenderPaperKind;
            document.Landscape = Landscape;
            return document;
        }

        private void CreateDocumentHeader(string header, TsDocument document, Zeitraum peri)
        {
            // The period is formatted into the MonthCalenderHeaderFormat resource; the caller's
            // header text is placed before it on the left side.
            var textElement = new TextElement(document, String.Format(Properties.Resources.MonthCalenderHeaderFormat, peri)) { Format = m_pageHeaderFormat };
            var headerTextElement = new TextElement(document, header) { Format = m_pageHeaderFormat };

            HeaderElement hEle = new HeaderElement(document);
            hEle.Left.Add(headerTextElement);
            hEle.Left.Add(textElement);
            document.Elements.Add(hEle);
        }

        /// <summary>
        /// CreateMonthCalenderTable moves printStart and printEnd by ref out to whole weeks, so the
        /// load function is asked for the widened range and days from neighbouring months in the
        /// grid also show appointments.
        /// </summary>
        private TableElement Maketable(Func<Zeitraum, IEnumerable<IAppointment>> loadFunction, DateTime printStart, DateTime printEnd, TsDocument document, double dayColumnWidth, double dayRowHeight)
        {
            var table = CreateMonthCalenderTable(document, ref printStart, ref printEnd, dayColumnWidth);
            List<IAppointment> appointments = loadFunction(new Zeitraum(printStart, printEnd)).ToList();
            // Uses the widened start: if the grid begins on a day other than the 1st, its first
            // cells belong to the previous month and start with the alternate formats. Example: 1
            // Mar 2023 is a Wednesday; with Monday as first weekday the grid starts on 27 Feb, 27
            // > 1, so 27–28 Feb are alternate and 1 Mar switches back.
            bool startAlternated = (printStart.Day > 1);
            FillMonthCalendarTable(table, appointments, printStart, startAlternated, dayRowHeight);
            return table;
        }

        /// <summary>
        /// Row 0 holds the weekday names and column 0 the week label, so both loops start at 1. The
        /// cell in week w, day d shows startDate plus 7(w−1) + d−1 days; week 2, day 3 is startDate
        /// + 9 days.
        /// </summary>
        private void FillMonthCalendarTable(TableElement table, IList<IAppointment> appointments, DateTime startDate, bool startAlternated, double dayRowHeight)
        {
            var monatsAufteilung = startDate.GetYearMonth();
            TsFormat cellFormat = m_contentCellFormat;
            TsFormat rowFormat = m_cellHeaderCellFormat;
            if (startAlternated == true)
            {
                cellFormat = m_alternateContentCellFormat;
                rowFormat = m_alternateCellHeaderCellFormat;
            }
            for (int weekLoopCount = 1; weekLoopCount < table.Rows.Count; weekLoopCount++)
            {
                CreateMonthCalenderRowHeader(table, startDate, weekLoopCount);
                table.Rows[weekLoopCount].SetRowHeight(dayRowHeight - RowHeaderColumnWidth, HeightRule.Exact);

                for (int dayLoopCount = 1; dayLoopCount <= 7; dayLoopCount++)
                {
                    DateTime cellDate = startDate.AddDays(7 * (weekLoopCount - 1) + dayLoopCount - 1);
                    CellElement cell = table.Rows[weekLoopCount].Cells[dayLoopCount];
                    CreateMonthCalenderCellHeader(cell, weekLoopCount, dayLoopCount, ref cellDate, rowFormat);
                    // Whenever a cell's YearMonth differs from the previous cell's, content and
                    // header formats toggle between plain and alternate, so adjacent months are
                    // shaded differently.
                    if (cellDate.GetYearMonth() != monatsAufteilung)
                    {
                        monatsAufteilung = cellDate.GetYearMonth();
                        if (cellFormat == m_contentCellFormat)
                        {
                            cellFormat = m_alternateContentCellFormat;
                            rowFormat = m_alternateCellHeaderCellFormat;
                        }
                        else
                        {
                            cellFormat = m_contentCellFormat;
                            rowFormat = m_cellHeaderCellFormat;
                        }
                    }
                    cell.Format = cellFormat;
                    // An appointment is listed in a day if it starts on that day, or ends after
                    // the day's date plus DispoTools.DayStartOffset and no later than the next
                    // midnight, or starts before the day and ends after it. One appointment can
                    // therefore appear in several cells; each cell lists them by start.
                    foreach (var appointment in appointments.Where(a => (a.Start < cellDate.Date.AddDays(1) && a.Start >= cellDate.Date)
                                                                     || (a.End > cellDate.Date.Add(DispoTools.DayStartOffset) && a.End <= cellDate.Date.AddDays(1))
                                                                     || (a.Start < cellDate.Date && a.End > cellDate.AddDays(1)))
                                                            .OrderBy(a => a.Start))
                    {
                        TextElement element = CreateMonthCalenderCellTextElement(cell.Doc, appointment, cellDate);
                        cell.ChildElements.Add(element);
                    }
                }
            }
        }

        private void CreateMonthCalenderCellHeader(CellElement cell, int week, int day, ref DateTime cellDate, TsFormat cellHeaderFormat)
        {
            TextElement holidayTextElement = new TextElement(cell.Doc) { IsLine = false, Format = m_holidayFormat };
            TextElement textElement = new TextElement(cell.Doc) { IsLine = false, Format = cellHeaderFormat };

            // The header text begins with a tab, so the date lands at this right-aligned tab stop
            // at 35.
            cell.Tabstops.Add(new Tabstop(35, TabstopAlignment.Right, FillCharacter.None));
            if (DataClasses.Global.ts_evt.BasicCache.IsHoliday(cellDate) == true)
            {
                // The holiday name comes in parentheses from the global BasicCache; on other days
                // the element stays empty but is still added to the cell.
                holidayTextElement.Text = string.Format("({0})", DataClasses.Global.ts_evt.BasicCache.GetHoliday(cellDate).Name);
            }
            var cellText = "\t";
            // The 1st of a month shows the culture's month/day pattern ("M") to mark the month
            // change; other days show the two-digit day.
            if (cellDate.Day == 1)
            {
                cellText = cellText.AddWithSpace(cellDate.ToString("M"));
            }
            else
            {
                cellText = cellText.AddWithSpace(cellDate.ToString("dd"));
            }
            textElement.Text = cellText;

            cell.ChildElements.Add(holidayTextElement);
            cell.ChildElements.Add(textElement);
            cell.Format = cellHeaderFormat;
        }

        private void CreateMonthCalenderRowHeader(TableElement table, DateTime startDate, int week)
        {
            var cell = table.Rows[week].Cells[0];
            // The label is the calendar week of the date in the row's first day column, which
            // follows the culture's FirstDayOfWeek.
            string text = string.Format(
                Properties.Resources.AppointmentService_CalendarWeek,
                startDate.AddDays(7 * (week - 1)).GetKWfromDate());
            cell.Text = text;
            cell.TextAngle = 0;
            cell.Format = m_rowHeaderCellFormat;
        }

        private TextElement CreateMonthCalenderCellTextElement(TsDocument parent, IAppointment appointment, DateTime referenceDate)
        {

            var times = string.Empty;
            // Personnel status entries produce their own times text for the reference date unless
            // times are turned off; all other cases, including ShowTimes.Nothing, go through
            // ts_DateTime.GetTimes.
            if (m_showTimes != ShowTimes.Nothing && appointment is ts_DataPersStatus persStatus)
            {
                times = persStatus.GetTimesOnReferenceDate(Date.FromDateTime(referenceDate));
            }
            else
            {
                times = ts_DateTime.GetTimes(appointment, m_showTimes, referenceDate);
            }
            // Colours and font style below are set on this element's Clone of m_contentCellFormat,
            // not on the field itself.
            var textElement = new TextElement(parent, times + " " + GetFormatedString(appointment))
            {
                Format = (TsFormat)m_contentCellFormat.Clone()
            };
            textElement.Format.BackColor = tsColorExtensions.GetOpaqueColorIfNotEmpty(appointment.Colors.BackColor);
            textElement.Format.ForeColor = tsColorExtensions.GetOpaqueColorIfNotEmpty(appointment.Colors.ForeColor);
            // Keeps the cloned font's family and size and replaces only its style with the
            // status-based style from GetAppointmentFontStyle.
            textElement.Format.Font = new Font(textElement.Format.Font, GetAppointmentFontStyle(appointment));
            return textElement;
        }

        /// <summary>
        /// The result comes from OnFormatString: either what a FormatText subscriber wrote into the
        /// args, or the appointment's ToString with m_subjectDefaultFormat.
        /// </summary>
        private string GetFormatedString(IAppointment appointment)
        {
            var eventArgs = new FormatStringEventArgs { Appointment = appointment };
            OnFormatString(eventArgs);

            return eventArgs.FormatedString;
        }

        /// <summary>
        /// Widens the range by ref to whole weeks and builds an 8-column table: column 0 holds week
        /// labels, columns 1–7 the days. Rows are one header row plus GetOverlapWeeks of the
        /// widened period, with at least one data row.
        /// </summary>
        private TableElement CreateMonthCalenderTable(TsDocument document, ref DateTime minDate, ref DateTime maxDate, double dayColumnWidth)
        {

            if (minDate.DayOfWeek != FirstDayOfWeek)
            {
                // The start is only moved when it is not already on the first weekday;
                // GetLastWeekday(FirstDayOfWeek) supplies the new start, and
                // GetNextWeekday(LastDayOfWeek) likewise supplies the new end below.
                minDate = minDate.GetLastWeekday(FirstDayOfWeek);
            }

            if (maxDate.DayOfWeek != LastDayOfWeek)
            {
                maxDate = maxDate.GetNextWeekday(LastDayOfWeek);
            }

            var period = new Zeitraum(minDate, maxDate);
            var overlapWeeks = period.GetOverlapWeeks();
            if (overlapWeeks < 1)
            {
                overlapWeeks = 1;
            }
            var table = new TableElement(document, 8, overlapWeeks + 1)
            {
                DefaultColWidth = dayColumnWidth
            };
            // Column 0 keeps the fixed week-label width, while DefaultColWidth applies to the
            // seven day columns.
            table.Cols[0].ColWidth = RowHeaderColumnWidth;
            table.Rows[0].SetRowHeight(TableHeaderRowHeight, HeightRule.AtLeast);

            table.Format.Border.SetForAllDefault();

            CreateMonthCalenderTableHeader(table);
            return table;
        }

        private void CreateMonthCalenderTableHeader(TableElement table)
        {
            RowElement headerRow = table.Rows[0];
            headerRow.Format = m_tableHeaderCellFormat;
            int columnIndex = 1;
            // The two loops rotate the culture's DayNames so that column 1 is FirstDayOfWeek: with
            // Monday (1) the first loop writes Monday–Saturday into columns 1–6 and the second
            // writes Sunday into column 7.
            for (int loopCount = (int)FirstDayOfWeek; loopCount < 7; loopCount++)
            {
                headerRow.Cells[columnIndex].Text = CultureInfo.CurrentCulture.DateTimeFormat.DayNames[loopCount];
                columnIndex++;
            }
            for (int loopCount = 0; loopCount < (int)FirstDayOfWeek; loopCount++)
            {
                headerRow.Cells[columnIndex].Text = CultureInfo.CurrentCulture.DateTimeFormat.DayNames[loopCount];
                columnIndex++;
            }
            table.HeaderRowCount = 1;
        }

        private static double GetMonthCalenderDataColumnWidth(TsDocument document)
        {
            var effPaperSize = GetEffictivePaperSize(document);
            // Paper width less the week-label column, split evenly over the seven days.
            return (effPaperSize.Width - RowHeaderColumnWidth) / 7;
        }

        private static double GetMonthCalenderDataRowHeight(TsDocument document)
        {
            var effPaperSize = GetEffictivePaperSize(document);
            // Height is always split into six week rows, even when a table has fewer or more rows.
            return (effPaperSize.Height - TableHeaderRowHeight) / 6;
        }

        /// <summary>
        /// PaperSize measures in hundredths of an inch; width and height are swapped for landscape,
        /// then converted with HundredthsOfInchToMillimeters and truncated to whole numbers before
        /// the margins are subtracted.
        /// </summary>
        private static PaperSize GetEffictivePaperSize(TsDocument document)
        {
            var paperSize = ts_Convert.GetPaperSizeByPaperKind(document.PaperKind);
            PaperSize returnSize = new PaperSize(string.Empty, paperSize.Width, paperSize.Height);
            if (document.Landscape == true)
            {
                int tempValue = paperSize.Height;
                returnSize.Height = paperSize.Width;
                returnSize.Width = tempValue;
            }
            returnSize.Width = (int)ts_Convert.HundredthsOfInchToMillimeters(returnSize.Width);
            returnSize.Height = (int)ts_Convert.HundredthsOfInchToMillimeters(returnSize.Height);

            returnSize.Width = returnSize.Width - (int)document.PageMargins.Bottom - (int)document.PageMargins.Top;
            returnSize.Height = returnSize.Height - (int)document.PageMargins.Left - (int)document.PageMargins.Right - (int)RowHeaderColumnWidth;
            return returnSize;
        }

        /// <summary>
        /// Writes the appointments as an iCalendar file; the extension is replaced or added, so
        /// "plan.txt" becomes "plan.ics". Entries whose exact runtime type is PossibleCastDate are
        /// dropped (subclasses are kept), and the rest are sorted by Start.
        /// </summary>
        public void OutputToOutlook(IEnumerable<IAppointment> appointments, string filename, BusyState transparency, string calendarName = null)
        {
            var file = Path.ChangeExtension(filename, "ics");

            var events = appointments.Where(a => a.GetType() != typeof(Jalbeno.DataClasses.Dispo.PossibleCastDate))
                .OrderBy(a => a.Start)
                .Select(a => new AppointmentCalendarEventData(a, null, null)).ToList();

            var calendarCreationParameters = new CalendarCreationParameters()
            {
                CalendarName = calendarName,
                CalendarEvents = events,
                Transparency = transparency
            };

            // Access denied and a missing directory are reported through the message service with
            // the file path and not rethrown; any other exception reaches the caller.
            try
            {
                using (var stream = File.Create(file))
                {
                    CalendarTools.ExportCalendarData(stream, calendarCreationParameters);
                }
            }
            catch (UnauthorizedAccessException)
            {
                m_messageService.ShowError(string.Format(Properties.Resources.AppointmentService_OutputToOutlook_UnauthorizedAccesMessage, file), null);
            }
            catch (DirectoryNotFoundException)
            {
                m_messageService.ShowError(string.Format(Properties.Resources.AppointmentService_OutputToOutlook_DirectoryNotFoundMessage, file), null);
            }
        }

        /// <summary>
        /// With a subscriber, the default format is not applied, so FormatedString stays as the
        /// handler left it. Without one, the appointment's ToString uses m_subjectDefaultFormat,
        /// which is only set by OutputMonthCalender.
        /// </summary>
        protected virtual void OnFormatString(FormatStringEventArgs e)
        {
            // Copied to a local so the null check and the invocation see the same delegate.
            var handler = FormatText;
            if (handler != null)
            {
                handler(this, e);
                return;
            }

            e.FormatedString = e.Appointment.ToString(m_subjectDefaultFormat, null);
        }

        /// <summary>
        /// Subject format and time mode are stored before building because cell rendering reads
        /// them from the fields; they stay set for later calls.
        /// </summary>
        public TsDocument OutputMonthCalender(AppointmentMonthCalenderSettings settings)
        {
            m_subjectDefaultFormat = settings.AppointmentSubjectFormat;
            m_showTimes = settings.ShowTimes;
            return CreateMonthCalendarView(settings.LoadFunction, settings.OutputPeriod.Start, settings.OutputPeriod.End, settings.Header, settings.PageBreakPerMonth);
        }

        /// <summary>
        /// Same export as the overload above, but without Transparency and without exception
        /// handling, so file errors reach the caller.
        /// </summary>
        public void OutputToOutlook(IEnumerable<IAppointment> appointments, string filename, string calendarName = null)
        {
            var file = Path.ChangeExtension(filename, "ics");

            var events = appointments.Where(a => a.GetType() != typeof(Jalbeno.DataClasses.Dispo.PossibleCastDate))
                .OrderBy(a => a.Start)
                .Select(a => new AppointmentCalendarEventData(a, null, null)).ToList();

            var calendarCreationParameters = new CalendarCreationParameters()
            {
                CalendarName = calendarName,
                CalendarEvents = events,
            };

            using (var stream = File.Create(file))
            {
                CalendarTools.ExportCalendarData(stream, calendarCreationParameters);
            }
        }

        /// <summary>
        /// OnStreet is struck out, Absent italic, and every other status regular; highlighting adds
        /// Bold, so Absent plus highlight gives Italic | Bold.
        /// </summary>
        public static FontStyle GetFontStyleFromStatus(eAppStatus status, bool isAndHighlightPerformance = false)
        {
            var resultFontStyle = FontStyle.Regular;
            switch (status)
            {
                case eAppStatus.OnStreet:
                    resultFontStyle = FontStyle.Strikeout;
                    break;
                case eAppStatus.Absent:
                    resultFontStyle = FontStyle.Italic;
                    break;
                default:
                    break;
            }
            if (isAndHighlightPerformance == true)
            {
                resultFontStyle = resultFontStyle | FontStyle.Bold;
            }
            return resultFontStyle;
        }

        public FontStyle GetAppointmentFontStyle(IAppointment appointment)
        {
            return GetFontStyleFromStatus(appointment.AppStatus, appointment.Highlight);
        }

        public IEnumerable<IAppointmentGrouping> GetAppointmentGroupings()
        {
            return m_groupings.Values;
        }

        /// <summary>
        /// Sorts by the grouping's order key before grouping; GroupBy keeps first-occurrence order,
        /// so both groups and their members follow that sort.
        /// </summary>
        public IEnumerable<IGrouping<object, IAppointment>> GroupAppointments(IEnumerable<IAppointment> appointments, IAppointmentGrouping grouping)
        {
            appointments = appointments.OrderBy(grouping.GetOrderKey);
            return appointments.GroupBy(grouping.GetGroupKey);
        }

        /// <summary>
        /// Null or empty ids and unknown ids both give null rather than throwing.
        /// </summary>
        public IAppointmentGrouping GetAppointmentGrouping(string groupingId)
        {
            if (string.IsNullOrEmpty(groupingId))
            {
                return null;
            }

            IAppointmentGrouping appointmentGrouping;
            if (m_groupings.TryGetValue(groupingId, out appointmentGrouping))
            {
                return appointmentGrouping;
            }

            return null;
        }
    }
}
