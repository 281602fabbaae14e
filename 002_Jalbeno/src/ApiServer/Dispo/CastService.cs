/*
 * Loads a person's casts for a period through JalbenoContext and turns them into CastDto objects,
 * one per activity. GetCastsForPersonAndPeriod clips the period to the user's season period and
 * runs the query with the related activity data. GetCastDtosForPersonAndPeriod groups those casts
 * by activity and converts each group. GetCastDtosFromCastsAndPossibleCastsForPersonAndPeriod
 * appends possible casts found with the rule manager. Section times are minute offsets from the
 * activity start.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
namespace Jalbeno.ApiServer.Dispo;

public class CastService
{
    private JalbenoContext _dbcontext;
    private CastRuleManager _ruleManager;

    public CastService(JalbenoContext dbcontext,CastRuleManager ruleManager)
    {
        _dbcontext = dbcontext;
        _ruleManager = ruleManager;
    }

    public async Task<List<Cast>> GetCastsForPersonAndPeriod(int personId, DateOnlyPeriod period, bool includeDetails, UserPermissions permissions)
    {
        // When the requested period has no overlap with the season period, an empty list is
        // returned without querying. Otherwise only the overlap is queried.
        if (permissions.SeasonPeriod.GetOverlappingPeriod(period) is not DateOnlyPeriod seasonPeriod)
            return new(0);

        // Keeps only this person's casts and drops those that are secret or whose activity is
        // secret. IgnoreQueryFilters turns off the context's global query filters for this query.
        var query = _dbcontext.CastWithDefaultFilter(period: seasonPeriod, roleId:0,includeAllProductions: true).Where(n => n.PersonId == personId&&!n.IsSecret && !n.Activity.IsSecret).Include(n => n.Activity).ThenInclude(n => n.Production).Include(n => n.Activity).ThenInclude(n => n.Location).Include(n => n.Activity).ThenInclude(n => n.ActivityType).Include(n => n.Activity).ThenInclude(n => n.ActivityStatus).Include(n => n.Role).IgnoreQueryFilters();
        if (includeDetails)
            query = query.Include(n => n.Activity).ThenInclude(n => n.ActivityScenes);

        return await query.ToListAsync();
    }
    public async Task<IEnumerable<CastDto>> GetCastDtosForPersonAndPeriod(int personId, DateOnlyPeriod period, bool includeDetails,UserPermissions permissions)
    {
        // Grouping by ActivityId gives one DTO per activity even when the person holds several
        // roles in it. The Select is deferred until the caller enumerates it.
        var result = (await GetCastsForPersonAndPeriod(personId, period, includeDetails, permissions)).GroupBy(n => n.ActivityId).Select(n => CastDtoFromCastGroupedByActivityId(n, includeDetails));
        return result;
    }

    public async Task<IEnumerable<CastDto>> GetCastDtosFromCastsAndPossibleCastsForPersonAndPeriod(int personId, DateOnlyPeriod period, bool includeDetails,UserPermissions permissions)
    {
        var directCasts = await GetCastDtosForPersonAndPeriod(personId, period, includeDetails, permissions);
        var possibleCasts = (await _dbcontext.GetPossibleCastActivities(_ruleManager, period, personId,permissions)).Select(n => new CastDto()
        {
            LastModified=n.Activity.Lm,
            Activity = ActivityInformationDto.ConvertActivity(n.Activity),
            CastType = n.IsCastByOther?CastType.CastByOther:CastType.PossibleCast,
            Cast=n.Roles.Select(c=> new CastInformationDto(new(c.Role.DisplayName,c.Role.RoleId))).ToList(),
            IsSecret = n.IsSecrete,
        });
        // Union compares CastDto instances by reference, since the class defines no equality, so
        // the DTOs from both sources are kept.
        var result = directCasts.Union(possibleCasts);

        return result;

    }

    public CastDto CastDtoFromCastGroupedByActivityId(IGrouping<int, Cast> groupedCasts, bool includeDetails)
    {

        // Every cast in the group shares one ActivityId, so the first cast's Activity stands for
        // the whole group.
        var activity = groupedCasts.First().Activity;
        var result = new CastDto()
        {
            Cast = groupedCasts.Select(cast => GetCastInformationDto(cast, activity)).ToList(),
            LastModified = groupedCasts.Select(n=>n.Lm).Union([activity.Lm]).Max(),
            Activity = ActivityInformationDto.ConvertActivity(activity),
            CastType = CastType.RealCast,
            IsSecret = activity.IsSecret ||groupedCasts.All(n=>n.IsSecret),
            
        };
        if (includeDetails)
        {
            // Cast times from all of the person's roles in this activity are merged and ordered by
            // time.
            var castTimes = groupedCasts.SelectMany(cast => cast.CastTimes(_dbcontext, _ruleManager)).OrderBy(n => n.Time).ToList();
           
            result.CastTimes = castTimes;
        }

        return result;
    }

    private static CastInformationDto GetCastInformationDto(Cast cast, Activity activity)
    {
        var result = new CastInformationDto(new(cast.Role.DisplayName,cast.RoleId)) { CastId = cast.CastId };

        // An offset of 0 means the cast starts with the activity. For example, offset 30 on a
        // 19:00 activity gives 19:30, and the scene starting at offset 30 supplies the notes and
        // formats.
        if (cast.StartOffset != 0)
        {
            result.SectionStartTime = activity.Start.AddMinutes(cast.StartOffset);
            var actScene = activity.ActivityScenes.FirstOrDefault(n => n.StartOffset == cast.StartOffset);
            if (actScene != null)
            {
                result.SectionInformation = actScene.InstructionNotes;
                result.StartFormatOption = actScene.StartFormatOption;
                result.EndFormatOption = actScene.EndFormatOption;
            }
        }

        // A null EndOffset leaves SectionEndTime null, so CastDto.End falls back to the activity
        // end. The offset counts from activity.Start, not from End.
        if (cast.EndOffset is short endOffset)
        {
            result.SectionEndTime = activity.Start.AddMinutes(endOffset);
        }

        return result;
    }
    PersonDutyShiftDto PersonDutyShiftDtoFromCastGroupedByActivityId(IGrouping<int, Cast> n)
    {
        var activity = n.First().Activity;
        // Only reasons that order before CleanUpEnd are kept. The list keeps CastTimes order and
        // is not sorted here.
        var casttime = n.SelectMany(nn => nn.CastTimes(_dbcontext,_ruleManager)).Where(nn=>nn.Reason<DutyTimeReason.CleanUpEnd).ToList();
        var FirstStart = casttime.FirstOrDefault(m => m.Reason == DutyTimeReason.CastStart&&m.IsPublished)?.Time;
        var DifferentEnd = casttime.LastOrDefault(p => p.Reason == DutyTimeReason.CastEnd && p.IsPublished)?.Time;
        // Takes the first published time whose reason is at or before CastStart, so setup steps
        // ahead of the cast start qualify.
        var SetupTime = casttime.FirstOrDefault(q => (int)q.Reason <= (int)DutyTimeReason.CastStart&&q.IsPublished);
        return new PersonDutyShiftDto()
        {
            Activity = ActivityInformationDto.ConvertActivity(activity),
            StartOrder = FirstStart??activity.Start,
            Start = FirstStart ?? (activity.PrintStartTime ?  activity.Start : null),
            End = DifferentEnd ?? (activity.PrintEndTime ? activity.End : null),
            SetupStartTime = SetupTime?.Time,
            SetupStartReason = SetupTime?.Reason


        };
    }

}
