/*
 * Builds Entity Framework Core queries over JalbenoContext for date-bounded records (basic casts,
 * contracts, activities, casts, person statuses, seasons) and for user and person lookups. Most
 * methods return an IQueryable, so nothing runs until a caller enumerates it. The async helpers
 * run their query at once. The period filters keep any record that overlaps the period, with
 * inclusive bounds. Every contract helper builds on ContractsWithDefaultFilter, so its
 * cancellation and period rules carry into all of them.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Models;

namespace Jalbeno.Data {
  
  /// <summary>
  /// Extension queries over JalbenoContext; each returns an IQueryable so callers can add filters
  /// before it is executed.
  /// </summary>
  public static class JalbenoContextQueries {
    /// <summary>
    /// SingleAsync throws unless exactly one Nvdata row has ByModulScript equal to 1.
    /// </summary>
    public static Task<Nvdata> GetCurrentDatabaseVersion(this JalbenoContext ctx)
      => ctx.Nvdata.SingleAsync(v => v.ByModulScript == 1);

    public static IQueryable<BasicCast> BasicCastWithDefaultFilter(this JalbenoContext ctx, DateOnlyPeriod period) {
      // A null StartDate or EndDate counts as unbounded on that side. For example, a cast with no
      // end date matches every period that ends on or after the cast's start.
      return ctx.BasicCasts.Where(n => (n.StartDate <= period.End || n.StartDate == null) && (n.EndDate >= period.Start || n.EndDate == null));
    }

    public static IQueryable<Contract> ContractsWithDefaultFilter(this JalbenoContext ctx, DateOnlyPeriod period) {
      // Uses the same open-ended overlap test as BasicCastWithDefaultFilter and also drops
      // contracts with IsCanceled set.
      return ctx.Contracts.Where(n => n.IsCanceled == false && (n.StartDate <= period.End || n.StartDate == null) && (n.EndDate >= period.Start || n.EndDate == null));
    }

    /// <summary>
    /// variantId defaults to 0, so a caller that omits it only gets activities with VariantId 0.
    /// Both period bounds are inclusive, and Production is loaded with each activity.
    /// </summary>
    public static IQueryable<Activity> ActivitiesWithDefaultFilter(this JalbenoContext ctx, DateOnlyPeriod period, int variantId = 0, bool noCanceled = true) {
      var query = ctx.Activities
        .Include(n => n.Production)
        .Where(n => n.VariantId == variantId && n.Date >= period.Start && n.Date <= period.End);
      if (noCanceled) {
        // The status type is compared as an int, and values below -1 are dropped when noCanceled
        // is true.
        query = query.Where(n => (int)n.ActivityStatus.StatusType >= -1);
      }
      return query;
    }

    /// <summary>roleId 0 means every role; includeAllProductions false leaves out casts of inactive productions.</summary>
    public static IQueryable<Cast> CastWithDefaultFilter(this JalbenoContext ctx, DateOnlyPeriod period, int variantId = 0, bool noCanceled = true, int roleId = 0, bool includeAllProductions = true) {
      // today comes from the local clock once per call. A production whose InactiveDate equals
      // today already counts as inactive, because the test needs InactiveDate > today.
      var today = DateOnly.FromDateTime(DateTime.Today);
      var query = ctx.Casts
        .Where(n => n.Activity.VariantId == variantId && n.Activity.Date >= period.Start && n.Activity.Date <= period.End)
        .Where(n => (roleId == 0 || n.RoleId == roleId) && (includeAllProductions || n.Activity.Production.InactiveDate == null || n.Activity.Production.InactiveDate > today));
      // Besides the activity status rule, this also drops casts that are themselves flagged
      // IsCanceled.
      if (noCanceled) {
        query = query
          .Where(n => (int)n.Activity.ActivityStatus.StatusType >= -1 && n.IsCanceled == false);
      }
      return query;
    }

    /// <summary>byPersonId false ignores personId and gives the statuses of every person.</summary>
    public static IQueryable<PersonStatus> PersonStatusesWithDefaultFilter(this JalbenoContext ctx, int personId, DateOnlyPeriod period, bool noCanceled = true, bool byPersonId = true) {
      // Unlike the contract and cast filters, this overlap test has no null branches for StartDate
      // or EndDate. ShiftType is loaded with each status.
      IQueryable<PersonStatus> query = ctx.PersonStatuses
        .Where(status => (!byPersonId || status.PersonId == personId) && (period.Start <= status.EndDate) && (period.End >= status.StartDate))
        .Include(x => x.ShiftType);
      // Statuses whose ApprovalStatus is 100 or more are dropped.
      if (noCanceled) {
        query = query
          .Where(n => (int)n.ApprovalStatus < 100);
      }
      return query;
    }

    /// <summary>
    /// The two date comparisons together match exactly one day. This overload has no role or
    /// production filter.
    /// </summary>
    public static IQueryable<Cast> CastWithDefaultFilter(this JalbenoContext ctx, DateOnly date, int variantId = 0, bool noCanceled = true) {
      var query = ctx.Casts
        .Where(n => n.Activity.VariantId == variantId && n.Activity.Date >= date && n.Activity.Date <= date);
      if (noCanceled) {
        query = query
          .Where(n => (int)n.Activity.ActivityStatus.StatusType >= -1 && n.IsCanceled == false);
      }
      return query;
    }

    /// <summary>
    /// Sorting IsPrimaryContract descending puts primary contracts first. If several contracts
    /// share the same flag, which one comes first is not fixed. Returns null when the person has no
    /// matching contract.
    /// </summary>
    public static async Task<Contract?> GetMainContract(this JalbenoContext ctx, int personId, DateOnlyPeriod period) {
      return await ctx.ContractsWithDefaultFilter(period)
        .Where(n => n.PersonId == personId)
        .OrderByDescending(v => v.IsPrimaryContract)
        .FirstOrDefaultAsync();
    }

    /// <summary>
    /// The filtered Include loads only contract departments that overlap the period and are marked
    /// IsMainWorkArea, along with their WorkArea, Department and OwnerGroup chain.
    /// </summary>
    public static IQueryable<Contract> QueryMainContractsIncludingContractDepartments(this JalbenoContext ctx, int personId, DateOnlyPeriod period) {
      return ctx.ContractsWithDefaultFilter(period)
        .Include(v => v.ContractDepartments.Where(n => (n.StartDate <= period.End || n.StartDate == null) && (n.EndDate >= period.Start || n.EndDate == null) && n.IsMainWorkArea)).ThenInclude(v => v.WorkArea.Department.OwnerGroup)
        .Where(n => n.PersonId == personId);
    }
    
    /// <summary>
    /// Returns every non-canceled contract of the person that overlaps the period, not only the
    /// primary one.
    /// </summary>
    public static IQueryable<Contract> QueryMainContracts(this JalbenoContext ctx, int personId, DateOnlyPeriod period) {
      return ctx.ContractsWithDefaultFilter(period)
        .Where(n => n.PersonId == personId);
    }

    public static async Task<IList<Contract>> GetMainContracts(this JalbenoContext ctx, int personId, DateOnlyPeriod period) {
      return await ctx.QueryMainContracts(personId, period).ToListAsync();
    }

    /// <summary>
    /// Loads all ContractDepartments of the chosen contract and then filters them in memory with
    /// Period.OverlapsWith. Returns the first overlapping one, or null.
    /// </summary>
    public static async Task<ContractDepartment?> GetMainContractDepartment(this JalbenoContext ctx, int personId, DateOnlyPeriod period) {
      Contract? contract = await ctx.ContractsWithDefaultFilter(period)
        .Include(n => n.ContractDepartments)
        .Where(n => n.PersonId == personId)
        .OrderByDescending(v => v.IsPrimaryContract)
        .FirstOrDefaultAsync();
      if (contract == null) return null;
      return contract.ContractDepartments.FirstOrDefault(n => n.Period.OverlapsWith(period));
    }

    /// <summary>
    /// Tries three lookups in order: the season containing today, then the earliest season starting
    /// after today, then the latest season that started on or before today.
    /// </summary>
    public static async Task<Season?> GetDefaultSeason(this JalbenoContext ctx) {
      var today = DateOnly.FromDateTime(DateTime.Today);
      Season? season = await ctx.Seasons
        .Where(s => s.StartDate <= today && s.EndDate >= today)
        .FirstOrDefaultAsync();
      if (season == null) {
        season = await ctx.Seasons
          .Where(v => v.StartDate > today)
          .OrderBy(v => v.StartDate)
          .FirstOrDefaultAsync();
        if (season == null) {
          season = await ctx.Seasons
            .Where(v => v.StartDate <= today)
            .OrderByDescending(v => v.StartDate)
            .FirstOrDefaultAsync();
          // Null is returned only when none of the three queries finds a season.
          if (season == null) {
            return null;
          }
        }
      }
      return season;
    }

    public static IQueryable<User> QueryUserWithPersonAndPersonContactData(this JalbenoContext ctx, int userId) {
      // Only the user with the given userId is returned.
      return ctx.Users
        .Where(x => x.UserId == userId)
        .Include(x => x.Person)
          .ThenInclude(x => x.PersonContactData)
            .ThenInclude(x => x.CommunicationType);
    }

    public static IQueryable<Person> QueryPersonWithContactData(this JalbenoContext ctx) {
      return ctx.Persons
        .Include(x => x.PersonContactData)
        .ThenInclude(x => x.CommunicationType);
    }

    /// <summary>
    /// IgnoreQueryFilters lifts every global query filter on Seasons, not only one tied to
    /// permissions.
    /// </summary>
    public static IQueryable<Season> Seasons(this JalbenoContext ctx, DateOnlyPeriod period, bool onlyWithPermission = true) {
      var seasons = ctx.Seasons.Where(n => n.StartDate <= period.End && n.EndDate >= period.Start);
      if (!onlyWithPermission)
        seasons = seasons.IgnoreQueryFilters();
      return seasons;
    }

    /// <summary>
    /// Single-date variant of the period overload above; both bounds are inclusive.
    /// </summary>
    public static IQueryable<Season> Seasons(this JalbenoContext ctx, DateOnly date, bool onlyWithPermission = true) {
      var seasons = ctx.Seasons.Where(n => n.StartDate <= date && n.EndDate >= date);
      if (!onlyWithPermission)
        seasons = seasons.IgnoreQueryFilters();
      return seasons;
    }

    /// <summary>
    /// Users in includeUsers are returned even if they are inactive or don't match the search. A
    /// null or empty search matches every active user. The ids are copied to an array once, so the
    /// expression holds a fixed list.
    /// </summary>
    public static IQueryable<User> Search(this IQueryable<User> users, string search, IEnumerable<int>? includeUsers = null) {
      var including = includeUsers == null ? Array.Empty<int>() : includeUsers.ToArray();
      var result = users.Where(x => including.Contains(x.UserId) || (!x.IsInactive && (string.IsNullOrEmpty(search)
        || x.UserName.Contains(search)
        || x.Person.FirstName.Contains(search)
        || x.Person.LastName.Contains(search))));
      return result;
    }

    /// <summary>
    /// Loads each user's UserGroupMemberUserGroups together with the User of each entry.
    /// </summary>
    public static IQueryable<User> IncludingGroupMembers(this IQueryable<User> users) {
      return users
        .Include(n => n.UserGroupMemberUserGroups)
        .ThenInclude(n => n.User);
    }
  }
}
