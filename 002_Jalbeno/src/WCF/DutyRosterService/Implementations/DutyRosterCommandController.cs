/*
 * Serves the current user's duty roster over HTTP under api/my-duty-roster: working-time account
 * values, roster entries, and adding, editing and deleting shifts. Each action takes the user from
 * HttpContext, builds a new DutyRosterAdapter with the injected permissions and its own logger,
 * and delegates the work to it. AddShift and GetInitialAddShiftFormValues share state through the
 * LastAddedDutyRosterShift cookie, which holds the last added shift as JSON. DeleteShift reads the
 * roster row from the database context first, because the adapter needs that roster's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Framework.Extensions;
using Newtonsoft.Json;
using Jalbeno.ApiServer.DutyRosterService;
using Jalbeno.Data;
using Jalbeno.Data.Permissions;
using TS_Data.DutyRosterModule;

namespace Jalbeno.WCF.DutyRosterService.Implementations;

[ApiController]
[Route("api/my-duty-roster")]
public class DutyRosterCommandController : ControllerBase
{
    private readonly JalbenoContext m_ctx;
    private readonly UserPermissions m_permissions;
    /// <summary>
    /// Kept so that each per-request DutyRosterAdapter gets a logger typed to the adapter rather
    /// than to this controller.
    /// </summary>
    private readonly ILoggerFactory m_loggerFactory;
    private readonly ILogger<DutyRosterCommandController> m_log;

    public DutyRosterCommandController(JalbenoContext ctx, UserPermissions permissions, ILoggerFactory logger)
    {
        m_ctx = ctx;
        m_permissions = permissions;
        m_log = logger.CreateLogger<DutyRosterCommandController>();
        m_loggerFactory = logger;
    }

    public record GetWorkingTimeAccountsRequest(DateOnly date);
    [HttpGet("working-time-accounts")]
    public async Task<IEnumerable<WorkingTimeAccountDto>> GetMyTimeAccountSumValues([FromQuery] GetMyDutyRosterEntriesRequest request)
    {
        var user = HttpContext.GetV4User();
        var r = new DutyRosterAdapter(user, m_permissions, m_loggerFactory.CreateLogger<DutyRosterAdapter>());
        // The date from the query string picks the values; the adapter returns the account list
        // that is sent back.
        var accountValues = r.GetFormulaResult(request.date);
        return accountValues;
    }
    
    
    [HttpPost("get-my-duty-roster-entries")]
    public async Task<IEnumerable<DutyRosterDto>> GetMyDutyRosterEntries(GetDutyRosterEntries request)
    { 
        // this method always returns my own entries only
        var user = HttpContext.GetV4User();
        var period = new DateOnlyPeriod(request.Start, request.End);
        var r = new DutyRosterAdapter(user, m_permissions, m_loggerFactory.CreateLogger<DutyRosterAdapter>());
        // The period is built from the request's Start and End, and the adapter answers for the
        // user taken from HttpContext.
        var result = await r.GetMyDutyRosterEntries(period);
        return result;
    }
    
    
    [HttpGet("get-initial-add-shift-form-values")]
    public async Task<ActionResult<DutyRosterShiftDto>> GetInitialAddShiftFormValues()
    {
        // When the cookie is missing, FirstOrDefault yields a default key/value pair whose Value
        // is null, which selects the fallback below.
        var cookieValue = HttpContext.Request.Cookies.FirstOrDefault(v => v.Key == "LastAddedDutyRosterShift").Value;
        if (cookieValue == null)
            return new DutyRosterShiftDto()
            {
                StartTime = default(TimeOnly),
                EndTime = default(TimeOnly)
            };
        
        var obj = JsonConvert.DeserializeObject<DutyRosterShiftDto>(cookieValue);
        return obj;
    }

    private void SendCookie(string key, object value)
    {
        // HttpOnly keeps the JSON away from page scripts; only the server reads it back, in
        // GetInitialAddShiftFormValues.
        var cookieOptions = new CookieOptions
        {
            HttpOnly = true,
        };

        HttpContext.Response.Cookies.Append(key, JsonConvert.SerializeObject(value), cookieOptions);
    }
    
    [HttpPost("add-shift")]
    public async Task<int> AddShift(AddDutyRosterShift request)
    {
        var user = HttpContext.GetV4User();
        var r = new DutyRosterAdapter(user, m_permissions, m_loggerFactory.CreateLogger<DutyRosterAdapter>());
        // The cookie is appended to the response before the adapter stores the shift, so the next
        // add form is prefilled with these values.
        SendCookie("LastAddedDutyRosterShift", request.Value);
        return await r.AddShift(request);
    }


    [HttpPost("edit-shift")]
    public async Task<int> EditShift(EditDutyRosterShift request)
    {
        var user = HttpContext.GetV4User();
        var r = new DutyRosterAdapter(user, m_permissions, m_loggerFactory.CreateLogger<DutyRosterAdapter>());
        
        return await r.EditShift(request);
    }

    public record DeleteShiftRequest(int DutyRosterId, int ShiftId);
    
    [HttpPost("delete-shift")]
    public async Task<int> DeleteShift(DeleteShiftRequest request)
    {
        var user = HttpContext.GetV4User();
        // The roster row is looked up only to get its Date, which RemoveShift needs alongside the
        // ids.
        var entity =  await m_ctx.DutyRosters.FirstOrDefaultAsync(v => v.DutyRosterId == request.DutyRosterId);

        if (entity == null)
        {
            // An unknown DutyRosterId returns 0 without calling the adapter.
            return 0;
        }

        var date = entity.Date;
        var r = new DutyRosterAdapter(user, m_permissions, m_loggerFactory.CreateLogger<DutyRosterAdapter>());
        var result = await r.RemoveShift(request, date);

        return result;
    }
    
    /// <summary>
    /// An account total together with the breakdown behind it; the breakdown always ends with a
    /// Summe entry.
    /// </summary>
    public class WorkingTimeAccountDto
    {
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public decimal Value { get; set; }
        public DateOnlyPeriod Period { get; set; }
        public string Foreground { get; set; }
        public string Background { get; set; }
        public List<CalculationValue> CalculationValues { get; set; } = new();

        public WorkingTimeAccountDto(string ShortName, string FullName, decimal Value, DateOnlyPeriod Period, string? Foreground, string? Background, List<CalculationValue>? CalculationValues)
        {
            this.ShortName = ShortName;
            this.FullName = FullName;
            this.Value = Value;
            this.Period = Period;
            this.Foreground = Foreground;
            this.Background = Background;
            // Supplied entries are copied first and the Summe entry is appended after them, so the
            // total is always the last item. For example, entries A=2 and B=3 with Value 5 give
            // A=2, B=3, Summe=5.
            if(!CalculationValues.IsNullOrEmpty())
                this.CalculationValues.AddRange(CalculationValues);
            this.CalculationValues.Add(new CalculationValue("Summe", Value));
        }
    }

    public class CalculationValue
    {
        public CalculationValue(string Name, decimal Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        public string Name { get; set; }
        public decimal Value { get; set; }
    }
}
