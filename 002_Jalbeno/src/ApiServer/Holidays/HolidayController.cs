/*
 * Exposes a POST endpoint that returns the holidays within an inclusive date range. The query is
 * handed to a HolidayService built from the request's database context.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Holidays;

[ApiController]
[Route("api/[controller]")]
public class HolidayController : ControllerBase
{
    private HolidayService holidayService;

    public HolidayController(JalbenoContext dbContext)
    {
        this.holidayService=new HolidayService(dbContext);
    }

    [HttpPost]
    [Route("GetHolidaysForDateRange")]
    public async Task<ActionResult<List<HolidayDto>>> GetHolidaysForDateRange([FromBody] GetHolidaysForDateRangeParam param)
    {
        // The dates come from the JSON body; a start date after the end date gives an empty list.
        return await holidayService.GetHolidaysForDateRangeAsync(param.startDate, param.endDate);
    }

    public record GetHolidaysForDateRangeParam(DateOnly startDate, DateOnly endDate);
}
