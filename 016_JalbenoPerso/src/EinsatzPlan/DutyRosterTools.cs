/*
 * Static helpers for duty roster days: picking a status image for a day, copying a shift
 * template's default times, type, colours and notes into a day's shifts, packing a view period
 * into one byte and back, and counting break-adjusted working minutes. Both ApplyShift overloads
 * hand templates with several default periods to the private ApplyWorkingTimes. Both
 * GetOverlapsMinutes overloads start from GetBreaks and subtract break minutes from shift minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Calendar;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Mailing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
  public static class DutyRosterTools
  {
    /// <summary>
    /// Checks run in priority order: manual or non-calculated settings, then paid-off minutes, then
    /// no-break, then a pause corridor. Each branch returns its validated variant when the day is
    /// verified. The result is null only when no check matches and the day is unverified.
    /// </summary>
    [CanBeNull]
    public static System.Drawing.Image GetTimeImage(DutyDay entry)
    {
      if (!entry.CalculateTimes || entry.IsDayOffCountManual || entry.RegularWorkingTimeIsManual || !entry.CalculateHolidayCount)
        return entry.IsVerified ? ImageResources.ManualWithValidate : ImageResources.Manual;
      if (entry.PaidOffWorkingMinutes != 0)
        return entry.IsVerified ? ImageResources.EuroWithValidate : ImageResources.Euro;
      if (entry.HasNoBreak)
      {
        // Even with HasNoBreak set, a non-empty break list in the work break settings yields the
        // break image.
        if (entry.HasWorkBreakSettings)
          return entry.WorkBreakSettings.WorkBreaks.Count != 0 ? (entry.IsVerified ? ImageResources.BreakWithValidate : ImageResources.Break) : (entry.IsVerified ? ImageResources.NoBreakWithValidate : ImageResources.NoBreak);
        return entry.IsVerified ? ImageResources.NoBreakWithValidate : ImageResources.NoBreak;
      }
      if (entry.HasPauseCorridorSettings)
        return entry.IsVerified ? ImageResources.BreakWithValidate : ImageResources.Break;
      return entry.IsVerified ? ImageResources.Validate_9x12 : null;
    }

    /// <summary>
    /// Works on the single slot cl. A template with exactly one default period sets that slot's
    /// period, type, colours and Planned status. A template with several default periods rewrites
    /// all three slots through ApplyWorkingTimes. Without default times, only the slot's ShiftType
    /// changes.
    /// </summary>
    public static void ApplyShift(DutyDay dpe, ts_Schicht cl, ts_DataAZTypen shiftType)
    {
      IWorkShift workShift = dpe.GetWorkShift(cl);
      dpe.HasNoBreak = shiftType.NoPauseDefault;
      if (shiftType.HasDefaultWorkingTimes)
      {
        Zeitraum? defaultPeriod;
        if (shiftType.IsSingleArbeitszeit(out defaultPeriod))
        {
          workShift.ShiftType = shiftType.PlaningType;
          ((IShift) workShift).Period = defaultPeriod;
          workShift.ColorsRaw = shiftType.Colors;
          workShift.PlanningStatus = ts_DataDutyRoster.PlanningStatus.Planned;
          // An empty template note leaves any existing note untouched.
          if (string.IsNullOrEmpty(shiftType.Note))
            return;
          // The note stays on the chosen slot only if the department keeps separate shift notes or
          // the slot is the first one. Otherwise it is written to the first slot.
          if (dpe.ContractDepartment.WorkArea.Department.SeparateShiftNotes || cl == ts_Schicht.ts_S1)
            ((IShift) workShift).Note = shiftType.Note;
          else
            ((IShift) dpe.GetWorkShift(ts_Schicht.ts_S1)).Note = shiftType.Note;
        }
        else
          DutyRosterTools.ApplyWorkingTimes(dpe, shiftType);
      }
      else
        workShift.ShiftType = shiftType;
    }

    /// <summary>
    /// Without a slot, a template with default times goes through ApplyWorkingTimes. Otherwise the
    /// template goes on the first slot, which is marked Planned, and the second and third slots are
    /// cleared.
    /// </summary>
    public static void ApplyShift(DutyDay dpe, ts_DataAZTypen shiftType)
    {
      dpe.HasNoBreak = shiftType.NoPauseDefault;
      if (shiftType.HasDefaultWorkingTimes)
      {
        DutyRosterTools.ApplyWorkingTimes(dpe, shiftType);
      }
      else
      {
        IWorkShift workShift = dpe.GetWorkShift(ts_Schicht.ts_S1);
        workShift.ShiftType = shiftType;
        workShift.PlanningStatus = ts_DataDutyRoster.PlanningStatus.Planned;
        if (!string.IsNullOrEmpty(shiftType.Note))
          ((IShift) workShift).Note = shiftType.Note;
        dpe.GetWorkShift(ts_Schicht.ts_S2).ClearShift(true, false);
        dpe.GetWorkShift(ts_Schicht.ts_S3).ClearShift(true, false);
      }
    }

    private static void ApplyWorkingTimes(DutyDay dpe, ts_DataAZTypen shift)
    {
      // Slot i takes DefaultTimesi+1. A slot without a default period loses its colours, note,
      // type and period. Planning status is not changed here.
      for (int Zaehler = 0; Zaehler < 3; ++Zaehler)
      {
        Zeitraum? defaultPeriod = Zaehler == 0 ? shift.DefaultTimes1 : (Zaehler == 1 ? shift.DefaultTimes2 : shift.DefaultTimes3);
        IWorkShift ws = dpe.WorkShifts[Zaehler];
        if (defaultPeriod.HasValue)
        {
          ws.ShiftType = shift.PlaningType;
          ws.ColorsRaw = shift.Colors;
        }
        else
        {
          ws.ColorsRaw = new BackAndForeColor();
          ((IShift) ws).Note = string.Empty;
          ws.ShiftType = null;
        }
        ((IShift) ws).Period = defaultPeriod;
      }
      // The template note, if any, always lands on the first slot.
      if (string.IsNullOrEmpty(shift.Note))
        return;
      ((IShift) dpe.GetWorkShift(ts_Schicht.ts_S1)).Note = shift.Note;
    }

    public static DutyRosterViewPeriod ConvertByteToDutyRosterViewPeriod(byte days)
    {
      // The low six bits hold the length (0–63), 64 flags weeks and 128 flags months, with weeks
      // tested first. Example: 71 gives 71 & 63 = 7 with bit 64 set, so 7 weeks.
      byte len = (byte) ((int) days & 63);
      if (((int) days & 64) == 64)
        return DutyRosterViewPeriod.Create(len, DutyRosterViewPeriodUnit.Week);
      if (((int) days & 128) == 128)
        return DutyRosterViewPeriod.Create(len, DutyRosterViewPeriodUnit.Month);
      // With no unit bit, lengths up to 7 map to OneWeek and longer ones to FourWeeks.
      return len <= (byte) 7 ? DutyRosterViewPeriod.OneWeek : DutyRosterViewPeriod.FourWeeks;
    }

    public static byte ConvertDutyRosterViewPeriodToByte(DutyRosterViewPeriod period)
    {
      // This is the inverse of the decoder only when the unit's byte value sits in bits 64/128 and
      // the length is below 64.
      return (byte) ((uint) (byte) period.Unit | (uint) period.Length);
    }

    public static IEnumerable<ts_DataDutyRoster.BreakData> GetBreaks(
      IDataDienstplanEintrag entry)
    {
      // A day without working time yields no breaks.
      if (!entry.HasArbeitszeit())
        return Enumerable.Empty<ts_DataDutyRoster.BreakData>();
      // Cast shifts take precedence and any with null Breaks are skipped. Otherwise breaks come
      // from the work blocks.
      return entry.CastShift != null ? (entry.CastShift.Where<CastShift>(n => n.Breaks != null).SelectMany<CastShift, ts_DataDutyRoster.BreakData>(n => n.Breaks)) : entry.GetWorkBlocks().SelectMany<ts_DataDutyRoster.WorkTimeBlock, ts_DataDutyRoster.BreakData>(wtb => wtb.Breaks);
    }

    public static IEnumerable<ts_DataDutyRoster.BreakData> GetBreaks(
      IDutyRoster entry)
    {
      return entry.GetWorkBlocks().SelectMany<ts_DataDutyRoster.WorkTimeBlock, ts_DataDutyRoster.BreakData>(wtb => wtb.Breaks);
    }

    /// <summary>
    /// Adds each shift period's overlap with the window, plus the overlap of cast shifts that have
    /// working minutes. It then subtracts break overlap, counting unpaid breaks only unless
    /// includePaidBreaks is set. Example: shift 08:00–16:00, window 12:00–14:00, unpaid break
    /// 12:30–13:00 gives 120 − 30 = 90.
    /// </summary>
    public static int GetOverlapsMinutes(
      IDataDienstplanEintrag e,
      Zeitraum overlapsTimePeriod,
      bool includePaidBreaks = false)
    {
      IEnumerable<ts_DataDutyRoster.BreakData> source = DutyRosterTools.GetBreaks(e);
      if (!includePaidBreaks)
        source = source.Where<ts_DataDutyRoster.BreakData>(b => !b.IsPaidBreak);
      double breakMinutes = 0.0;
      foreach (ts_DataDutyRoster.BreakData breakData in source)
      {
        Zeitraum? overlappingPeriod = breakData.Period.GetOverlappingPeriod(overlapsTimePeriod);
        if (overlappingPeriod.HasValue)
          breakMinutes += overlappingPeriod.Value.GetTimeSpan().TotalMinutes;
      }
      int workedMinutes = Enumerable.Sum<IWorkShift>(Enumerable.Where<IWorkShift>((IEnumerable<IWorkShift>) e.WorkShifts, n => ((IShift) n).Period.HasValue), n => ((IShift) n).Period.Value.OverlapsMinutesWith(overlapsTimePeriod));
      int castShiftMinutes = Enumerable.Sum<CastShift>(Enumerable.Where<CastShift>((IEnumerable<CastShift>) e.GetCastShifts(), n => n.WorkingMinutes > 0), n => n.Period.Value.OverlapsMinutesWith(overlapsTimePeriod));
      if (castShiftMinutes > 0)
        workedMinutes += castShiftMinutes;
      // Break minutes are summed as a double and truncated only here.
      return workedMinutes - (int) breakMinutes;
    }

    /// <summary>
    /// Minutes come from predicate.GetMinutes. If cast shifts exist, they replace the work shifts
    /// rather than being added to them, filtered by setting.ActivityTypes (all are kept when it is
    /// null). Breaks are not filtered by activity type.
    /// </summary>
    public static int GetOverlapsMinutes(
      IDataDienstplanEintrag e,
      TimeAccountSettings.WorkTimePredicate predicate,
      bool includePaidBreaks,
      TimeAccountSettings.HoursByDayTypeSetting setting)
    {
      IEnumerable<ts_DataDutyRoster.BreakData> source = DutyRosterTools.GetBreaks(e);
      if (!includePaidBreaks)
        source = source.Where<ts_DataDutyRoster.BreakData>(b => !b.IsPaidBreak);
      int breakMinutes = Enumerable.Sum<ts_DataDutyRoster.BreakData>(source, b => predicate.GetMinutes(b.Period));
      IEnumerable<Zeitraum?> periods;
      if (e.CastShift != null)
      {
        periods = e.GetCastShifts().Where<CastShift>(n =>
        {
          if (setting.ActivityTypes != null)
            return setting.ActivityTypes.Contains(n.Activity.ActivityType);
          return true;
        }).Select<CastShift, Zeitraum?>(n => n.Period);
      }
      else
      {
        periods = Enumerable.Select<IShift, Zeitraum?>(e.GetWorkShifts(), w => w.Period);
      }
      // Periods without a value are skipped.
      return Enumerable.Sum<Zeitraum?>(Enumerable.Where<Zeitraum?>(periods, p => p.HasValue), p => predicate.GetMinutes(p.Value)) - breakMinutes;
    }
  }
}
