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
            q.Equal("DutyRosterTypeId", DutyRosterType?.DutyRosterTypeId ?? ts_DataRosterType_C.ArbeitsplanId);
            q.OrderBy = $"{q.C("Date")}, {q.C("ContractId")}";
        }
    }
}
