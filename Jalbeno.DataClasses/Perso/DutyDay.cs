using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One day of a contract's duty roster: the roster row with its three shift slots.</summary>
    public class DutyDay
    {
        private readonly Dictionary<ts_Schicht, DutyDayShift> m_shifts = new Dictionary<ts_Schicht, DutyDayShift>();

        public DutyDay(ts_DataDutyRoster dutyRoster)
        {
            DutyRoster = dutyRoster ?? throw new ArgumentNullException(nameof(dutyRoster));
        }

        public ts_DataDutyRoster DutyRoster { get; }
        public DateTime Date => DutyRoster.Date;
        public Date Date2 => new Date(DutyRoster.Date);
        public ts_DataContract Contract => DutyRoster.Contract;
        public int ContractId => DutyRoster.ContractId;
        public int DutyRosterTypeId => DutyRoster.DutyRosterTypeId;

        /// <summary>The shift of the slot (1 to 3); an empty shift when the slot is unused.</summary>
        public DutyDayShift GetWorkShift(ts_Schicht shift)
        {
            if (!m_shifts.TryGetValue(shift, out var result))
                m_shifts[shift] = result = DutyRoster.GetShift(shift);
            return result;
        }

        public IList<DutyDayShift> WorkShifts => new[] { ts_Schicht.ts_S1, ts_Schicht.ts_S2, ts_Schicht.ts_S3 }.Select(GetWorkShift).ToList();

        /// <summary>The used shifts of the day in slot order.</summary>
        public IEnumerable<IShift> GetWorkShifts() => WorkShifts.Where(n => !n.IsEmpty);

        public override string ToString() => $"{Contract} {Date:d}";
    }
}
