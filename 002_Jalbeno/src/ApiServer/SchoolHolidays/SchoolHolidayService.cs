/*
 * Queries school holidays overlapping a date range and projects them to SchoolHolidayDto inside
 * the database query.
 */
using Microsoft.AspNetCore.Authorization;
using Jalbeno.Core.Settings;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Models;
using Jalbeno.Data.Services;

namespace Jalbeno.ApiServer.SchoolHolidays;

public class SchoolHolidayService
{
    private readonly Jalbeno.Data.JalbenoContext context;
    // Konstruktor
    public SchoolHolidayService(Jalbeno.Data.JalbenoContext dbContext)
    {
        context = dbContext;
    }

    public async Task<List<SchoolHolidayDto>> GetSchoolHolidaysForDateRangeAsync(DateOnly startDate, DateOnly endDate)
    {
        // A holiday is returned if it overlaps the range at all, bounds included. For example,
        // with a range of 10–20 July, a holiday from 1–12 July or from 20–25 July is returned, but
        // one from 21–30 July is not.
        return await context.SchoolHolidays
            .Where(x => startDate <= x.EndDate && x.StartDate <= endDate)
            .Select(x => new SchoolHolidayDto()
                {
                    StartDate = x.StartDate, Code = x.Code, EndDate = x.EndDate, RegionCode = x.RegionCode,
                    SchoolHolidaysId = x.SchoolHolidaysId, Name = x.Name, TheatreIsClosed = x.TheatreIsClosed
                }
            )

            .ToListAsync();
    }
}
