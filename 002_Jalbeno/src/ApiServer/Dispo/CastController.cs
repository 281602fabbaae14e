/*
 * Serves two GET endpoints that return the calling user's casts for a date period, and defines the
 * DTOs those results are shaped into. Each request takes the user and person id from the
 * HttpContext, loads that user's permissions, and hands both to a CastService. The results are
 * then sorted in memory by activity start time. CastDto works out its Start and End from its Cast
 * sections, falling back to the activity's own times.
 */
using Absents;
using Absents.DefaultAbsents;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.Dispo;

[ApiController]
[Route("api/[controller]")]
public class CastController : ControllerBase
{
    private CastService _castService;
    private readonly UserPermissionsManager m_upm;

    public CastController(JalbenoContext dbctx,
        CastRuleManager csr,UserPermissionsManager upm,ILogger<CastController> logger    )
    {
        // The service is built here rather than injected, so each controller instance gets its own
        // CastService over the injected JalbenoContext and CastRuleManager.
        _castService = new(dbctx,csr);
        m_upm = upm;
    }

    public record GetMyCastsParam(DateOnly Start, DateOnly End, bool? IncludePossibleCasts);

    [HttpGet("get-my-cast")]
    public async Task<ActionResult<List<Cast>>> GetMyCasts([FromQuery] GetMyCastsParam param)
    {
        var (uid, pid) = HttpContext.GetUserAndPersonId();
        // A Start or End left at default(DateOnly), for example when it is omitted from the query
        // string, is passed as null so GetDatePeriodOrToday chooses the fallback.
        var period = DateOnlyPeriod.GetDatePeriodOrToday(param.Start == default ? (DateOnly?)null : param.Start, param.End == default ? (DateOnly?)null : param.End);
        var permissions = await m_upm.GetUserPermissions(uid.Val);
        // includeDetails is true, so activity scenes are loaded for each cast. Sorting by
        // Activity.StartTime runs after the query, on the materialised list.
        return (await _castService.GetCastsForPersonAndPeriod(pid.Val, period, true, permissions)).OrderBy(n => n.Activity.StartTime).ToList();
    }

    [HttpGet("get-my-casts-include-possibles")]
    public async Task<ActionResult<List<CastDto>>> GetMyPossibleCasts([FromQuery] DateOnly? start, [FromQuery] DateOnly? end)
    {
        // Unlike GetMyCasts, both bounds must be given. If either is missing, the period is built
        // from today and 1 through the two-argument DateOnlyPeriod constructor.
        DateOnlyPeriod? period = start.HasValue && end.HasValue ? new DateOnlyPeriod(start.Value, end.Value) : new(DateOnly.FromDateTime(DateTime.Today), 1);
        var (uid, pid) = HttpContext.GetUserAndPersonId();
        var permissions = await m_upm.GetUserPermissions(uid.Val);
        // The list mixes real casts with possible and cast-by-other entries, which are told apart
        // by CastType, all ordered by their activity's start.
        return (await _castService.GetCastDtosFromCastsAndPossibleCastsForPersonAndPeriod(pid.Val, period.Value, true,permissions)).OrderBy(n=>n.Activity.StartTime).ToList();
    }


}

public class PersonDutyShiftDto
{
    public DateTime StartOrder { get; internal set;}
    public DateTime? Start { get; internal set; }
    public DateTime? End { get; internal set; }
    public ActivityInformationDto Activity { get; set; }
    public string DutyCaption { get; internal set; }
    public DateTime? SetupStartTime { get; internal set; }
    public DutyTimeReason? SetupStartReason { get; internal set; }
}

public class CastDto
{
    public DateTime LastModified { get; set; }

    /// <summary>
    /// StartOrder mirrors Start, which gives a sort key with the same name as
    /// PersonDutyShiftDto.StartOrder.
    /// </summary>
    public DateTime StartOrder => Start;
    public DateTime Start
    {
        // Takes the earliest section start, with entries lacking SectionStartTime counting as the
        // activity start. For example, a 19:00 activity with one section at 19:30 and one without
        // gives 19:00.
        get { return Cast.Any() ? Cast.Select(n => n.SectionStartTime??Activity.StartTime).Min() : Activity.StartTime; }
    }
    public DateTime End
    {
        // Mirrors Start: the latest section end, with entries lacking SectionEndTime counting as
        // the activity end.
        get { return Cast.Any() ? Cast.Select(n => n.SectionEndTime ?? Activity.EndTime).Max() : Activity.EndTime; }
    }

    public DateTime? DifferentStart { get; internal set; }
    public DateTime? DifferentEnd { get; internal set; }
    public Cast.CastTime FirstStart { get; internal set; }
    public List<Cast.CastTime> CastTimes { get; internal set; }

    public bool IsSecret{ get; set; }
    public ActivityInformationDto Activity { get; set; }
    public List<CastInformationDto> Cast { get; set; }
    public CastType CastType { get; set; }
}

public class RoleInformationDto
{
    public RoleInformationDto(string name,int roleId)
    {
        this.Name = name;
        this.RoleId = roleId;
    }
    public int RoleId { get; set; }
    public string Name { get; set; }
}
public class CastInformationDto
{
    public CastInformationDto(RoleInformationDto role)
    {
        this.Role= role;
    }
    /// <summary>
    /// Left null by CastService when the cast begins with the activity (StartOffset 0).
    /// </summary>
    public DateTime? SectionStartTime { get; set; }
    public DateTime? SectionEndTime { get; set; }
    public PrintStart StartFormatOption { get; set; }
    public PrintEnd EndFormatOption { get; set; }
    public string SectionInformation { get; set; }
    public int? CastId { get; set; }
    public RoleInformationDto Role { get; set; }
}
