/*
 * Converts stored plan layout records into PlanScheduleDto values and loads plan, permission,
 * season and production data through containers built on ts_evt.aktConnection.
 * ConvertPlanToSchedule puts the type mapping, period type and count, production-filter flag and
 * the seasons overlapping the requested range into one object. GetPlanPermissionsForUser builds a
 * permission filter from the user's group memberships, loads the referenced layouts in one batch
 * and attaches each layout to its permission. The class keeps no state apart from the read-only
 * PlanLayoutTypes set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.Authentication;
using Jalbeno.ApiServer.OwnerGroups;
using Jalbeno.ApiServer.Productions;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.SchedulePlans;

public static class DataTools
{
    /// <summary>
    /// These six layout types are exactly the ones that ConvertPlanArtToScheduleType maps to a
    /// ScheduleType other than Unknown.
    /// </summary>
    internal static readonly HashSet<ts_DataPlanLayout.PlanLayoutType> PlanLayoutTypes =
    [
        ts_DataPlanLayout.PlanLayoutType.MaterPlan,
        ts_DataPlanLayout.PlanLayoutType.ActivityList,
        ts_DataPlanLayout.PlanLayoutType.ActivityCalender,
        ts_DataPlanLayout.PlanLayoutType.ProductionPlan,
        ts_DataPlanLayout.PlanLayoutType.CastAllocationStatus,
        ts_DataPlanLayout.PlanLayoutType.DailySchedule
    ];

    /// <summary>
    /// ProductionPlanExtended, ResourcePlan and EmployeePlan map to Unknown instead of throwing.
    /// Any other value throws ArgumentOutOfRangeException, and that also makes
    /// ConvertPlanToSchedule fail.
    /// </summary>
    internal static ScheduleType ConvertPlanArtToScheduleType(ts_DataPlanLayout.PlanLayoutType planLayoutType) =>
        planLayoutType switch
        {
            ts_DataPlanLayout.PlanLayoutType.ProductionPlan => ScheduleType.ProductionPlan,
            ts_DataPlanLayout.PlanLayoutType.MaterPlan => ScheduleType.MasterPlan,
            ts_DataPlanLayout.PlanLayoutType.ActivityCalender => ScheduleType.ActivityCalender,
            ts_DataPlanLayout.PlanLayoutType.CastAllocationStatus => ScheduleType.CastAndPersStatusPlan,
            ts_DataPlanLayout.PlanLayoutType.ActivityList => ScheduleType.ActivityListPlan,
            ts_DataPlanLayout.PlanLayoutType.DailySchedule => ScheduleType.DailySchedule,
            ts_DataPlanLayout.PlanLayoutType.ProductionPlanExtended => ScheduleType.Unknown,
            ts_DataPlanLayout.PlanLayoutType.ResourcePlan => ScheduleType.Unknown,
            ts_DataPlanLayout.PlanLayoutType.EmployeePlan => ScheduleType.Unknown,
            _ => throw new ArgumentOutOfRangeException(nameof(planLayoutType))
        };

    internal static SchedulePeriodType GetSchedulePeriodType(ts_DataPlanLayout planLayout)
    {
        // Tested before the activity-based case, so a daily schedule returns Days even if it also
        // derives from ts_DataActivityBasedPlanBase.
        if (planLayout is ts_DataDailySchedule)
            return SchedulePeriodType.Days;

        if (planLayout is ts_DataActivityBasedPlanBase activityBasedPlan)
        {
            return activityBasedPlan.PlanSettings.PeriodType;
        }
        // Layouts that are neither daily nor activity-based have no period type.
        return SchedulePeriodType.None;
    }

    public static PlanScheduleDto ConvertPlanToSchedule(PlanData planData)
    {
        var plan = planData.Plan;
        // Period type, period count and production requirement are each read from the plan's
        // concrete layout type, so one object's values depend on which subclass it is.
        return new PlanScheduleDto()
        {
            Id = plan.PlanLayoutId,
            Name = plan.Name,
            Type = ConvertPlanArtToScheduleType(plan.PlanArtId),
            SchedulePeriodType = GetSchedulePeriodType(plan),
            SchedulePeriodCount = GetSchedulePeriodCount(plan),
            IsProductionRequired = GetIsProductionRequired(plan),
            Start = planData.Start,
            End = planData.End,

            Seasons = GetOverlappingSeasons(planData.Start, planData.End)
        };
    }

    private static List<SimpleSeason> GetOverlappingSeasons(DateOnly start, DateOnly end)
    {
        // Both bounds become midnight of their day, and the overlap test then applies
        // PeriodComparisonType.LaterDateIncluded to that Zeitraum.
        var startAsDateTime = new DateTime(start, default);
        var endAsDateTime = new DateTime(end, default);

        // Every season is loaded and then filtered in memory, so each call reads the full season
        // list.
        return new ts_DataSeason_C(ts_evt.aktConnection)
            .ToList()
            .Where(s => s.Period.OverlapsWith(new Zeitraum(startAsDateTime, endAsDateTime), PeriodComparisonType.LaterDateIncluded))
            .Select(s => new SimpleSeason(s.SeasonId, s.Name, DateOnly.FromDateTime(s.Start), DateOnly.FromDateTime(s.Ende)))
            .ToList();
    }

    internal static bool GetIsProductionRequired(ts_DataPlanLayout planLayout)
    {
        // Master plans use WithProductionFilter and activity plans use OnlyProductionFilter; every
        // other layout type returns false.
        if (planLayout is ts_DataMasterPlan masterplan)
        {
            return masterplan.MasterPlanSettings.WithProductionFilter;
        }
        return planLayout is ts_DataActivityPlan activityPlan && activityPlan.ActivitySettings.OnlyProductionFilter;
    }

    internal static int GetSchedulePeriodCount(ts_DataPlanLayout planLayout)
    {
        // Layouts that are not activity-based count as a single period.
        if (planLayout is not ts_DataActivityBasedPlanBase activityBasedPlan)
        {
            return 1;
        }

        return activityBasedPlan.PlanSettings.PeriodCount;
    }

    /// <summary>
    /// Written as an iterator, so no query runs until the result is enumerated, and each new
    /// enumeration repeats all the loading.
    /// </summary>
    internal static IEnumerable<ts_DataPlanLayoutPermission> GetPlanPermissionsForUser([CanBeNull] ts_DataUser? user)
    {
        var filter = new PlanPermissionSettingsFilter();
        // A missing user and a user with no groups both fall back to public-only permissions.
        if (user == null)
        {
            filter.OnlyPublicUsers = true;
        }
        else
        {
            var groups = user.MemberOfGroups;
            if (groups == null || groups.Count == 0)
            {
                filter.OnlyPublicUsers = true;
            }
            else
            {
                // Passes the user's groups together with FilterByUserOrAllPublic; how these are
                // matched is up to the permission container.
                filter.Users = groups;
                filter.FilterByUserOrAllPublic = true;
            }
        }

        var permissions = new ts_DataPlanLayoutPermission_C(ts_evt.aktConnection, filter);
        // Gathers the layout ids first so that all referenced layouts load in one container call
        // instead of one call per permission.
        var planLayoutIds = permissions.Select(n => n.PlanLayoutId).ToList();
        var schedules = new ts_DataPlanLayout_C(ts_evt.aktConnection, planLayoutIds);
        foreach (var permission in permissions)
        {
            // Permissions whose layout was not loaded are dropped. The found layout is assigned to
            // permission.Plan before the permission is yielded, so callers get permissions with
            // their plan already attached.
            if (schedules.PrimaryKeyDataDictionary.TryGetValue(permission.PlanLayoutId, out var value))
            {
                permission.Plan = value;
                yield return permission;
            }
        }
    }

    [CanBeNull]
    public static ts_DataProduction LoadProduction(int productionId)
    {
        // Returns the first loaded production, or null when none matches the id.
        var productionContainer = new ts_DataProduction_C(ts_evt.aktConnection, productionId);
        return productionContainer.FirstOrDefault();
    }
}
