/*
 * Colours duty roster cells by comparing each shown shift with the same date in the row that the
 * injected IDutyRosterManager returns for the contract. Any difference yields RosterChangeColors,
 * and a match yields a default BackAndForeColor. Print colouring picks how much to compare from
 * the layout's columns per day: the whole day for one column, night versus the combined day and
 * late shift for two, and a single shift otherwise. GetChangeText renders the same comparison as
 * text, one line per changed shift or note, in night, day, late order.
 */
using System;
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan;

public class ComparerDutyRosterStyleManager : IDutyRosterStyleManager
{
    /// <summary>
    /// Source of the comparison rows; every lookup calls GetDutyRosterRow and indexes it by date,
    /// and the day found there may be null.
    /// </summary>
    private readonly IDutyRosterManager m_dutyRosterManager;
    /// <summary>
    /// Returned whenever a difference is found; settable so callers can replace the default
    /// Bisque/Red pair.
    /// </summary>
    public BackAndForeColor RosterChangeColors { get; set; } = new BackAndForeColor(Color.Bisque, Color.Red);

    public ComparerDutyRosterStyleManager(IDutyRosterManager dutyRosterManager) =>
        m_dutyRosterManager = dutyRosterManager;

    /// <summary>
    /// Comparison is shown only through colour, so the font never varies.
    /// </summary>
    public FontStyle GetFontStyle(IShift ws) => FontStyle.Regular;

    public BackAndForeColor GetPrintColor(
        ts_DataContractDepartment persoContract,
        ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout,
        IWorkShift ws
    )
    {
        // Only a concrete WorkShift with a DailyEntry supplies the whole day that cell-level
        // comparison needs; any other shift, or a column count other than 1 or 2, falls through to
        // the per-shift check at the end.
        if (ws is WorkShift
            {
                DailyEntry: not null and var entry
            })
        {
            switch (layout.ColsPerDay)
            {
                case 1:
                    return GetDisplayColorOneCell(persoContract, new DutyDay(entry));
                case 2:
                    // With two columns the second cell holds both day and late shift, so
                    // GetDisplayColorTwoCells compares those two together.
                    return GetDisplayColorTwoCells(persoContract, new DutyDay(entry), ws.Shift);
            }
        }

        return GetDisplayColor(persoContract, ws);
    }

    private static string? GetShiftCompareDetails(
        [CanBeNull] DutyDay? fromEntry,
        DutyDay toEntry,
        ts_Schicht shift
    )
    {
        // A missing earlier day compares as an empty display string, so any shift on the new day
        // counts as a change.
        var from = fromEntry == null
            ? string.Empty
            : fromEntry.GetWorkShift(shift).DisplayString;
        var to   = toEntry.GetWorkShift(shift).DisplayString;

        // An unchanged shift gives an empty string, not null.
        if (from == to)
        {
            return string.Empty;
        }

        // Empty sides are replaced by the shared resource text, so an added or removed shift still
        // shows something on that side.
        if (from == string.Empty)
        {
            from = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;
        }

        if (to == string.Empty)
        {
            to = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;
        }

        // The separator depends only on the target day's roster type id: 0 gives "->", any other
        // value gives "/".
        var arrow = toEntry.DutyRosterTypeId == 0
            ? "->"
            : "/";
        // Parts are joined with char 160, a non-breaking space; a change from "A" to "B" renders
        // as the shift name, a colon, then the from-type name, A, the separator, the to-type name
        // and B.
        return $"{shift.ConvertToString()}: {fromEntry?.DutyRosterTypes.Name ?? string.Empty}{(char)160}{from}{(char)160}{arrow}{(char)160}{toEntry.DutyRosterTypes.Name}{(char)160}{to}";
    }

    private string? GetShiftNoteCompareDetails(
        [CanBeNull] DutyDay? from,
        DutyDay to,
        ts_Schicht shift
    )
    {
        // With no earlier day fromNote is null, so it differs from any non-null toNote; not being
        // an empty string, it is not replaced by the resource text, and that side renders as
        // nothing.
        var fromNote = from?.GetWorkShift(shift).Note;
        var toNote   = to.GetWorkShift(shift).Note;

        if (fromNote == toNote)
        {
            return string.Empty;
        }

        if (fromNote == string.Empty)
        {
            fromNote = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;
        }

        if (toNote == string.Empty)
        {
            toNote = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;
        }

        var arrow = to.DutyRosterTypeId == 0
            ? "->"
            : "/";
        var t = Resources.ComparerDutyRosterStyleManager_GetCompare_Note_Text;
        return
            $"{shift.ConvertToString()}{(char)160}{t}: {from?.DutyRosterTypes.Name}{(char)160}{fromNote}{(char)160}{arrow}{(char)160}{to.DutyRosterTypes.Name}{(char)160}{toNote}";
    }

    public   string GetChangeText(ts_DataContractDepartment persoContract, DutyDay oentry)
    {
        // The indexer result may be null when the compared row has no entry for this date; both
        // helpers accept a null first day.
        var entry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[oentry.Date];
        // Six results are chained in fixed order: shift, then note, for night, day and late
        // service.
        return GetShiftCompareDetails(entry, oentry, ts_Schicht.Nachtdienst)
              .AddLine(GetShiftNoteCompareDetails(entry, oentry, ts_Schicht.Nachtdienst))
              .AddLine(GetShiftCompareDetails(entry, oentry, ts_Schicht.Tagdienst))
              .AddLine(GetShiftNoteCompareDetails(entry, oentry, ts_Schicht.Tagdienst))
              .AddLine(GetShiftCompareDetails(entry, oentry, ts_Schicht.Spaetdienst))
              .AddLine(GetShiftNoteCompareDetails(entry, oentry, ts_Schicht.Spaetdienst));
    }

    private BackAndForeColor GetDisplayColorOneCell(
        ts_DataContractDepartment persoContract,
        DutyDay entry
    )
    {
        // One cell shows the whole day, so a difference in any shift marks it.
        var oentry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[entry.Date];

        return !ComparePeriodAndShift(entry, oentry)
            ? RosterChangeColors
            : new BackAndForeColor();
    }

    public static bool ComparePeriodAndShift(
        DutyDay entry1,
        [CanBeNull] DutyDay entry2
    )
    {
        // Walks every ts_Schicht value and stops at the first mismatch; a null entry2 reaches the
        // shift's own ComparePeriodAndShift as a null shift.
        foreach (ts_Schicht shift in Enum.GetValues(typeof(ts_Schicht)))
        {
            var ws1 = entry1.GetWorkShift(shift);
            var ws2 = entry2?.GetWorkShift(shift);
            if (!ws1.ComparePeriodAndShift(ws2))
            {
                return false;
            }
        }

        return true;
    }

    private BackAndForeColor GetDisplayColorTwoCells(
        ts_DataContractDepartment persoContract,
        DutyDay entry1,
        ts_Schicht shift
    )
    {
        var entry2 = m_dutyRosterManager.GetDutyRosterRow(persoContract)[entry1.Date];
        // Night has its own cell, while day and late share the second, so either of them checks
        // both and that cell stays uncoloured only if both match.
        switch (shift)
        {
            case ts_Schicht.Nachtdienst:
                if (CompareEntryByShift(entry1, entry2, ts_Schicht.Nachtdienst))
                {
                    return new BackAndForeColor();
                }

                break;
            case ts_Schicht.Tagdienst:
            case ts_Schicht.Spaetdienst:
                if (CompareEntryByShift(entry1,     entry2, ts_Schicht.Tagdienst)
                 && CompareEntryByShift(entry1,     entry2, ts_Schicht.Spaetdienst))
                {
                    return new BackAndForeColor();
                }

                break;
            default:
                // Any other shift value has no cell in the two-column layout.
                throw new ArgumentOutOfRangeException(nameof(shift));
        }

        return RosterChangeColors;
    }

    private static bool CompareEntryByShift(
        DutyDay oentry1,
        [CanBeNull] DutyDay entry2,
        ts_Schicht shift
    ) => oentry1.GetWorkShift(shift).ComparePeriodAndShift(entry2?.GetWorkShift(shift));

    public BackAndForeColor GetDisplayColor(
        ts_DataContractDepartment persoContract,
        IWorkShift ws
    )
    {
        var row    = m_dutyRosterManager.GetDutyRosterRow(persoContract);
        // Only start, end and shift type are compared; note changes are coloured separately by
        // GetNoteDisplayColor.
        var entry2 = row[ws.Date.ToDateTime()]
                    ?.GetWorkShift(ws.Shift);
        if (ws.Start
         == entry2?.Start
         && ws.End
         == entry2?.End
         && ws.ShiftType
         == entry2?.ShiftType)
        {
            return new BackAndForeColor();
        }

        return RosterChangeColors;
    }

    public BackAndForeColor GetNoteDisplayColor(
        ts_DataContractDepartment persoContract,
        IWorkShift ws
    )
    {
        var entry2 = m_dutyRosterManager.GetDutyRosterRow(persoContract)[ws.Date.ToDateTime()]
                    ?.GetWorkShift(ws.Shift);
        var n1 = ws.Note;
        // A missing compared shift or note counts as an empty note, so an empty note against no
        // entry is treated as unchanged.
        var n2 = entry2?.Note ?? string.Empty;
        if (n1 == n2)
        {
            return new BackAndForeColor();
        }

        return RosterChangeColors;
    }
}
