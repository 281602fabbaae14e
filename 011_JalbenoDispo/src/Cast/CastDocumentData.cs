/*
 * Joins the roles of one production part with their possible casts and returns them split by
 * role-type flag or category. Each list is sorted, and each can also be grouped by role. When
 * production parts are supported, the constructor keeps only the roles of the given production id,
 * while the unfiltered set stays in m_allRoles so ProductionPartsData can build one child instance
 * per part from it. Every list property runs GetRoleCastIterator again on each read.
 * GetCastByWorkArea also loads contracts of the optional department and pairs them with casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
public class CastDocumentData
{
    /// <summary>
    /// When null, GetDepartmentContracts returns an empty list and GetCastByWorkArea yields no
    /// groups.
    /// </summary>
    [CanBeNull]
    private readonly ts_DataDepartment m_department;

    /// <summary>
    /// Unfiltered roles as passed in; ProductionPartsData filters these per part, independent of
    /// m_roles.
    /// </summary>
    private readonly IEnumerable<ts_DataRole>     m_allRoles;
    private readonly IEnumerable<PossibleCast>    m_cast;
    /// <summary>
    /// Roles the list properties work on: either all passed roles or only those of productionId,
    /// chosen in the constructor.
    /// </summary>
    private readonly IEnumerable<ts_DataRole>     m_roles;
    /// <summary>
    /// When true, roles with no matching cast still appear with a null cast; passed to
    /// GetRoleCastIterator as withNN.
    /// </summary>
    private readonly bool                         m_withUncastedRoles;
    public CastDocumentData(ts_DataActivity                activity,
                            IEnumerable<ts_DataRole>       roles,
                            IEnumerable<PossibleCast>      cast,
                            int                            productionId,
                            [CanBeNull] ts_DataDepartment  department,
                            bool                           withUncastedRoles,
                            bool                           supportsProductionPartsData)
    {
        // A production without parts is rejected up front, since the Part lookup below would
        // otherwise fail in First with a less descriptive exception.
        if (activity.Production.ProductionParts.Count == 0)
        {
            throw new ArgumentException(string.Format(Resources.CastDocumentData_ProductionHasNoPartsException, activity.Production.Title));
        }

        m_department = department;

        Activity = activity;
        // Without part support every passed role is used as is; child instances from
        // ProductionPartsData pass false because their roles are already filtered.
        if (!supportsProductionPartsData)
        {
            m_roles = roles;
        }
        else
        {
            m_roles = roles.Where(r => r.ProductionId == productionId);
        }

        m_allRoles          = roles;
        m_cast              = cast;
        m_withUncastedRoles = withUncastedRoles;

        AreProductionPartsSupported = supportsProductionPartsData;
        // First throws when no part has ChildProductionId equal to productionId, so the id must
        // name one of the production's parts.
        Part                        = activity.Production.ProductionParts.First(p => p.ChildProductionId == productionId).ChildProduction;
    }

    public ts_DataActivity  Activity { get; }


    [NotNull]
    public IList<RoleCastOrNN> Actors
    {
        get
        {
            // Only roles whose type has IsSoli set; Collectives and LeadingTeam below follow the
            // same pattern with IsCollective and IsLeading.
            var actors = GetRoleCastIterator(m_roles.Where(r => r.RoleType.IsSoli), m_cast, m_withUncastedRoles)
                .ToList();
            return actors;
        }
    }

    /// <summary>
    /// GroupBy keeps the sorted order from GetRoleCastIterator, so groups appear in role Pos order
    /// and entries inside a group keep their cast order.
    /// </summary>
    [NotNull]
    public IList<IGrouping<ts_DataRole, RoleCastOrNN>> ActorsGroupedByRole => Actors
                                                                              .GroupBy(a => a.Role)
                                                                              .ToList();
    public bool AreProductionPartsSupported { get; }

    [NotNull]
    public IList<RoleCastOrNN> Collectives
    {
        get
        {
            var collectives = GetRoleCastIterator(m_roles.Where(r => r.RoleType.IsCollective), m_cast, m_withUncastedRoles)
                .ToList();
            return collectives;
        }
    }

    [NotNull]
    public IList<IGrouping<ts_DataRole, RoleCastOrNN>> CollectivesGroupedByRole => Collectives
                                                                                  .GroupBy(c => c.Role)
                                                                                  .ToList();
    [NotNull]
    public IList<RoleCastOrNN> LeadingTeam
    {
        get
        {
            var leadingTeam = GetRoleCastIterator(m_roles.Where(r => r.RoleType.IsLeading), m_cast, m_withUncastedRoles)
                .ToList();
            return leadingTeam;
        }
    }

    [NotNull]
    public IList<IGrouping<ts_DataRole, RoleCastOrNN>> LeadingTeamGroupedByRole => LeadingTeam.GroupBy(l => l.Role)
                                                                                   .ToList();

    public ts_DataProduction Part { get; }

    /// <summary>
    /// A lazy iterator: each part's instance is built only as the sequence is enumerated, and
    /// enumerating twice builds new instances.
    /// </summary>
    [NotNull]
    public IEnumerable<CastDocumentData> ProductionPartsData
    {
        get
        {
            foreach (var part in Activity.Production.ProductionParts)
            {
                // Parts whose child is the parent production itself are skipped, so the production
                // is not listed as its own part.
                if (part.ChildProductionId == part.ParentProductionId)
                {
                    continue;
                }

                // Roles come from m_allRoles, not m_roles, so each part gets its own roles even
                // when this instance was filtered to another production id.
                var parentRoles      = m_allRoles.Where(r => r.ProductionId == part.ChildProductionId)
                                                 .ToList();
                // The full cast list is passed on, and GetRoleCastIterator matches it to the
                // part's roles by RoleId, so casts of other parts drop out. Passing false keeps
                // the constructor from filtering the roles a second time.
                var castDocumentData = new CastDocumentData(Activity, parentRoles, m_cast, part.ChildProductionId, m_department, m_withUncastedRoles, false);
                yield return castDocumentData;
            }
        }
    }

    private IList<ts_DataContract> GetDepartmentContracts(Zeitraum period)
    {
        // No department means no contracts to look up, so an empty list is returned without a
        // query.
        if (m_department == null)
        {
            return new List<ts_DataContract>(0);
        }

        // Loads contracts matching the department and period through ts_DataContract_C on
        // ts_evt.aktConnection, with a null user argument.
        return new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { Department = m_department, Period = period }, (ts_DataUser)null);
    }


    public IList<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>> GetCastByWorkArea
    {
        get
        {
            var contracts = GetDepartmentContracts(Activity.Period);

            var couples = new List<Tuple<ts_DataContract, RoleCastOrNN>>();

            // Only possible casts that carry an actual Cast take part, and these come from m_cast,
            // so unlike the role lists they are not limited to m_roles.
            foreach (var cast in m_cast.Where(n => n.Cast != null))
            {
                // A cast with a ContractId matches only that contract, while one without matches
                // every contract of the same person. Example: a cast without ContractId whose
                // person holds two department contracts yields two pairs.
                foreach (var contract in contracts.Where(c => cast.Cast.ContractId.HasValue && c.ContractId == cast.Cast.ContractId.Value ||
                                                              !cast.Cast.ContractId.HasValue && c.PersonId == cast.Person.PersonId))
                {
                    couples.Add(Tuple.Create(contract, new RoleCastOrNN(cast.Role, cast)));
                }
            }

            // Pairs are grouped by the work area of the contract's department in the activity
            // period. Groups are then ordered by the work area's Sort value; pairs without a work
            // area form one group that comes last.
            return couples.GroupBy(wa).OrderBy(a => a.Key == null).ThenBy(a => a.Key?.Sort).ToList();
        }
    }

    /// <summary>
    /// Same join as the role-type lists, but it selects roles whose RoleTypeCategory equals
    /// roleGroup.
    /// </summary>
    [NotNull]
    public IList<RoleCastOrNN> GetLeadingTeamCast(ts_DataRoleTypeCategory roleGroup)
        => GetRoleCastIterator(m_roles.Where(r => r.RoleType.RoleTypeCategory == roleGroup),
                               m_cast,
                               m_withUncastedRoles).ToList();

    [NotNull]
    public IList<IGrouping<ts_DataRole, RoleCastOrNN>> GetLeadingTeamCastGroupedByRole(ts_DataRoleTypeCategory roleGroup) => GetLeadingTeamCast(roleGroup).GroupBy(l => l.Role)
                                                                                                                                                          .ToList();

    /// <summary>
    /// Iterate over the <see cref="ts_DataRole"/> and join it with relevant <see cref="ts_DataCast"/> iff such cast exists
    /// </summary>
    /// <param name="roles">the roles to iterate on</param>
    /// <param name="cast">the casts to join</param>
    /// <param name="withNN">denotes if NameLess casts should be treated, e.g. if NameLess casts should be joined with the roles. if true, NameLess casts are showed as well </param>
    [NotNull]
    private static IEnumerable<RoleCastOrNN> GetRoleCastIterator(IEnumerable<ts_DataRole>  roles, IEnumerable<PossibleCast> cast, bool withNN)
    {
        IEnumerable<RoleCastOrNN> castIterator;
        if (withNN)
        {
            // Left outer join: DefaultIfEmpty turns a role without casts into one entry with a
            // null cast, and a role with three casts into three entries.
            castIterator = roles.GroupJoin(cast, role => role.RoleId, c => c.Role.RoleId, (role, rolecast) => new { role, rolecast })
              .SelectMany(a => a.rolecast.DefaultIfEmpty(), (a, rc) => new RoleCastOrNN(a.role, rc));
        }
        else
        {
            // Same join, but entries with a null cast are dropped, so roles without any cast
            // vanish entirely.
            castIterator = roles.GroupJoin(cast, role => role.RoleId, c => c.Role.RoleId, (role, rolecast) => new { role, rolecast })
              .SelectMany(a => a.rolecast.DefaultIfEmpty(), (a, rc) => new { a, rc })
              .Where(a => a.rc != null)
              .Select(a => new RoleCastOrNN(a.a.role, a.rc));
        }

        // Sorts by role Pos, then by CastOrderIndex, with a missing cast or inner Cast sorting
        // last through int.MaxValue. Ties are broken by the Sort of the contract's department at
        // the activity's Date2, or 0 when any link is missing. Example: two casts of one role, one
        // with CastOrderIndex 2 and one with no inner Cast, come out in that order.
        IOrderedEnumerable<RoleCastOrNN> sortedByRoleThenBySoli = castIterator.OrderBy(r => r.Role.Pos).ThenBy(r => r.Cast == null ? int.MaxValue
                                                                                                                                     : r.Cast.Cast == null ? int.MaxValue
                                                                                                                                                           : r.Cast.Cast.CastOrderIndex)
                                                                              .ThenBy(r => r.Cast?.Cast?.Contract?.GetContractDepartment(r.Cast == null ? Date.Today : r.Cast.Activity.Date2)?.Sort ?? 0);

        return sortedByRoleThenBySoli;
    }

    /// <summary>
    /// Key selector for GetCastByWorkArea: the work area of the pair's contract department in the
    /// activity period, or null when no department is found.
    /// </summary>
    private ts_DataWorkArea wa(Tuple<ts_DataContract, RoleCastOrNN> c)
    {
        var department = c.Item1.GetContractDepartment(Activity.Period);
        return department?.WorkArea;
    }
}
}
