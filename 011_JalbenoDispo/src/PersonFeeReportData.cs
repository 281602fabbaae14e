/*
 * Holds one person's cast entries and fee items for the fee report, and replaces a null list with
 * an empty one so the report code can enumerate both without null checks.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Dispo
{
    internal class PersonFeeReportData
    {
        public List<ts_DataCast> Cast { get; private set; }
        public List<FeeCastItems> Fees { get; private set; }

        public PersonFeeReportData(List<ts_DataCast> cast, List<FeeCastItems> fees)
        {
            Cast = cast ?? new List<ts_DataCast>();
            Fees = fees ?? new List<FeeCastItems>();
        }
    }
}
