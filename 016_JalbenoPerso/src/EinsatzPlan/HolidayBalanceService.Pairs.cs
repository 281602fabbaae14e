using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of HolidayBalanceService the first commit lacks: pairing the contracts' holidays with their balances.
    public partial class HolidayBalanceService
    {
        /// <summary>
        /// The holidays worked (roster days with a positive holiday count) and the days taken off for them (a negative
        /// count) of the contracts, from the start month to the end of the loaded range, paired in date order: each
        /// balance day goes with the earliest holiday still open; holidays without one, and balances without a
        /// holiday, stand alone.
        /// </summary>
        private IDictionary<ts_DataContract, IList<HolidayBalancePair>> GetHolidayBalance(IEnumerable<ts_DataContract> contracts, YearMonth startMonth)
        {
            var list = contracts.ToList();
            var result = new Dictionary<ts_DataContract, IList<HolidayBalancePair>>();
            if (list.Count == 0)
                return result;

            var period = new Zeitraum(startMonth.GetFirstDate(false), m_maxDate);
            var days = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(period) { Contracts = list })
                .GetDutyDays().Where(n => n.HolidayCount != 0).ToLookup(n => n.ContractId);
            foreach (var contract in list)
            {
                var pairs = new List<HolidayBalancePair>();
                var open = new Queue<HolidayBalancePair>();
                foreach (var day in days[contract.ContractId].OrderBy(n => n.Date))
                {
                    if (day.HolidayCount > 0)
                    {
                        var pair = new HolidayBalancePair { Holiday = day };
                        pairs.Add(pair);
                        open.Enqueue(pair);
                    }
                    else if (open.Count > 0)
                        open.Dequeue().Balance = day;
                    else
                        pairs.Add(new HolidayBalancePair { Balance = day });
                }
                result.Add(contract, pairs);
            }
            return result;
        }
    }
}
