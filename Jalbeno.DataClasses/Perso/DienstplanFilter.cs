using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Selects duty-roster days in a period, of a contract and of a roster type (the work plan when none is set).</summary>
    public class DienstplanFilter : ts_DataFilter
    {
        public DienstplanFilter(Zeitraum period) { Period = period; }

        public Zeitraum Period { get; set; }
        public ts_DataContract Contract { get; set; }
        public ts_DataRosterType DutyRosterType { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            q.Where($"{q.C("Date")} >= {q.P(Period.Start.Date)}");
            q.Where($"{q.C("Date")} <= {q.P(Period.End.Date)}");
            if (Contract != null) q.Equal("ContractId", Contract.ContractId);
            if (DienstplanEintragArten != null) q.In("DutyRosterTypeId", DienstplanEintragArten.Select(n => n.DutyRosterTypeId));
            else q.Equal("DutyRosterTypeId", DutyRosterType?.DutyRosterTypeId ?? ts_DataRosterType_C.ArbeitsplanId);
            ApplyMore(q);
            q.OrderBy = $"{q.C("Date")}, {q.C("ContractId")}";
        }

        /// <summary>Days of these contracts only.</summary>
        public IEnumerable<ts_DataContract> Contracts { get; set; }
        /// <summary>Days of the contracts of these work-area assignments only.</summary>
        public IEnumerable<ts_DataContractDepartment> ContracralviVia { get; set; }
        /// <summary>Days of contracts assigned to a work area of the department in the period.</summary>
        public ts_DataDepartment Department { get; set; }
        public IEnumerable<ts_DataDepartment> Departments { get; set; }
        /// <summary>Days of these roster types instead of <see cref="DutyRosterType"/>.</summary>
        public IList<ts_DataRosterType> DienstplanEintragArten { get; set; }

        private void ApplyMore(ts_Query q)
        {
            if (Contracts != null) q.In("ContractId", Contracts.Select(n => n.ContractId));
            if (ContracralviVia != null) q.In("ContractId", ContracralviVia.Select(n => n.ContractId).Distinct());
            var departments = Department != null ? new[] { Department }.Concat(Departments ?? Enumerable.Empty<ts_DataDepartment>()) : Departments;
            if (departments == null) return;
            var ids = departments.Select(n => q.P(n.DepartmentId)).DefaultIfEmpty("NULL");
            string cd(string column) => "cd." + q.C(column, "ContractDepartments", "ContractDepartment");
            q.Where($"EXISTS (SELECT 1 FROM {q.T("ContractDepartments", "ContractDepartment")} cd JOIN {q.T("WorkAreas", "WorkArea")} w ON w.{q.C("WorkAreaId", "WorkAreas", "WorkArea")} = {cd("WorkAreaId")}"
                + $" WHERE {cd("ContractId")} = {Connection.TsDBA.Quote(q.Table)}.{q.C("ContractId")} AND w.{q.C("DepartmentId", "WorkAreas", "WorkArea")} IN ({string.Join(", ", ids)})"
                + $" AND ({cd("StartDate")} IS NULL OR {cd("StartDate")} <= {q.P(Period.End.Date)}) AND ({cd("EndDate")} IS NULL OR {cd("EndDate")} >= {q.P(Period.Start.Date)}))");
        }
    }
}
