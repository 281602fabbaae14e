/*
 * Reads and edits the duty roster rows of the signed-in user's person. Each public method opens
 * its own context on the legacy connection (ts_evt.aktConnection) and disposes it when it ends.
 * The reads and edits query through MyRosters, which keeps only rows of contracts of the user's
 * person. AddShift, EditShift and RemoveShift change one roster row and then call Save, which
 * stamps the change and writes it. If the user has no person, PersonId throws, and every method
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using TS_Data.DutyRosterModule;

namespace Jalbeno.WCF.DutyRosterService.Implementations;

/// <summary>
/// The signed-in user's own duty roster: the roster rows of the contracts of the user's person (the contract valid on
/// the day), their three shift slots, and the shift hours of a month summed per time account.
/// </summary>
public class DutyRosterAdapter
{
    private readonly ts_DataUser m_user;
    private readonly UserPermissions m_permissions;
    private readonly ILogger<DutyRosterAdapter> m_log;

    public DutyRosterAdapter(ts_DataUser user, UserPermissions permissions, ILogger<DutyRosterAdapter> log)
    {
        m_user = user;
        m_permissions = permissions;
        m_log = log;
    }

    /// <summary>
    /// The exception is ApplicationException, and it is raised whenever a query reads the property.
    /// </summary>
    private int PersonId => m_user.PersonId ?? throw new ApplicationException($"{m_user.ID} user has no person");

    private static JalbenoContext CreateContext() =>
        new(JalbenoContextFactory.GetOptions(ts_evt.aktConnection.ConnectionString).Options);

    /// <summary>
    /// The three shift type navigations are loaded so that each slot's shift type is available.
    /// Rows of every contract of the person are included.
    /// </summary>
    private IQueryable<DutyRoster> MyRosters(JalbenoContext ctx) =>
        ctx.DutyRosters.Include(r => r.DutyRosterType)
            .Include(r => r.ShiftTypeId1Navigation).Include(r => r.ShiftTypeId2Navigation).Include(r => r.ShiftTypeId3Navigation)
            .Where(r => r.Contract.PersonId == PersonId);

    public IEnumerable<DutyRosterCommandController.WorkingTimeAccountDto> GetFormulaResult(DateOnly date)
    {
        using var ctx = CreateContext();
        // This covers the first to the last day of the date's month; for a day in February of a
        // leap year, that is the 1st to the 29th.
        var month = new DateOnlyPeriod(new DateOnly(date.Year, date.Month, 1), new DateOnly(date.Year, date.Month, 1).AddMonths(1).AddDays(-1));
        // AsEnumerable loads the roster rows first, so DutyShifts is read in memory from those
        // rows.
        var shifts = MyRosters(ctx).Where(r => r.Date >= month.Start && r.Date <= month.End).AsEnumerable().SelectMany(r => r.DutyShifts).ToList();
        // Only the time accounts that some shift type of the month refers to are read.
        var accounts = ctx.TimeAccounts.Where(a => shifts.Select(s => s.ShiftType.TimeAccountId).Contains(a.TimeAccountId)).ToList();
        // The label is Code, or Name when there is no Code. Hours are the minutes divided by 60,
        // so shifts of 90 and 30 minutes on one account give 2.
        return accounts.Select(a => new DutyRosterCommandController.WorkingTimeAccountDto(a.Code ?? a.Name, a.Name,
            shifts.Where(s => s.ShiftType.TimeAccountId == a.TimeAccountId).Sum(s => (decimal)Minutes(s) / 60m), month, null, null, null)).ToList();
    }

    private static int Minutes(DutyShift shift)
    {
        // A shift with a missing start or end time counts as 0 minutes.
        if (shift.StartTime == null || shift.EndTime == null) return 0;
        // Fractions of a minute are cut off by the int cast.
        var minutes = (int)(shift.EndTime.Value - shift.StartTime.Value).TotalMinutes;
        return minutes;
    }

    public async Task<IEnumerable<DutyRosterDto>> GetMyDutyRosterEntries(DateOnlyPeriod period)
    {
        await using var ctx = CreateContext();
        var rosters = await MyRosters(ctx).Where(r => r.Date >= period.Start && r.Date <= period.End).OrderBy(r => r.Date).ToListAsync();
        // DutyRosterShiftId carries the shift's slot order, which EditShift and RemoveShift expect
        // as ShiftId. IsEditable is the negation of IsVerified.
        return rosters.Select(r => new DutyRosterDto
        {
            DutyRosterId = r.DutyRosterId, Date = r.Date, ContractId = r.ContractId, Note = r.Note, HolidayCount = r.HolidayCount, Uc = r.Uc,
            DutyRosterTypeId = r.DutyRosterTypeId, CalculateTimes = r.CalculateTimes, DebitWorkingMinutes = r.DebitWorkingMinutes,
            CalculateHolidayCount = r.CalculateHolidayCount, HasNoBreak = r.HasNoBreak, MiscWorkingMinutes = r.MiscWorkingMinutes,
            DayOffCredit = r.DayOffCredit, RegularWorkingTimeIsManual = r.RegularWorkingTimeIsManual, IsPostedHealthy = r.IsPostedHealthy,
            IsDayOffCreditManual = r.IsDayOffCreditManual, BreakCorridorSettings = r.BreakCorridorSettings, IsDayOffCountManual = r.IsDayOffCountManual,
            DayOffCount = r.DayOffCount, WorkBreakSettings = r.WorkBreakSettings, PaidOffWorkingMinutes = r.PaidOffWorkingMinutes, IsVerified = r.IsVerified,
            StatusName = r.DutyRosterType?.Name, IsEditable = !r.IsVerified,
            Shifts = r.DutyShifts.Select(s => new DutyRosterShiftDto
            {
                DutyRosterShiftId = s.ShiftOrder, StartTime = s.StartTime, EndTime = s.EndTime, ShiftTypeId = s.ShiftTypeId, ShiftNote = s.ShiftNote,
                BackColor = s.BackColor?.ToString(), ForeColor = s.ForeColor?.ToString(),
                NoteBackColor = s.NoteBackColor?.ToString(), NoteForeColor = s.NoteForeColor?.ToString(),
            }).ToList(),
        }).ToList();
    }

    /// <summary>Adds the shift to the first free slot of the day's roster row (made when missing); answers the row's id.</summary>
    public async Task<int> AddShift(AddDutyRosterShift request)
    {
        await using var ctx = CreateContext();
        var roster = await MyRosters(ctx).FirstOrDefaultAsync(r => r.Date == request.Date);
        if (roster == null)
        {
            // The contract must not be cancelled and must be valid on the day, where a missing
            // start or end date counts as open. The descending order puts a primary contract
            // first, and the method throws when no contract fits.
            var contract = await ctx.Contracts.Where(c => c.PersonId == PersonId && !c.IsCanceled
                    && (c.StartDate == null || c.StartDate <= request.Date) && (c.EndDate == null || c.EndDate >= request.Date))
                .OrderByDescending(c => c.IsPrimaryContract).FirstOrDefaultAsync()
                ?? throw new ApplicationException($"No contract of person {PersonId} on {request.Date}");
            // The new row gets the duty roster type with the lowest id.
            var dutyRosterTypeId = await ctx.DutyRosterTypes.OrderBy(t => t.DutyRosterTypeId).Select(t => t.DutyRosterTypeId).FirstAsync();
            roster = TS_Data.DutyRosterModule.Utils.New(contract.ContractId, request.Date, dutyRosterTypeId);
            roster.Uc = roster.Um = m_user.ID;
            ctx.DutyRosters.Add(roster);
        }

        TS_Data.DutyRosterModule.Utils.AddShift(roster, request.Value);
        Save(ctx, roster);
        // For a new row, the id is filled in by SaveChanges inside Save.
        return roster.DutyRosterId;
    }

    public async Task<int> EditShift(EditDutyRosterShift request)
    {
        await using var ctx = CreateContext();
        // FirstAsync throws when the person has no row on that day.
        var roster = await MyRosters(ctx).FirstAsync(r => r.Date == request.Date);
        // The slot named in the request replaces any id that the value carries before Update
        // applies it.
        request.Value.DutyRosterShiftId = request.ShiftId;
        TS_Data.DutyRosterModule.Utils.Update(roster, request.Value);
        Save(ctx, roster);
        return roster.DutyRosterId;
    }

    /// <summary>Empties the shift's slot (no times, the shift type 0 of an empty slot).</summary>
    public async Task<int> RemoveShift(DutyRosterCommandController.DeleteShiftRequest request, DateOnly date)
    {
        await using var ctx = CreateContext();
        // The row must have both this id and this date and belong to the user's person; otherwise
        // FirstAsync throws.
        var roster = await MyRosters(ctx).FirstAsync(r => r.DutyRosterId == request.DutyRosterId && r.Date == date);
        switch (request.ShiftId)
        {
            case 1: roster.StartTime1 = roster.EndTime1 = null; roster.ShiftTypeId1 = 0; roster.ShiftNote1 = null; break;
            case 2: roster.StartTime2 = roster.EndTime2 = null; roster.ShiftTypeId2 = 0; roster.ShiftNote2 = null; break;
            case 3: roster.StartTime3 = roster.EndTime3 = null; roster.ShiftTypeId3 = 0; roster.ShiftNote3 = null; break;
            default: throw new ApplicationException($"Shift {request.ShiftId} not found");
        }

        Save(ctx, roster);
        return roster.DutyRosterId;
    }

    private void Save(JalbenoContext ctx, DutyRoster roster)
    {
        // Lm is local time. The one SaveChanges also inserts a row that AddShift has just added.
        roster.Lm = DateTime.Now;
        roster.Um = m_user.ID;
        ctx.SaveChanges();
        m_log.LogInformation("Duty roster {DutyRosterId} of user {UserId} saved", roster.DutyRosterId, m_user.ID);
    }
}
