/*
 * Builds the printable content of one roster cell for an employee's duty day, splitting the day
 * into early, late and night shifts according to the print layout. GetSchicht checks the cell
 * number against the layout and picks the shift whose style colours the cell through
 * GetShiftWithDutyStyleInformation. It then asks the style manager for colours and font, and fills
 * in text, note, included shifts and alignment for that cell. SetTimeFormat supplies the period
 * text, GetAlignmentFromTime the alignment, and GetDayOfLabelShift where the free-day label goes.
 * All state is set once in the constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;

namespace Jalbeno.Perso.Print
{
    internal class DienstplaneintragSchichten
    {
        /// <summary>
        /// Optional map from a period to a shift name; when null, SetTimeFormat always prints start
        /// and end times.
        /// </summary>
        [CanBeNull]
        private readonly IDictionary<Zeitraum, string> m_namedShifts;

        /// <summary>
        /// Optional; when null, absence text never gets the free-day label.
        /// </summary>
        [CanBeNull]
        private readonly DayOffLabeler m_dayOfLabeler;

        [NotNull]
        private readonly ts_DataContractDepartment m_persoContract;

        [NotNull]
        private readonly DutyDay m_dutyEntry;

        [NotNull]
        private readonly ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings m_layout;

        [NotNull]
        private readonly ts_DataDepartment m_department;

        private readonly IDutyRosterStyleManager m_dutyRosterStyleManager;

        public DienstplaneintragSchichten([NotNull] ts_DataContractDepartment persoContract, [NotNull] DutyDay dutyEntry, [NotNull] ts_DataDepartment department, [NotNull] ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, [CanBeNull] IDictionary<Zeitraum, string> namedShifts, [CanBeNull] DayOffLabeler dayOfLabeler, IDutyRosterStyleManager dutyRosterStyleManager)
        {
            m_persoContract = persoContract;
            m_dutyEntry = dutyEntry;
            m_department = department;
            m_layout = layout;
            m_namedShifts = namedShifts;
            m_dayOfLabeler = dayOfLabeler;
            m_dutyRosterStyleManager = dutyRosterStyleManager;
        }

        /// <summary>
        /// Cell numbers start at 1: cell 1 is early, cell 2 is late, and any higher cell is night.
        /// How many shifts a cell merges depends on ColsPerDay: with 2 columns, cell 1 holds early
        /// and cell 2 holds late plus night; with 3 columns, each cell holds one shift. Only cells
        /// 1 to 3 pass GetShiftWithDutyStyleInformation, so 0, negatives and values above 3 throw
        /// there.
        /// </summary>
        [NotNull]
        public Shift GetSchicht(int zelle, bool forceAllNotesInShiftOne)
        {
            // The upper bound depends on orientation: it is the column count normally, and the row
            // count when ShiftsInRows is set.
            if (!m_layout.ShiftsInRows && zelle > m_layout.ShiftCols) { throw new ArgumentOutOfRangeException($"Spalte: {zelle} Das Layout hat nur {m_layout.ColDay} Spalten"); }
            if (m_layout.ShiftsInRows && zelle > m_layout.ShiftRows) { throw new ArgumentOutOfRangeException($"Zeile: {zelle} Das Layout hat nur {m_layout.ShiftRows} VisibleColumns"); }

            var result = new Shift { ShiftEntry = m_dutyEntry };

            // In a one-column layout the styled shift can differ from the cell's own shift, so the
            // colours come from whichever shift actually has content.
            var shiftWithDutyStyleInformation = GetShiftWithDutyStyleInformation(zelle);
            var mainColors = m_dutyEntry.GetWorkShift(shiftWithDutyStyleInformation);

            var printColor = m_dutyRosterStyleManager.GetPrintColor(m_persoContract, m_layout, mainColors);
            var fontStyle = m_dutyRosterStyleManager.GetFontStyle(mainColors);
            var noteDisplayColor = m_dutyRosterStyleManager.GetNoteDisplayColor(m_persoContract, mainColors);

            result.BackColor = printColor.BackColor;
            result.ForeColor = printColor.ForeColor;
            result.FontStyle = fontStyle;
            result.NoteColors = noteDisplayColor;

            // Computed once so that the free-day label is attached to only one shift of the day,
            // the last free one found.
            var freeShift = GetDayOfLabelShift(m_dutyEntry);

            // The label is added only when free days are printed, the day is free, a labeler
            // exists, and this shift is the labelled one or no shift could be identified. For
            // example, with free early and late shifts only the late text gets the label.
            string GetAbsenceShiftText(IWorkShift workShift)
            {
                var absShiftText = m_layout.UseShiftName ? workShift.ShiftType.Name : workShift.ShiftType.PrintNameOrName;
                if (m_layout.PrintNumberOfFreeDays && m_dutyEntry.IsFree && m_dayOfLabeler != null && (!freeShift.HasValue|| freeShift.Value == workShift.Shift))
                {
                    absShiftText += " " + m_dayOfLabeler.GetLabel(m_dutyEntry);
                }
                return absShiftText;
            }

            var early = m_dutyEntry.GetWorkShift(ts_Schicht.Early);
            var late = m_dutyEntry.GetWorkShift(ts_Schicht.Late);
            var night = m_dutyEntry.GetWorkShift(ts_Schicht.Night);

            switch (zelle)
            {
                case 1:
                    result.Text = SetTimeFormat(early.Period);
                    // In multi-column layouts where only the first cell shows notes, or when
                    // forced, cell 1 carries the notes of all shifts joined by "/"; otherwise it
                    // starts with the early note.
                    result.Note = ((m_layout.IsOnlyShiftOneNoteVisible || forceAllNotesInShiftOne) && m_layout.ColsPerDay != 1) ? m_dutyEntry.GetShiftNotesSummary("/") : early.Note;
                    // With one column per day this cell stands for all three shifts, so the late
                    // and night times and notes are added here.
                    if (m_layout.ColsPerDay == 1)
                    {
                        result.Text = result.Text.Add(SetTimeFormat(late.Period), m_layout.SeparatorSplit);
                        result.Text = result.Text.Add(SetTimeFormat(night.Period), m_layout.SeparatorSplit);
                        result.Note = result.Note.Add(late.Note, m_layout.NoteSeparator);
                        result.Note = result.Note.Add(night.Note, m_layout.NoteSeparator);
                        result.IncludedShifts = new HashSet<ts_Schicht>(new[] { ts_Schicht.Early, ts_Schicht.Late, ts_Schicht.Night });
                    }

                    if (m_layout.ColsPerDay == 2)
                    {
                        result.IncludedShifts = new HashSet<ts_Schicht>( new[] { ts_Schicht.Early });
                    }

                    if (m_layout.ColsPerDay == 3)
                    {
                        result.IncludedShifts = new HashSet<ts_Schicht>(new[] { ts_Schicht.Early });
                    }

                    if (early.IsAbsenceType)
                    {
                        result.Text = result.Text.Add(GetAbsenceShiftText(early), m_layout.SeparatorSplit);
                    }

                    // With one row per employee the notes go into the cell text. Late and night
                    // notes join only in the one-column layout, and only when the department keeps
                    // shift notes separate.
                    if (m_layout.RowsPerEmployee == 1)
                    {
                        var text = String.Empty;
                        if (!String.IsNullOrEmpty(early.Note)) { text = text.Add(early.Note, m_layout.NoteSeparator); }
                        if (m_layout.ColsPerDay == 1 && m_department.SeparateShiftNotes)
                        {
                            if (!String.IsNullOrEmpty(late.Note)) { text = text.Add(late.Note, m_layout.NoteSeparator); }
                            if (!String.IsNullOrEmpty(night.Note)) { text = text.Add(night.Note, m_layout.NoteSeparator); }
                        }

                        result.Text = result.Text.Add(text, m_layout.SeparatorSplit);
                    }

                    // Late and night absence texts come after the notes, so one column reads:
                    // times, early absence, notes, late absence, night absence.
                    if (m_layout.ColsPerDay == 1)
                    {
                        if (late.IsAbsenceType)
                        {
                            result.Text = result.Text.Add(GetAbsenceShiftText(late), m_layout.SeparatorSplit);
                        }
                        if (night.IsAbsenceType)
                        {
                            result.Text = result.Text.Add(GetAbsenceShiftText(night), m_layout.SeparatorSplit);
                        }
                    }

                    // Alignment follows the first shift that has a start time, in the order early,
                    // late, night. With no start at all, GetAlignmentFromTime falls back to
                    // ShiftAligement.
                    if (m_layout.ShiftsInRows && m_layout.AutoShiftAlignment) { result.Alignment = early.Start.HasValue ? GetAlignmentFromTime(early.Start) : (late.Start.HasValue ? GetAlignmentFromTime(late.Start) : GetAlignmentFromTime(night.Start)); }
                    else if (m_layout.AutoShiftAlignment) { result.Alignment = early.Start.HasValue ? GetAlignmentFromTime(early.Start) : (late.Start.HasValue ? GetAlignmentFromTime(late.Start) : GetAlignmentFromTime(night.Start)); }
                    else { result.Alignment = m_layout.ShiftAligement; }

                    break;
                // Cell 2 also covers night in a two-column layout. Unlike cell 1, even the late
                // note enters the text only when SeparateShiftNotes is set.
                case 2:
                    result.Alignment = m_layout.ShiftAligement;
                    result.Text = result.Text = SetTimeFormat(late.Period);
                    result.Note = late.Note;

                    if (m_layout.ColsPerDay == 2)
                    {
                        result.Text = result.Text.Add(SetTimeFormat(night.Period), m_layout.SeparatorSplit);
                        result.Note = result.Note.Add(night.Note, m_layout.NoteSeparator);
                        result.IncludedShifts = new HashSet<ts_Schicht>(new[] { ts_Schicht.Late, ts_Schicht.Night });
                    }

                    if (m_layout.ColsPerDay == 3)
                    {
                        result.IncludedShifts = new HashSet<ts_Schicht>(new[] { ts_Schicht.Late });
                    }

                    if (late.IsAbsenceType)
                    {
                        result.Text = result.Text.Add(GetAbsenceShiftText(late), m_layout.SeparatorSplit);
                    }

                    if (m_layout.RowsPerEmployee == 1 && m_department.SeparateShiftNotes)
                    {
                        var text = String.Empty;
                        if (!String.IsNullOrEmpty(late.Note)) { text = text.Add(late.Note, m_layout.NoteSeparator); }
                        if (m_layout.ColsPerDay == 2 && !String.IsNullOrEmpty(night.Note)) { text = text.Add(night.Note, m_layout.NoteSeparator); }
                        result.Text = result.Text.Add(text, m_layout.SeparatorSplit);
                    }

                    if (m_layout.ColsPerDay == 2 && night.IsAbsenceType)
                    {
                        result.Text = result.Text.Add(GetAbsenceShiftText(night), m_layout.SeparatorSplit);
                    }

                    // Auto alignment overrides the layout alignment set at the top of this case.
                    if (m_layout.AutoShiftAlignment) { result.Alignment = GetAlignmentFromTime(late.Start); }

                    break;
                // Any cell beyond 2 shows the night shift alone.
                default:
                    result.Alignment = m_layout.ShiftAligement;
                    result.Text = SetTimeFormat(night.Period);
                    if (m_layout.RowsPerEmployee == 1 && m_department.SeparateShiftNotes && !String.IsNullOrEmpty(night.Note)) { result.Text = result.Text.Add(night.Note, m_layout.SeparatorSplit); }
                    result.IncludedShifts = new HashSet<ts_Schicht>(new[] { ts_Schicht.Night });
                    result.Note = night.Note;
                    if (night.IsAbsenceType)
                    {
                        result.Text = result.Text.Add(GetAbsenceShiftText(night), m_layout.SeparatorSplit);

                    }
                    if (m_layout.AutoShiftAlignment) { result.Alignment = GetAlignmentFromTime(night.Start); }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Chooses which shift's colours and font style a cell uses. Cells 2 and 3 map directly to
        /// late and night. In a multi-column layout cell 1 is early. In a one-column layout cell 1
        /// takes the first non-empty shift in the order early, late, night; failing that, the first
        /// of early or late with a back colour; otherwise early.
        /// </summary>
        private ts_Schicht GetShiftWithDutyStyleInformation(Int32 currentShiftCell)
        {
            switch (currentShiftCell)
            {
                case 1:
                    if (m_layout.ColsPerDay > 1 || !m_dutyEntry.GetWorkShift(ts_Schicht.Early).IsEmpty) { return ts_Schicht.Early; }
                    if (!m_dutyEntry.GetWorkShift(ts_Schicht.Late).IsEmpty) { return ts_Schicht.Late; }
                    if (!m_dutyEntry.GetWorkShift(ts_Schicht.Night).IsEmpty) { return ts_Schicht.Night; }
                    if (!m_dutyEntry.GetWorkShift(ts_Schicht.Early).ColorsRaw.BackColor.IsEmpty) { return ts_Schicht.Early; }
                    if (!m_dutyEntry.GetWorkShift(ts_Schicht.Late).ColorsRaw.BackColor.IsEmpty) { return ts_Schicht.Late; }
                    return ts_Schicht.Early;
                case 2:
                    return ts_Schicht.Late;
                case 3:
                    return ts_Schicht.Night;
                default:
                    throw new ArgumentOutOfRangeException(nameof(currentShiftCell));
            }
        }

        /// <summary>
        /// Finds the shift that carries the free-day label: the last shift whose time account is
        /// free, or failing that, the last one whose account formula the free-day account's
        /// FreeSettings list as counting free. Returns null for a null entry, when the free-day
        /// account or its FreeSettings are missing, or when no shift matches.
        /// </summary>
        [CanBeNull]
        public static ts_Schicht? GetDayOfLabelShift([CanBeNull] IDataDienstplanEintrag dutyEntry)
        {
            if (dutyEntry == null) { return null; }

            var shift = dutyEntry.WorkShifts.LastOrDefault(n => n.ShiftType != null && n.ShiftType.TimeAccount.IsFree);
            if (shift != null) { return shift.Shift; }

            var freeDays = ts_DataTimeAccount_C.GetFreeDay();
            if (freeDays == null) { return null; }
            if (!(freeDays.Settings is TimeAccountSettings.FreeSettings fs)) { return null; }

            shift = dutyEntry.WorkShifts.LastOrDefault(n => n.ShiftType != null && fs.FormulasCountAsFree.Contains(n.ShiftType.TimeAccount.Formula));
            if (shift == null) { return null; }
            return shift.Shift;
        }

        /// <summary>
        /// Without a time the layout alignment is used; otherwise the department's working-time
        /// settings pick the alignment for that time.
        /// </summary>
        private HAlign GetAlignmentFromTime(DateTime? time)
        {
            if (!time.HasValue) { return m_layout.ShiftAligement; }
            return m_department.DepartmentWorkingTimeSettings.GetBackAndColorByTime(time.Value).TextAlign;
        }

        /// <summary>
        /// Returns an empty string for a missing period. The named-shift key is rebuilt from the
        /// Time() values of start and end instead of using the period as is. Without a match the
        /// text is start, dash, end, each formatted with the layout's TimeFormat.
        /// </summary>
        [CanBeNull]
        private String SetTimeFormat(Zeitraum? period)
        {
            if (period.HasValue)
            {
                if (m_namedShifts != null)
                {
                    if (m_namedShifts.TryGetValue(new Zeitraum(period.Value.Start.Time(), period.Value.End.Time()), out var namedShift)) { return namedShift; }
                }
                return period.Value.Start.TimeFormat(m_layout.TimeFormat) + "-" + period.Value.End.TimeFormat(m_layout.TimeFormat);
            }
            return String.Empty;
        }

    }
}
