/*
 * Builds a person's casting views for a period: the casts they actually hold, and the activities
 * they could be cast in through basic cast on a production or on a child production linked by time
 * flow. GetPossibleCastActivities loads the productions, then the person's basic casts, then the
 * activities. It keeps each activity where an applicable role does not yet cast the person. The
 * combining methods pair it with the direct-cast queries, and GetApprovers takes production ids
 * from both results.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Models;

namespace Jalbeno.Data;

public static class ContextPossibleCastDateExtensions
{
    /// <summary>
    /// Returns one entry per non-secret activity that has at least one applicable basic-cast role
    /// not casting this person. Activities where every applicable role already casts the person are
    /// left out.
    /// </summary>
    public static async Task<IList<PossibleCastDate>> GetPossibleCastActivities(this JalbenoContext ctx,
        CastRuleManager castRuleManager, DateOnlyPeriod period, int personId,
        Permissions.UserPermissions permissions)
    {
        // Clamps the requested period to the season the permissions cover; with no overlap,
        // nothing is queried and an empty list is returned.
        var authorisedPeriod = permissions.SeasonPeriod.GetOverlappingPeriod(period);
        if (!authorisedPeriod.HasValue)
        {
            return new List<PossibleCastDate>(0);
        }

        // Loads productions of non-secret activities, including only time-flow links that name a
        // child production, so the null-forgiving Value below holds.
        var productions = ctx.ActivitiesWithDefaultFilter(authorisedPeriod.Value)
            .Where(n => !n.IsSecret)
            .Include(n => n.Production)
            .ThenInclude(n => n.ProductionTimeFlowChildProductions.Where(nn => nn.ChildProductionId.HasValue)).Select(n => n.Production)
            .Distinct().IgnoreQueryFilters().ToList();

        var productionIds = productions.Select(n => n.ProductionId).ToList();
        // Maps each parent to its children; for example, parent 5 linked to 7 and 8 gives 5 -> {7,
        // 8}, and Distinct drops repeated links.
        var childProductionIdsByParent = productions
            .SelectMany(p => p.ProductionTimeFlowChildProductions.Select(c => (Parent: p.ProductionId, Child: c.ChildProductionId!.Value)))
            .Distinct()
            .ToLookup(n => n.Parent, n => n.Child);
        var childProductionIds = childProductionIdsByParent.SelectMany(g => g).ToList();

        List<BasicCast> basicCastOfPerson = await ctx.BasicCastWithDefaultFilter(authorisedPeriod.Value)
            .Include(n =>n.Role)
            .Where(bc => bc.PersonId == personId
            && !bc.IsSecret
            && productionIds.Union(childProductionIds).Contains(bc.Role.ProductionId))
            .IgnoreQueryFilters()
            .AsNoTracking()
            .ToListAsync();
        var roleIds = basicCastOfPerson.Select(n => n.Role.RoleId).Distinct();
        var productionWithCastIds = basicCastOfPerson.Select(n => n.Role.ProductionId).ToHashSet();
        // Also takes parents whose children carry the person's basic cast; for example, cast only
        // on child 7 brings in parent 5.
        var activityProductionIds = productionWithCastIds
            .Union(childProductionIdsByParent.Where(g => g.Any(productionWithCastIds.Contains)).Select(g => g.Key))
            .ToList();
        // Limits each activity's Casts to the person's basic-cast roles and to entries that are
        // not cancelled, not cover and not secret, so the loop compares only against those.
        var activitiesActuallyCastPerson = await ctx.ActivitiesWithDefaultFilter(authorisedPeriod.Value)
            .Include(v => v.Production)
            .Include(v => v.ActivityType)
            .Include(v => v.ActivityStatus)
            .Include(v => v.Location)
            .Include(n => n.Casts.Where(nn => roleIds.Contains(nn.RoleId) && !nn.IsCanceled && !nn.IsCover && !nn.IsSecret))
            .Where(x => activityProductionIds.Contains(x.ProductionId) && !x.IsSecret)
            .IgnoreQueryFilters()
            .AsNoTracking().ToListAsync();

        var basicCastWithProduction = basicCastOfPerson.ToLookup(n => n.Role.ProductionId);

        var result = new List<PossibleCastDate>();

        foreach (var activity in activitiesActuallyCastPerson)
        {
            // Joins basic casts on the activity's production with those on its children, keeping
            // ones whose period covers the activity date and whose role type the cast rules
            // require.
            var basicCasts = basicCastWithProduction[activity.ProductionId]
                .Concat(childProductionIdsByParent[activity.ProductionId].SelectMany(c => basicCastWithProduction[c]))
                .Where(bc =>
                bc.Period.ContainsDate(activity.Date) &&
                castRuleManager.IsInRoleTypeRequired(activity.ActivityTypeId, bc.Role.RoleTypeId));
            PossibleCastDate? possibleCastDateToAdd = null;
            foreach (var basicCastOfProduction in basicCasts)
            {
                //Are others casted on basic role
                var list = activity.Casts.Where(n => n.RoleId == basicCastOfProduction.RoleId).ToList();
                // A role is open only if the person is not already cast on it here; the others
                // cast on it become the role's other cast.
                if (!list.Any(n => n.PersonId == personId))
                {
                    // Creates one result per activity on the first open role and reuses it for the
                    // remaining roles.
                    possibleCastDateToAdd ??= new PossibleCastDate(activity)
                    {
                        IsSecrete = activity.IsSecret,
                        GetDisplayValueDisplayValue = activity.GetDisplayValue(ctx),
                        Roles = new List<RoleCast>()
                    };
                    // Marks the result secret once any contributing basic cast is secret.
                    possibleCastDateToAdd.IsSecrete |= basicCastOfProduction.IsSecret;
                    possibleCastDateToAdd.Roles.Add(new RoleCast(basicCastOfProduction.Role,
                        list.Where(n => n.PersonId != personId).ToList(),
                        Cast.GetCastTimes(ctx, castRuleManager, activity, basicCastOfProduction.Role,
                            basicCastOfProduction.GroupPosition)));
                }
            }

            if(possibleCastDateToAdd != null)
                result.Add(possibleCastDateToAdd);
        }

        return result;
    }

    public static async Task<List<Cast>> GetActualPersonCasts(this JalbenoContext ctx, DateOnlyPeriod period, int personId)
    {
        return await ctx.CastWithDefaultFilter(period)
            .Include(n => n.Activity)
            .ThenInclude(n => n.Production)
            .Include(n => n.Activity)
            .ThenInclude(v => v.ActivityType)
            .Where(x => x.PersonId == personId)
            .ToListAsync();
    }

    /// <summary>
    /// Runs the same query as GetActualPersonCasts, grouped into one entry per activity, holding
    /// each cast's role and cast times with no other cast.
    /// </summary>
    public static async Task<List<PersonCastInActivity>> GetActualPersonCastInActivity(this JalbenoContext ctx, CastRuleManager csr,
        DateOnlyPeriod period, int personId)
    {
        return (await ctx.CastWithDefaultFilter(period)
                .Include(n => n.Activity)
                .ThenInclude(n => n.Production)
                .Include(n => n.Activity)
                .ThenInclude(v => v.ActivityType)
                .Where(x => x.PersonId == personId)
                .ToListAsync())
            .GroupBy(n=> n.Activity)
            .Select(n=> new PersonCastInActivity(n.Key, n.Select(c=> new RoleCast(c.Role, null, c.CastTimes(ctx, csr))).ToList()))
            .ToList();
    }

    public static async Task<(IEnumerable<PossibleCastDate>, List<Cast> directCasts)> GetPossibleAndActualCasts(this JalbenoContext ctx, CastRuleManager castRuleManager,
        Permissions.UserPermissions permissions,
        DateOnlyPeriod period, int personId)
    {
        // Awaiting each query before the next keeps the shared context to one operation at a time.
        var directCasts = await GetActualPersonCasts(ctx, period, personId);
        var possible = await GetPossibleCastActivities(ctx, castRuleManager, period, personId, permissions);

        return (possible, directCasts);

    }

    public static async Task<IEnumerable<IPersonInActivity>> GetActualPersonCastAndInPersonInActivity(this JalbenoContext ctx, CastRuleManager castRuleManager,
        Permissions.UserPermissions permissions,
        DateOnlyPeriod period, int personId)
    {
        var directCasts = await GetActualPersonCastInActivity(ctx, castRuleManager, period, personId);
        var possible = await GetPossibleCastActivities(ctx, castRuleManager, period, personId, permissions);

        // Merges direct and possible entries, then sorts by activity date and then start time.
        return directCasts.Cast<IPersonInActivity>().Union(possible).OrderBy(n=> n.Activity.Date).ThenBy(n=> n.Activity.StartTime);
    }

    /// <summary>
    /// Lists roles of the approver role types, with the people whose basic cast overlaps the period
    /// (null dates count as open-ended). Production-team roles are dropped when the production has
    /// a matching performance on or before the period end.
    /// </summary>
    public static async Task<List<Tuple<Production, IEnumerable<Tuple<Role, IEnumerable<Person>>>>>> GetApprovers(this JalbenoContext ctx,
        CastRuleManager castRuleManager, Permissions.UserPermissions permissions, DateOnlyPeriod period, int personId, IEnumerable<int> approveRoleTypeIds)
    {
        var (possible, directCasts) = await GetPossibleAndActualCasts(ctx, castRuleManager, permissions, period, personId);

        var productionIds = possible.Select(n => n.Activity.ProductionId).Union(directCasts.Select(n => n.Activity.ProductionId)).Distinct().ToList();
        return (await ctx.Productions
                .Include(v => v.Roles.Where(x => approveRoleTypeIds.Contains(x.RoleTypeId)))
                .ThenInclude(v => v.BasicCasts.Where(bc =>
                    (bc.StartDate <= period.End || bc.StartDate == null) &&
                    (bc.EndDate >= period.Start || bc.EndDate == null)))
                .ThenInclude(v => v.Person.Users)
                .Include(a => a.Activities.Where(n => n.Date <= period.End && n.ActivityStatus.ActivityStatusId >= 0 && n.VariantId == 0).AsQueryable().Where(Activity.IsPerformanceExpression))
                .Where(n => productionIds.Contains(n.ProductionId))
                .AsSplitQuery()
                .ToListAsync())
            .Select(p => Tuple.Create(p, p.Roles.Where(role => !(role.IsProductionTeam && p.Activities.Count > 0))
                .Select(role => Tuple.Create(role, role.BasicCasts.Select(bc => bc.Person)))))
            .ToList();
    }
}
