/*
 * Serves a POST endpoint that returns the school holidays overlapping a date range. It builds its
 * own SchoolHolidayService from the injected database context.
 */
using Microsoft.AspNetCore.Authorization;
using Jalbeno.Core.Settings;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.SchoolHolidays;

[ApiController]
[Route("api/[controller]")]
public class SchoolHolidayController : ControllerBase
{
    SchoolHolidayService holidayService;

    public SchoolHolidayController(JalbenoContext dbContext)
    {
        holidayService = new SchoolHolidayService(dbContext);
    }

    [HttpPost]
    [Route("GetSchoolHolidaysForDateRange")]
    public async Task<ActionResult<List<SchoolHolidayDto>>>
        GetSchoolHolidaysForDateRange([FromBody] GetSchoolHolidaysForDateRangeParam param)
    {

        // Both dates come from the JSON body and are passed on unchanged; the service treats them
        // as inclusive bounds.
        return await holidayService.GetSchoolHolidaysForDateRangeAsync(param.startDate, param.endDate);
    }

    /// <summary>
    /// Body of the date-range request: first and last day to check.
    /// </summary>
    public record GetSchoolHolidaysForDateRangeParam(DateOnly startDate, DateOnly endDate);
}
