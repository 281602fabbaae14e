/*
 * Queries holidays from the database context, keeps the rows whose date lies in the range and
 * projects each row to a HolidayDto.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer.OpenPLZ;
using Jalbeno.Core.Services.Common.OpenPLZ;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Holidays;

public class HolidayService
{
    private readonly JalbenoContext jalbenoContext;

    public HolidayService(JalbenoContext dbContext)
    {
        jalbenoContext = dbContext;
    }

    public async Task<List<HolidayDto>> GetHolidaysForDateRangeAsync(DateOnly startDate, DateOnly endDate)
    {
        // Both bounds are inclusive, and the filter and projection are translated into the
        // database query. When startDate equals endDate, only that day's holidays are returned.
        return await jalbenoContext.Holidays.Where(x => startDate <= x.Date && x.Date <= endDate).Select(x => new HolidayDto()
        {
            Date = x.Date,
            Code = x.Code,
            Hoch = x.Hoch,
            HolidayCategory = x.HolidayCategory,
            HolidayId = x.HolidayId,
            Name = x.Name
        }).ToListAsync();
    }
}
