/*
 * Builds the query conditions for selecting payment orders: each property that is set adds one
 * condition, and unset ones add nothing. Simple criteria compare a column with a value or a list.
 * The billing period, cost unit and work areas become written-out SQL with parameters, the latter
 * two as EXISTS subqueries on the position table and on contracts. ToString lists the set criteria
 * in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.CashCommand
{
    /// <summary>Selects payment orders; every criterion given narrows the selection.</summary>
    public class CashCommandFilter : ts_DataFilter
    {
        /// <summary>Orders whose billing period (without one: cash date) touches this period.</summary>
        public Zeitraum? BillingPeriod { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        /// <summary>Orders with a position on this cost unit.</summary>
        public ts_DataCostUnit CostUnit { get; set; }
        /// <summary>Orders of persons with a contract in one of these work areas during the billing period.</summary>
        public IEnumerable<ts_DataWorkArea> Workareas { get; set; }
        public IEnumerable<ts_DataAllocationGroup> AllocationGroups { get; set; }
        public IEnumerable<ts_DataOwnerGroup> ModulGroups { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            if (BillingPeriod is Zeitraum p)
            {
                string start = q.C("BillingPeriodStart"), end = q.C("BillingPeriodEnd"), cash = q.C("CashDate");
                string ps = q.P(p.Start.Date), pe = q.P(p.End.Date);
                // An order without a billing start matches when its cash date lies in the period;
                // otherwise its billing range must overlap it, and an open end counts as
                // unbounded. Example: period from day 1 to day 31, billing start on day 15 and no
                // end gives start <= day 31 and end null, so it matches.
                q.Where($"({start} IS NULL AND {cash} BETWEEN {ps} AND {pe}) OR ({start} <= {pe} AND ({end} IS NULL OR {end} >= {ps}))");
            }
            if (Person != null) q.Equal("PersonId", Person.PersonId);
            if (Persons != null) q.In("PersonId", Persons.Select(n => n.PersonId));
            // The subquery reaches the outer row through its quoted table name; cp names the
            // position table.
            if (CostUnit != null)
                q.Where($"EXISTS (SELECT 1 FROM {q.T("CashCommandPos")} cp WHERE cp.{q.C("CashCommandId", "CashCommandPos")} = {TsDBA.Quote(q.Table)}.{q.C("CashCommandId")} AND cp.{q.C("CostUnitId", "CashCommandPos")} = {q.P(CostUnit.CostUnitId)})");
            if (Workareas != null)
            {
                var ids = Workareas.Select(n => n.WorkAreaId).Distinct().ToList();
                // With no work areas the list becomes IN (NULL), which matches no row, so an empty
                // collection excludes every order instead of lifting the filter.
                var inList = ids.Count == 0 ? "NULL" : string.Join(", ", ids.Select(n => q.P(n)));
                // Only with a billing period are assignments limited to those overlapping it, an
                // open start or end counting as unbounded; without one any assignment in the work
                // areas counts.
                var period = BillingPeriod is Zeitraum bp
                    ? $" AND (cd.{q.C("StartDate", "ContractDepartments")} IS NULL OR cd.{q.C("StartDate", "ContractDepartments")} <= {q.P(bp.End.Date)}) AND (cd.{q.C("EndDate", "ContractDepartments")} IS NULL OR cd.{q.C("EndDate", "ContractDepartments")} >= {q.P(bp.Start.Date)})"
                    : string.Empty;
                // The join to Contracts supplies the person column that is compared with the
                // order's PersonId.
                q.Where($"EXISTS (SELECT 1 FROM {q.T("ContractDepartments")} cd JOIN {q.T("Contracts")} c ON c.{q.C("ContractId", "Contracts")} = cd.{q.C("ContractId", "ContractDepartments")} " +
                        $"WHERE c.{q.C("PersonId", "Contracts")} = {TsDBA.Quote(q.Table)}.{q.C("PersonId")} AND cd.{q.C("WorkAreaId", "ContractDepartments")} IN ({inList}){period})");
            }
            if (AllocationGroups != null) q.In("AllocationGroupId", AllocationGroups.Select(n => n.AllocationGroupId));
            if (ModulGroups != null) q.In("OwnerGroupId", ModulGroups.Select(n => n.OwnerGroupId));
        }

        /// <summary>The criteria set, as text for printouts.</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            // An end of DateTime.MaxValue stands for an open period and prints as nothing after
            // the dash.
            if (BillingPeriod is Zeitraum p) parts.Add($"{p.Start:d} - {(p.End == DateTime.MaxValue ? string.Empty : p.End.ToString("d"))}");
            if (Person != null) parts.Add(Person.ToString());
            if (Persons != null) parts.Add(string.Join(", ", Persons));
            if (CostUnit != null) parts.Add(CostUnit.ToString());
            if (Workareas != null) parts.Add(string.Join(", ", Workareas));
            if (AllocationGroups != null) parts.Add(string.Join(", ", AllocationGroups));
            if (ModulGroups != null) parts.Add(string.Join(", ", ModulGroups));
            // With no criteria set the result is an empty string.
            return string.Join("; ", parts);
        }
    }
}
