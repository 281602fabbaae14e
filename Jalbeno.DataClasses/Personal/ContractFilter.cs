using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Selects contracts by person, key or a period they overlap.</summary>
    public class ContractFilter : ts_DataFilter
    {
        public ContractFilter() { }
        public ContractFilter(int contractId) { ContractIds = new[] { contractId }; }

        public int? PersonId { get; set; }
        public IEnumerable<int> ContractIds { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public bool ShowCanceled { get; set; } = true;
        /// <summary>The span the contracts overlap (Start to End; an open side is unbounded).</summary>
        public Jalbeno.Framework.Tools.Zeitraum Period
        {
            get => new Jalbeno.Framework.Tools.Zeitraum(Start, End);
            set
            {
                Start = value.Start == DateTime.MinValue ? null : value.Start;
                End = value.End == DateTime.MaxValue ? null : value.End;
            }
        }

        protected internal override void Apply(ts_Query q)
        {
            if (PersonId != null) q.Equal("PersonId", PersonId);
            if (ContractIds != null) q.In("ContractId", ContractIds);
            if (End != null) q.Where($"{q.C("StartDate")} IS NULL OR {q.C("StartDate")} <= {q.P(End.Value.Date)}");
            if (Start != null) q.Where($"{q.C("EndDate")} IS NULL OR {q.C("EndDate")} >= {q.P(Start.Value.Date)}");
            if (!ShowCanceled) q.Where($"NOT {q.C("IsCanceled")}");
        }
    }
}
