/*
 * Builds a per-role-type, per-day summary of staffing demand for a period. Activities with their
 * jobs are flattened into Anforderung demands. The role types with real demand become the rows of
 * a Zeitplan, and each day of the period becomes a column. For every cell,
 * GetAuffuehrungsanforderung sweeps that day's demands in start order to track how many people are
 * needed and cast at each start and end time, then keeps the peak inside the early, midday and
 * evening bands and gathers tooltip text per band. RefreshData later rebuilds chosen days against
 * the rows fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso.Anforderung;
using Jalbeno.Framework.C5;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Forms.Personaleinsatzplaner;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class AuffuehrungsanforderungenManager
	{
		/// <summary>
		/// Demands whose activity has this production id get the day-duty tooltip text instead of
		/// activity details.
		/// </summary>
		private const int DayDutyProductionId = -2;

		private Zeitraum m_period;
		/// <summary>
		/// Row keys of m_data, fixed in LoadData; FillData writes cells only for these role types.
		/// </summary>
		private ts_DataRoleType[] m_abGruppen;
		private Zeitplan<ts_DataRoleType, Auffuehrungsanforderung> m_data;

		public AuffuehrungsanforderungenManager(Zeitraum period, Dictionary<Date, List<ActivityWithJobs>> activities)
		{
			m_period = period;
			// m_period must be set first, since LoadData builds the grid from it and walks its
			// days.
			LoadData(activities);
		}

		private static IDictionary<Date, IList<Anforderung>> Convert(Dictionary<Date, List<ActivityWithJobs>> activities)
		{
			IDictionary<Date, IList<Anforderung>> result = new Dictionary<Date, IList<Anforderung>>(activities.Count);
			foreach (var pair in activities)
			{
				// A day keeps its key even when every job is filtered out, and then holds an empty
				// list.
				result.Add(pair.Key, pair.Value.SelectMany(GetDemands).ToList());
			}
			return result;
		}

		public static IEnumerable<Anforderung> GetDemands(ActivityWithJobs aJobs)
		{
			// One demand per job: IstZahl counts non-deleted cast entries and is 0 with no cast
			// list, TechnicalCast joins the key names of every cast entry, deleted ones included,
			// and jobs with neither target nor actual count are dropped.
			return aJobs.Jobs.Select(j => new Anforderung
			{
				Activity = aJobs.Activity,
				RoleType = j.RoleType,
				TechnicalJob = j.ExistingJob,
				Role = j.JobRole,
				Von = j.Start,
				Bis = j.End,
				ContainsJourneyTimes = j.ContainsJourneyTimes,
				SollZahl = j.PersonCount,
				IstZahl = j.TechnicalCast?.Count(nn => !nn.IsDeleted) ?? 0,
				Info = j.JobRole.ShortName,
				TechnicalCast = j.TechnicalCast?.JoinToString(", ", n2 => n2.Person.KeyName)
			}).Where(n => n.SollZahl != 0 || n.IstZahl != 0);
		}

		private void LoadData(Dictionary<Date, List<ActivityWithJobs>> activities)
		{
			var anforderungen = Convert(activities);
			// Only role types with a nonzero target over a non-empty time span get a row, ordered
			// by Pos; a role that has cast people but no target gets no row.
			m_abGruppen = anforderungen.SelectMany(n => n.Value)
				.Where(n => n.SollZahl != 0 && n.Von != n.Bis)
				.Select(n => n.RoleType)
				.Distinct()
				.OrderBy(n => n.Pos)
				.ToArray();

			m_data = new Zeitplan<ts_DataRoleType, Auffuehrungsanforderung>(m_period, m_abGruppen);

			// Walks every calendar day from start to end inclusive; days without demands get no
			// SetData call.
			var day = m_period.Start.Date;
			while (day <= m_period.End.Date)
			{
				IList<Anforderung> dayAnforderungen;
				if (anforderungen.TryGetValue(Date.FromDateTime(day), out dayAnforderungen))
				{
					FillData(dayAnforderungen, day);
				}

				day = day.AddDays(1);
			}
		}

		public ts_DataRoleType[] RoleTypes
		{
			get { return m_abGruppen; }
		}

		public void RefreshData(Zeitraum period, Dictionary<Date, List<ActivityWithJobs>> activities)
		{
			// Only days inside the constructed period can be refreshed, and rows are not
			// recomputed, so a role type that first appears here gets no row.
			if (!m_period.ContainsPeriod(period))
				throw new ArgumentOutOfRangeException(nameof(period));

			var anforderungen = Convert(activities);
			foreach (var day in period.Days)
			{
				// Clearing first means a day that no longer has demands ends up empty instead of
				// keeping its old values.
				m_data.DeleteColumnData(day);

				IList<Anforderung> dayAnforderungen;
				if (anforderungen.TryGetValue(Date.FromDateTime(day), out dayAnforderungen))
				{
					FillData(dayAnforderungen, day);
				}
			}
		}

		/// <summary>
		/// Returns the highest count among points whose time of day lies in the band, or 0 when
		/// none do; only sweep points, which are demand starts and ends, are looked at.
		/// </summary>
		private int GetMax(IList<Auslastungspunkt> liste, Zeitraum period)
		{
			int maximum = 0;
			foreach (var punkt in liste)
			{
				var time = punkt.Zeitpunkt.Time();
				if (period.ContainsDateTime(time))
					maximum = Math.Max(maximum, punkt.Anzahl);
			}

			return maximum;
		}

		public MatrixplanRow<ts_DataRoleType, DateTime, Auffuehrungsanforderung> GetRow(ts_DataRoleType grp)
		{
			return m_data.GetRow(grp);
		}

		public MatrixplanRow<ts_DataRoleType, DateTime, Auffuehrungsanforderung> GetRowByIndex(int rowIndex)
		{
			return m_data.GetRowByIndex(rowIndex);
		}

		public MatrixplanColumn<ts_DataRoleType, DateTime, Auffuehrungsanforderung> GetColumnByIndex(int colIndex)
		{
			return m_data.GetColumnByIndex(colIndex);
		}

		public MatrixplanColumn<ts_DataRoleType, DateTime, Auffuehrungsanforderung> GetColumn(DateTime tag)
		{
			return m_data.GetColumn(tag);
		}

		/// <summary>
		/// Writes a cell for every row, so a role with no demand that day still gets zero counts
		/// and empty tooltips.
		/// </summary>
		private void FillData(ICollection<Anforderung> anforderungen, DateTime day)
		{
			foreach (var gruppe in m_abGruppen)
			{
				Auffuehrungsanforderung anf = GetAuffuehrungsanforderung(anforderungen, gruppe, day);
				m_data.SetData(gruppe, day, anf);
			}
		}

		/// <summary>
		/// Sorts nulls first, then later end time first, with ties broken by later start first;
		/// equal Von and Bis compare as 0.
		/// </summary>
		private class AnforderungPeriodOrderedComparer : IComparer<Anforderung>
		{
			public int Compare(Anforderung x, Anforderung y)
			{
				if (x == null)
				{
					if (y == null)
						return 0;
					return -1;
				}

				if (y == null)
					return 1;

				if (x.Bis < y.Bis)
					return 1;
				if (x.Bis > y.Bis)
					return -1;

				if (x.Von < y.Von)
					return 1;
				if (x.Von > y.Von)
					return -1;

				return 0;
			}
		}

		private Auffuehrungsanforderung GetAuffuehrungsanforderung(ICollection<Anforderung> anforderungen,
																   ts_DataRoleType gruppe,
																   DateTime tag)
		{
			// Only this role type's demands dated on this day take part, processed by start and
			// then end time.
			var sortedDemands = anforderungen.Where(anforderung => anforderung.RoleType == gruppe && anforderung.Date == tag)
				.OrderBy(anforderung => anforderung.Von)
				.ThenBy(anforderung => anforderung.Bis);
			// Each key is an event time, a demand start or end, mapped to the running count right
			// after that event.
			var dictMaxSoll = new Dictionary<DateTime, int>();
			var dictMaxIst = new Dictionary<DateTime, int>();


			// Demands still running at the current start time.
			var stacked = new SortedArray<Anforderung>(new AnforderungPeriodOrderedComparer());
			var tooltipBuilderEarly = new StringBuilder();
			var tooltipBuilderLate = new StringBuilder();
			var tooltipBuilderDay = new StringBuilder();
			// All bands lie on the base date that Time() puts times of day on, and the evening
			// band runs to midnight of the following day.
			var frueh = new Zeitraum(ts_DateTime.GetTime(0, 0), ts_DateTime.GetTime(12, 0));
			var mittag = new Zeitraum(ts_DateTime.GetTime(12, 0), ts_DateTime.GetTime(17, 0));
			var abend = new Zeitraum(ts_DateTime.GetTime(17, 0), ts_DateTime.GetTime(24, 0));

			int currentCountSoll = 0;
			int currentCountIst = 0;

			foreach (var anf in sortedDemands)
			{
				//alle, die jetzt "aufhören" müssen "abgezogen" werden
				for (int j = stacked.Count - 1; j >= 0; j--)
				{
					// A demand that ends exactly when the next one starts is removed before that
					// one is added, so back-to-back demands are not counted together.
					if (stacked[j].Bis <= anf.Von)
					{
						currentCountSoll -= stacked[j].SollZahl;
						currentCountIst -= stacked[j].IstZahl;

						int val = 0;
						// When this end time already has an entry, only this demand's share is
						// taken off it; otherwise the count left after the removal is recorded.
						if (dictMaxSoll.TryGetValue(stacked[j].Bis, out val))
						{
							dictMaxSoll[stacked[j].Bis] = val - stacked[j].SollZahl;
						}
						else
						{
							dictMaxSoll.Add(stacked[j].Bis, currentCountSoll);
						}

						if (dictMaxIst.TryGetValue(stacked[j].Bis, out val))
						{
							dictMaxIst[stacked[j].Bis] = val - stacked[j].IstZahl;
						}
						else
						{
							dictMaxIst.Add(stacked[j].Bis, currentCountIst);
						}

						stacked.RemoveAt(j);
					}
				}

				stacked.Add(anf);
				currentCountSoll += anf.SollZahl;
				currentCountIst += anf.IstZahl;
				int startPointValue = 0;
				// Demands sharing a start time add up on one entry; the first demand at a time
				// records the running total. Example: A from 10:00 to 12:00 needing 2 and B from
				// 11:00 to 13:00 needing 3 record 10:00 as 2 and 11:00 as 5, and the later end
				// points hold lower counts, so SollFrueh comes out as 5.
				if (dictMaxSoll.TryGetValue(anf.Von, out startPointValue))
				{
					dictMaxSoll[anf.Von] = startPointValue + anf.SollZahl;
				}
				else
				{
					dictMaxSoll.Add(anf.Von, currentCountSoll);
				}

				if (dictMaxIst.TryGetValue(anf.Von, out startPointValue))
				{
					dictMaxIst[anf.Von] = startPointValue + anf.IstZahl;
				}
				else
				{
					dictMaxIst.Add(anf.Von, currentCountIst);
				}

				// Moves the demand onto the bands' base date while keeping its length, so its
				// overlap with each band can be measured.
				var vonTime = anf.Von.Time();
				var period = new Zeitraum(vonTime, vonTime + (anf.Bis - anf.Von));
				AddToTooltip(period, anf, tooltipBuilderEarly, frueh);
				AddToTooltip(period, anf, tooltipBuilderDay, mittag);
				AddToTooltip(period, anf, tooltipBuilderLate, abend);
			}

			// Removes whatever is still running after the last start and records each end time in
			// the same way as the loop above.
			for (int i = stacked.Count - 1; i >= 0; i--)
			{
				currentCountSoll -= stacked[i].SollZahl;
				currentCountIst -= stacked[i].IstZahl;
				int val = 0;
				if (dictMaxSoll.TryGetValue(stacked[i].Bis, out val))
				{
					dictMaxSoll[stacked[i].Bis] = val - stacked[i].SollZahl;
				}
				else
				{
					dictMaxSoll.Add(stacked[i].Bis, currentCountSoll);
				}
				if (dictMaxIst.TryGetValue(stacked[i].Bis, out val))
				{
					dictMaxIst[stacked[i].Bis] = val - stacked[i].IstZahl;
				}
				else
				{
					dictMaxIst.Add(stacked[i].Bis, currentCountIst);
				}

				stacked.RemoveAt(i);
			}

			// The event points, in time order, are what GetMax scans for each band.
			var liste = dictMaxSoll.OrderBy(n => n.Key).Select(n => new Auslastungspunkt { Anzahl = n.Value, Zeitpunkt = n.Key }).ToList();
			var listeIst = dictMaxIst.OrderBy(n => n.Key).Select(n => new Auslastungspunkt { Anzahl = n.Value, Zeitpunkt = n.Key }).ToList();

			return new Auffuehrungsanforderung
			{
				SollFrueh = GetMax(liste, frueh),
				SollTag = GetMax(liste, mittag),
				SollAbend = GetMax(liste, abend),
				IstFrueh = GetMax(listeIst, frueh),
				IstTag = GetMax(listeIst, mittag),
				IstAbend = GetMax(listeIst, abend),
				TooltipEarly = tooltipBuilderEarly.ToString(),
				TooltipDay = tooltipBuilderDay.ToString(),
				TooltipLate = tooltipBuilderLate.ToString()
			};
		}

		private void AddToTooltip(Zeitraum anfperiod, Anforderung anforderung, StringBuilder tte, Zeitraum early)
		{
			// A demand is listed in every band it overlaps by a positive number of minutes, so it
			// can appear under several bands.
			if (anfperiod.OverlapsMinutesWith(early) <= 0)
				return;

			string anfText;
			// Demands with no activity, or from the day-duty production, use the shorter format
			// without an activity description or cast list.
			if (anforderung.Activity == null || anforderung.Activity.ProductionId == DayDutyProductionId)
			{
				anfText = string.Format(Resources.AuffuehrungsanforderungenManager_AddToTooltip_DayDuty_Text,
					anforderung.Von,
					anforderung.Bis,
					anforderung.Info,
					anforderung.SollZahl,
					anforderung.IstZahl);
			}
			else
			{
				string bez;
				// The activity's own time range is only added when the demand's span differs from
				// it.
				if (anforderung.Activity.Period.Start.Time() != anfperiod.Start
					|| anforderung.Activity.Period.End.Time() != anfperiod.End)
					bez = anforderung.Activity.ActivityType.ShortName
						.AddWithSpace(anforderung.Activity.Period.ToString("t")).AddWithSpace(anforderung.Activity.Title)
						.AddWithBrackets(anforderung.Activity.Stage.ShortName);
				else
					bez = anforderung.Activity.ActivityType.ShortName.AddWithSpace(anforderung.Activity.Title)
						.AddWithBrackets(anforderung.Activity.Stage.ShortName);

				anfText = string.Format(Resources.AuffuehrungsanforderungenManager_AddToTooltip_ActivityText,
					anforderung.Von,
					anforderung.Bis,
					bez,
					anforderung.Info,
					anforderung.SollZahl,
					anforderung.IstZahl);
				// The cast names follow in brackets.
				anfText = anfText.AddWithBrackets(anforderung.TechnicalCast);
			}

			// The first line of each band's text is a heading with the role type name and the
			// band's time range.
			if (tte.Length == 0)
			{
				tte.AppendLine(anforderung.RoleType.Name.AddWithBrackets(early.ToString("t")));
			}

			tte.AppendLine(anfText);
		}
	}
}
