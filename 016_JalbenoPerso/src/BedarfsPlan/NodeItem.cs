/*
 * Presents one contract's duty-roster days for a period as a row with a name and three editable
 * shift texts. Values asks the roster manager for the entries once and caches them. Value picks
 * the day whose date equals the period start, and it checks the first entry before searching the
 * rest. Each shift setter first makes sure a day entry exists and then hands the text to the
 * roster manager, which applies it to that day.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.BedarfsPlan
{
	public class NodeItem
	{
		private readonly DienstplanManager m_rosterManager;

		private IList<DutyDay> m_values;

		public NodeItem(ts_DataContract contract, DienstplanManager rosterManager, Zeitraum period)
		{
			Contract = contract;
			m_rosterManager = rosterManager;
			Period = period;
		}

		public Zeitraum Period { get; }

		[CanBeNull]
		public DutyDay Value
		{
			get
			{
				if (Values.Count <= 0)
					return null;

				// This check avoids a search when the first cached entry is already the start day.
				if(Values[0].Date == Period.Start.Date)
					return Values[0];

				return Values.FirstOrDefault(v => v.Date == Period.Start.Date);
			}
		}

		public IList<DutyDay> Values
		{
			get
			{
				if (m_values != null)
					return m_values;

				// The result stays cached for the node's lifetime; only the shift setters replace
				// it.
				m_values = m_rosterManager.GetDutyRosterEntries(Contract, Period, PeriodComparisonType.Full);

				return m_values;
			}
		}

		public ts_DataContract Contract { get; }

		public IList<WorkShift> WorkShifts
		{
			get
			{
				// This flattens the shifts of all cached days and keeps only those that have a
				// period overlapping this node's period.
				return Values.SelectMany(n => n.WorkShifts
					.Where(ws => ws.Period.HasValue && ws.Period.Value.OverlapsWith(Period)).Cast<WorkShift>()).ToList();
			}
		}

		public string Name => Contract.PersonName;

		public string Shift1
		{
			get
			{
				if (Value != null)
					return Value.GetWorkShift(ts_Schicht.Schicht_1).DisplayString;
				return string.Empty;
			}

			set
			{
				// With no entry for the start day, the cache is replaced by one new entry from the
				// manager, so the Value read in the next statement finds it.
				if (Value == null)
					m_values = new List<DutyDay> { m_rosterManager.GetDienstplanEintrag(Contract, Period.Start, true) };
				m_rosterManager.ApplyString(Value, ts_Schicht.Schicht_1, value);
			}
		}

		public string Shift2
		{
			get
			{
				if (Value != null)
					return Value.GetWorkShift(ts_Schicht.Schicht_2).DisplayString;
				return string.Empty;
			}

			set
			{
				if (Value == null)
					m_values = new List<DutyDay> { m_rosterManager.GetDienstplanEintrag(Contract, Period.Start, true) };
				m_rosterManager.ApplyString(Value, ts_Schicht.Schicht_2, value);
			}
		}

		public string Shift3
		{
			get
			{
				if (Value != null)
					return Value.GetWorkShift(ts_Schicht.Schicht_3).DisplayString;
				return string.Empty;
			}

			set
			{
				if (Value == null)
					m_values = new List<DutyDay> { m_rosterManager.GetDienstplanEintrag(Contract, Period.Start, true) };
				m_rosterManager.ApplyString(Value, ts_Schicht.Schicht_3, value);
			}
		}
	}
}
