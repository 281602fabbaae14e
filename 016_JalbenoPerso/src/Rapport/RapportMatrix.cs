/*
 * Holds bonus values for each report column over a period and turns them into month values,
 * payouts, transfers and wage positions. Day values sit in m_bonus indexed by [day, column], week
 * values in m_zulagenWo, and month sums in m_zulageMoSumme. A column value passes through
 * GetZulageSum (output settings), GetZulageFaktorSum (adds the pay-out-before-factor value and
 * applies the factor), GetColumnMonthValue (hours), GetColumnOutputValue (adds source columns),
 * then CalculateColumnValue, whose RapportAndPayOutResult GetBonus splits into BonusFee positions.
 * Several results are cached per column in nullable arrays, and columns reach each other through
 * FromDifferentAccounts, so one call can evaluate other columns. GetRapportFormel is a static
 * factory that picks the formula object for a time account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Extensions;
using DevExpress.Utils;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Print;
using Jalbeno.Perso.Rapport;
using Jalbeno.Perso.Rapport.Formulas;


namespace Jalbeno.Perso.Rapport
{
	public partial class RapportMatrix
	{
		#region Fields
		/// <summary>
		/// Both arrays are indexed by day offset from the start of m_period, as GetIndexByDate
		/// computes it. Slots can be null, which is why DutyEntries filters them out.
		/// </summary>
		readonly IDataDienstplanEintrag[] m_alleEintrag,m_alleEintragPlan;
		private readonly Jalbeno.DataClasses.Perso.Report.IFormulaInformationRepository m_formulaInformationRepository;
		private readonly Core.Interfaces.IShiftService m_shiftService;
		private readonly Jalbeno.DataClasses.Dispo.IActivityDepartmentInformationService m_activityDepartmentInformationService;
		private readonly ts_DataRapportColumn[] m_spalten;
		private readonly ts_DataContract m_contract;
		private readonly ts_DataContractDepartment m_contractDepartment;
		private readonly Zeitraum m_period;
		private readonly Zeitraum[] m_accountingPeriod;
		private readonly int m_daysCount;
		private readonly YearMonth m_abrYearMonth;
		/// <summary>
		/// Indexed [day, column]. A null slot reads as 0 in GetZulage.
		/// </summary>
		private readonly RapportEntry[,] m_bonus;
		/// <summary>
		/// Indexed [week, column], with the week index from GetWeekIndexByDate. Values from hidden
		/// source columns are added in UpdateRapportEntriesFromDifferentNotVisibleAccounts.
		/// </summary>
		private readonly double[,] m_zulagenWo;
		/// <summary>
		/// Month sum per column. A null slot counts as 0 and gives no cost unit values.
		/// </summary>
		private readonly RapportEntry[] m_zulageMoSumme;
		/// <summary>
		/// Hours taken from hidden source columns, scaled by each source's factor.
		/// GetZulageSumInHour adds them on top of the column's own sum.
		/// </summary>
		private readonly double[] m_bonusMonthSumFromOtherAccounts;
		private readonly double[] m_forward;
		/// <summary>
		/// Lazy cache for GetPayOutAfterFactorValue. Null means not computed yet, so a computed 0
		/// is stored and reused.
		/// </summary>
		private readonly double?[] m_payOutAfterFactorValues;
		private readonly double?[] m_payOutBeforeFactorValues;
		/// <summary>
		/// Lazy cache for GetColumnTransferOtherTimeAccountValue, with the same null-means-pending
		/// rule.
		/// </summary>
		private readonly double?[] m_transferValue;
		/// <summary>
		/// Filled on the first read of IsClosed.
		/// </summary>
		private bool? m_isClosed;
		private readonly RapportPrintSettings m_rapportPrintSettings;
		private readonly double?[] m_yearPayoutValues;
		/// <summary>
		/// Per-column caches for EvaluateTimeAccountUsage. A null slot means either not looked up
		/// or no matching rule, so columns without a rule repeat the lookup on every call.
		/// </summary>
		private readonly ts_DataTimeAccountUsage[] m_timeAccountUsagePayOutValues;
		private readonly ts_DataTimeAccountUsage[] m_timeAccountUsageOutputValues;
		private readonly IDictionary<ts_DataTimeAccount, List<IFeeItem>> m_artisticFeeItems;
		private readonly double[] m_forwardBonusSums;
		private readonly double[] m_additionalMonthValue;
		/// <summary>
		/// When false, NoPlaningDays and TotalRegulareWorkingTimeMinutes call CalculateWorkingTime
		/// before returning their fields.
		/// </summary>
		private bool m_initSum;
		/// <summary>
		/// Stored time account month values per column. The whole array can be null, and so can a
		/// single slot.
		/// </summary>
		readonly IList<ts_DataTimeAccountMonthValue>[] m_konto;
		private readonly IRapportForwards? m_forwards;
		private int m_totalRegularWorkingTimeMinutes;
		private int m_noPlaningDays;
		#endregion
		/// <summary>
		/// Carried-forward value of a column. CalculatePayOutValueFromRapportColumnRule adds it
		/// when the rule is based on the account sum.
		/// </summary>
		public double GetForward(int col)
		{
			return m_forward[col];
		}

		public int NoPlaningDays
		{
			get
			{
				if (!m_initSum)
				{
					CalculateWorkingTime();
				}
				return m_noPlaningDays;
			}
		}

		public int TotalRegulareWorkingTimeMinutes
		{
			get
			{
				if (!m_initSum)
				{
					CalculateWorkingTime();
				}
				return m_totalRegularWorkingTimeMinutes;
			}
		}

		public Zeitraum VisiblePeriod { get; set; }

		/// <summary>
		/// Sums regular working minutes for an inclusive index range. The range is clamped to the
		/// matrix first, so with m_daysCount 31 the call (-3, 40) scans 0..30. Only non-null
		/// entries whose date lies in VisiblePeriod count.
		/// </summary>
		public int RegulareWorkingTimeMinutes4(int indexFrom, int indexBis)
		{
			var summeMinute = 0;
			var von = (indexFrom < 0) != false ? 0 : indexFrom;
			var bis = (indexBis >= m_daysCount - 1) != false ? m_daysCount - 1 : indexBis;
			for (var i = von; i <= bis; i++)
			{
				if (m_alleEintrag[i] != null && VisiblePeriod.ContainsDate(m_alleEintrag[i].Date, false))
				{
					summeMinute += m_alleEintrag[i].RegularWorkingTimeMinutes;
				}
			}
			return summeMinute;
		}

		/// <summary>
		/// Returns the date for the index together with the actual entry, or the plan entry when
		/// regularEntry is true. The index is used unchecked on both arrays.
		/// </summary>
		public KeyValuePair<DateTime, IDataDienstplanEintrag> this[int index, bool regularEntry = false]
		{
			get
			{
				var d = GetDayByIndex(index);
				if (regularEntry)
				{
					return new KeyValuePair<DateTime, IDataDienstplanEintrag>(d, m_alleEintragPlan[index]);
				}
				return new KeyValuePair<DateTime, IDataDienstplanEintrag>(d, m_alleEintrag[index]);
			}
		}

		public bool IsHoliday(DateTime d)
		{
			return ts_evt.BasicCache.IsHoliday(d);
		}

		/// <summary>
		/// Returns null when no stored values exist. Callers treat null as "nothing booked".
		/// </summary>
		public IList<ts_DataTimeAccountMonthValue>? GetTimeAccountValues(int colZulage)
		{
			if (m_konto == null)
				return null;
			return m_konto[colZulage];
		}

		/// <summary>
		/// Sums manual corrections for a column, rounded to 2 places away from zero (0.125 gives
		/// 0.13). With no accounting month (YearMonth.IsEmpty), booked minus-hours entries count as
		/// well. MinusHoursInPeriod columns always return 0.
		/// </summary>
		public double GetCorrections(int col)
		{
			var tav = GetTimeAccountValues(col);
			var sp = Spalten[col];

			if (tav == null || sp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.MinusHoursInPeriod) return 0;

			IEnumerable<ts_DataTimeAccountMonthValue> sum;
			if (YearMonth.IsEmpty)
			{
				sum = tav.Where(a => a.ZmType.EqualsAny(ts_DataTimeAccountMonthValue.eZmType.ManualCorrection, ts_DataTimeAccountMonthValue.eZmType.BookedMinusHoursInPeriod));
			}
			else
			{
				sum = tav.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.ManualCorrection);
			}

			return Math.Round(sum.Sum(n => n.DataValue), 2, MidpointRounding.AwayFromZero);

		}

		/// <summary>
		/// Stored Transfer entries win whenever any exist. The computed preview is used only when
		/// nothing is stored, includePreview is set, and the column's InOtherTimeAccountId differs
		/// from its effective account.
		/// </summary>
		public double GetTransferTo(int col, bool includePreview = false)
		{
			var tav = GetTimeAccountValues(col);
			if (tav == null || !tav.Any())
			{
				if (includePreview && m_spalten[col].InOtherTimeAccountId != m_spalten[col].EffectivTimeAccount.TimeAccountId)
				{
					var result = CalculateColumnOutgoingTransferValue(col);

					return result.GetValueOrDefault();
				}

				return 0;
			}

			return Math.Round(tav.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.Transfer).Sum(n => n.DataValue), 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Returns stored TransferFrom entries plus, with preview, the incoming value computed from
		/// source columns.
		/// </summary>
		public double GetTransferFrom(int col, bool includePreview)
		{
			var tav = GetTimeAccountValues(col) ?? new List<ts_DataTimeAccountMonthValue>();
			var sum = Math.Round(tav.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.TransferFrom).Sum(n => n.DataValue), 2, MidpointRounding.AwayFromZero);

			var trans = 0.0;
			if (includePreview)
			{
				// The preview runs only if at least one source column has a transfer rule with a
				// threshold.
				if (m_spalten[col].FromDifferentAccounts.Any(n => n.PayOutRule.IsTransfer && n.PayOutRule.PayOutValuesFrom.HasValue))
				{
					// Keeps the source columns whose effective account does not already appear as
					// FromDifferentTimeAccount on a non-zero stored value. This keeps a booked
					// transfer from being counted a second time by the preview.
					var formaccounts = m_spalten[col].FromDifferentAccounts.Where(n => !tav.Where(p => p.DataValue != 0).Select(m => m.FromDifferentTimeAccount).Contains(n.EffectivTimeAccount)).ToList();

					trans += CalculateColumnIncomingTransferValue(formaccounts.ToList());
				}
			}

			return trans + sum;
		}

		/// <summary>
		/// Matches each source column to its index by reference and evaluates it fully through
		/// CalculateColumnValue, which may recurse into further columns.
		/// </summary>
		private double CalculateColumnIncomingTransferValue(IList<ts_DataRapportColumn> fromDifferentAccounts)
		{
			var trans = 0.0;

			foreach (var col in fromDifferentAccounts)
			{
				for (int i = 0; i < m_spalten.Length; i++)
				{
					if (col == m_spalten[i])
					{
						var resut = CalculateColumnValue(i);

						var outputvalue = resut?.ColumnOutputValue ?? 0;

						Contract.TimeAccountUsage.Where(n =>
							n.TimeAccountId == col.EffectivTimeAccount.TimeAccountId &&
							n.OutputBehavior.HasAnyValue(TimeAccountOutputBehavior.IncompleteWorkingTime, TimeAccountOutputBehavior.OutputHoursAndPayout)).OrderByDescending(n => n.PayFrom)
							.ForEach(m =>
							{
								outputvalue = m.GetOutput(outputvalue);

							});

						// Outgoing transfers are negative, so subtracting turns them into incoming
						// amounts: a source value of -4 adds 4. A null result (sum hidden by the
						// formula) adds nothing.
						trans -= resut?.OutgoingTransferToValue ?? 0;
					}
				}
			}

			return trans;
		}

		public int GetIndexByDate(DateTime date, bool allowNegativeResult = false)
		{
			return GetIndexByDate(m_period, date, allowNegativeResult);
		}

		/// <summary>
		/// The day count includes both ends. Dates past the end clamp to the last index. Dates
		/// before the start clamp to 0 unless allowNegativeResult is set. For a 31-day period, a
		/// date 35 days after the start gives 30, and a date 2 days before gives 0, or -2 when
		/// negatives are allowed.
		/// </summary>
		public static int GetIndexByDate(Zeitraum period, DateTime date, bool allowNegativeResult = false)
		{
			var daysCount = period.End.Subtract(period.Start).Days + 1;
			var diff = (date.Date - period.Start.Date).Days;
			if (diff >= daysCount)
			{
				return daysCount - 1;
			}

			if (diff < 0 && !allowNegativeResult)
			{
				return 0;
			}

			return diff;
		}

		public int GetWeekIndexByDate(DateTime date)
		{
			return GetWeekIndexByDate(m_period, date);
		}

		/// <summary>
		/// Counts the weeks from the Monday GetLastWeekday returns for the period start to the
		/// Sunday GetNextWeekday returns for the date. Subtracting one makes the first week 0.
		/// </summary>
		public static int GetWeekIndexByDate(Zeitraum period, DateTime date)
		{
			var z = new Zeitraum(period.Start.GetLastWeekday(DayOfWeek.Monday), date.GetNextWeekday(DayOfWeek.Sunday));
			return z.GetTotalWeeks() - 1;
		}

		/// <summary>
		/// Inverse of GetWeekIndexByDate: the Monday from GetLastWeekday plus 7 days per week
		/// index.
		/// </summary>
		public static DateTime GetDateByWeekIndex(Zeitraum period, int week)
		{
			return period.Start.GetLastWeekday(DayOfWeek.Monday).AddDays(week * 7);
		}

		public ts_DataRapportColumn[] Spalten => m_spalten;

		public ts_DataContract Contract => m_contract;

		public ts_DataContractDepartment ContractDepartment => m_contractDepartment;

		public YearMonth YearMonth => m_abrYearMonth;

		public bool HasNumberCol { get; private set; }

		public bool HasFaktorCol { get; private set; }

		public bool HasDifferentAccountCol { get; private set; }

		public bool HasOutputCol { get; private set; }

		public double GetDayOffForward { get; set; }

		public double GetZulage(int indexDay, int colZulage)
		{
			return m_bonus[indexDay, colZulage]?.Value ?? 0;
		}

		public object? GetBonusObject(int indexDay, int colZulage, bool zeroIsNull)
		{
			return m_bonus[indexDay, colZulage]?.GetBonusObject();
		}

		public double GetZulageWoche(int wo, int colZulage)
		{
			return m_zulagenWo[wo, colZulage];
		}

		/// <summary>
		/// Week values of minute columns are converted to hours; hour columns are returned as
		/// stored.
		/// </summary>
		public double GetZulageWocheInHour(int wo, int colZulage)
		{
			return m_spalten[colZulage].TimeAccount.IsMinute ? m_zulagenWo[wo, colZulage].ToHour() : m_zulagenWo[wo, colZulage];
		}

		/// <summary>
		/// Computed once per column and then read from m_payOutAfterFactorValues.
		/// </summary>
		public double GetPayOutAfterFactorValue(int col)
		{
			if (!m_payOutAfterFactorValues[col].HasValue)
			{
				m_payOutAfterFactorValues[col] = CalculatePayOutAfterFactorValue(col);
			}

			return m_payOutAfterFactorValues[col].GetValueOrDefault();
		}


		public double GetPayOutBeforeFactorValue(int col)
		{
			if (!m_payOutBeforeFactorValues[col].HasValue)
			{
				m_payOutBeforeFactorValues[col] = CalculatePayOutBeforeFactorValue(col);
			}

			return m_payOutBeforeFactorValues[col].GetValueOrDefault();
		}

		/// <summary>
		/// Both rule getters use the same lookup: the first contract TimeAccountUsage whose
		/// TimeAccountId matches the column's effective account. Each getter caches into its own
		/// array.
		/// </summary>
		public ts_DataTimeAccountUsage? GetContractPayOutRule(int columnIndex)
		{
			return EvaluateTimeAccountUsage(columnIndex, true, m_timeAccountUsagePayOutValues);
		}

		public ts_DataTimeAccountUsage? GetContractOutputRule(int columnIndex)
		{
			return EvaluateTimeAccountUsage(columnIndex, false, m_timeAccountUsageOutputValues);
		}

		/// <summary>
		/// MinusHoursInPeriod columns never get a contract rule, so the rule-based paths skip them.
		/// </summary>
		private ts_DataTimeAccountUsage? EvaluateTimeAccountUsage(int columnIndex, bool payout, ts_DataTimeAccountUsage[] timeAccountUsageValues)
		{
			if (timeAccountUsageValues[columnIndex] == null)
			{
				ts_DataTimeAccountUsage? timeAccountUsage = null;
				if (m_spalten[columnIndex].TimeAccount.Formula != ts_DataTimeAccount.eFormula.MinusHoursInPeriod)
				{
					timeAccountUsage = Contract.TimeAccountUsage.FirstOrDefault(n => n.TimeAccountId == m_spalten[columnIndex].EffectivTimeAccount.TimeAccountId);
				}

				timeAccountUsageValues[columnIndex] = timeAccountUsage;
			}

			return timeAccountUsageValues[columnIndex];
		}

		/// <summary>
		/// The month counts as closed when the accounting month is at or before the department's
		/// MAYearMonth. Closed months use stored payout values instead of recalculating.
		/// </summary>
		public bool IsClosed
		{
			get
			{
				if (!m_isClosed.HasValue)
				{
					m_isClosed = m_abrYearMonth <= m_contractDepartment.WorkArea.Department.MAYearMonth;
				}

				return m_isClosed.GetValueOrDefault();
			}
		}

		public IEnumerable<IDataDienstplanEintrag> DutyEntries => m_alleEintrag.Where(n => n != null);

		/// <summary>
		/// With Year 0, only stored PayOutAfterFactor entries are summed. Otherwise a stored value
		/// wins if the month is closed or the entry is manual. Only an open month with a
		/// non-negative month value is recalculated, first from the column rule and then from a
		/// contract PayOutStandard rule.
		/// </summary>
		private double CalculatePayOutAfterFactorValue(int col)
		{
			var val = 0.0;
			var tav = GetTimeAccountValues(col);
			if (m_abrYearMonth.Year == 0)
			{
				if (tav == null)
				{
					return 0;
				}
				return tav.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutAfterFactor).Sum(n => n.DataValue);
			}

			var monthValue = GetColumnMonthValue(col);
			ts_DataTimeAccountMonthValue? payOutAfterFactor = null;
			if (tav != null)
			{
				payOutAfterFactor = tav.FirstOrDefault(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutAfterFactor);
			}

			if (payOutAfterFactor != null)
			{
				if (IsClosed || payOutAfterFactor.IsManualEntry)
				{
					val = payOutAfterFactor.DataValue;
					return Math.Round(val, 2, MidpointRounding.AwayFromZero);
				}
			}


			if (monthValue >= 0 && !IsClosed)
			{
				// Payouts reduce the account, so the amount above the threshold is negated:
				// threshold 10 and month value 14 give -4.
				val = CalculatePayOutValueFromRapportColumnRule(col, monthValue, false) * -1;

				if (val == 0)
				{
					var timeaccountUsage = GetContractPayOutRule(col);
					if (timeaccountUsage != null && timeaccountUsage.OutputBehavior == TimeAccountOutputBehavior.PayOutStandard)
					{
						val = timeaccountUsage.GetRuleResult(monthValue) * -1;
					}
				}
			}

			return Math.Round(val, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Returns the amount above the column rule's threshold, or 0. Zero is returned when a
		/// contract output rule exists, no threshold is set, the before/after-factor flag does not
		/// match, or the target is not TimeAccount. For before-factor use, minute values are
		/// converted to hours to match the threshold.
		/// </summary>
		private double CalculatePayOutValueFromRapportColumnRule(int col, double monthValue, bool payOutBeforeFactor)
		{
			var timeAccountUsage = GetContractOutputRule(col);
			var rule = m_spalten[col].PayOutRule;
			if (timeAccountUsage != null || rule == null || !rule.PayOutValuesFrom.HasValue || rule.PayOutBeforeFactor != payOutBeforeFactor || rule.OutputTarget != tsColumnOutputTarget.TimeAccount)
			{
				return 0;
			}

			var monthvalueForRule = monthValue;

			if (m_spalten[col].IsMinute)
			{
				if (payOutBeforeFactor)
				{
					monthvalueForRule = monthvalueForRule.ToHour();
				}
			}

			// With an account-sum rule, the forward and source columns raise the base. Month value
			// 6 plus forward 7 is 13, so threshold 10 yields 3.
			if (rule.RuleBasedOnAccountSum)
			{
				monthvalueForRule += GetForward(col);

				if (m_spalten[col].FromDifferentAccounts.Count > 0)
				{
					monthvalueForRule += GetColumnMonthValueSum(m_spalten[col].FromDifferentAccounts);
				}
			}

			if (monthvalueForRule > rule.PayOutValuesFrom.Value)
			{
				return monthvalueForRule - rule.PayOutValuesFrom.Value;
			}

			return 0;
		}

		/// <summary>
		/// Mirrors CalculatePayOutAfterFactorValue, but works on the raw month sum from
		/// GetZulageSum. The stored-value and closed-month checks are the same.
		/// </summary>
		private double CalculatePayOutBeforeFactorValue(int col)
		{
			var val = 0.0;
			var tav = GetTimeAccountValues(col);
			if (this.m_abrYearMonth.Year == 0)
			{
				if (tav == null)
				{
					return 0;
				}
				return tav.Where(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutBeforeFactor).Sum(n => n.DataValue);
			}

			var zulage = GetZulageSum(col);
			ts_DataTimeAccountMonthValue? payOutBeforeFactor = null;
			if (tav != null)
			{
				payOutBeforeFactor = tav.FirstOrDefault(a => a.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutBeforeFactor);
			}
			if (payOutBeforeFactor != null)
			{
				if (IsClosed || payOutBeforeFactor.IsManualEntry)
				{
					val = payOutBeforeFactor.DataValue;
					return Math.Round(val, 2, MidpointRounding.AwayFromZero);
				}
			}


			if (zulage > 0 && !IsClosed)
			{
				// Runs only when the column books into its own account, has no InAccount, or does
				// not show a forward.
				if (m_spalten[col].InAccount == null || m_spalten[col].InAccount == m_spalten[col].TimeAccount || !m_spalten[col].ShowForward)
				{
					var timeAccountUsage = GetContractPayOutRule(col);
					if (timeAccountUsage != null)
					{
						if (m_spalten[col].IsMinute)
						{
							zulage = zulage.ToHour();
						}

						// Most behaviours first reduce the sum through the contract's GetOutput
						// and then apply the column rule. UncoveredWorkingTime returns the negated
						// contract result directly. Any other behaviour throws.
						switch (timeAccountUsage.OutputBehavior)
						{
							case TimeAccountOutputBehavior.PayOutStandard:
							case TimeAccountOutputBehavior.PreferedUserConfirmation:
							case TimeAccountOutputBehavior.Programmatic:
							case TimeAccountOutputBehavior.OutputHoursAndPayout:
							case TimeAccountOutputBehavior.IncompleteWorkingTime:
								zulage = timeAccountUsage.GetOutput(zulage);
								break;
							case TimeAccountOutputBehavior.UncoveredWorkingTime:
								val = timeAccountUsage.GetRuleResult(zulage) * -1;
								return Math.Round(val, 2, MidpointRounding.AwayFromZero);
							default:
								throw new ArgumentOutOfRangeException();
						}
					}

					val = CalculatePayOutValueFromRapportColumnRule(col, zulage, true) * -1;
				}
			}

			return Math.Round(val, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Print settings can override the column's own visibility. OnlyValues shows the column
		/// only if some computed value is non-zero, so this check can trigger the full column
		/// calculation.
		/// </summary>
		public bool IsVisible(int col)
		{
			var vis = m_rapportPrintSettings?.GetVisibility(Spalten[col].Visibility) ?? Spalten[col].Visibility;
			return vis == ts_DataRapportColumn.RapportColVisibility.Visible
					|| ((vis == ts_DataRapportColumn.RapportColVisibility.OnlyValues) && (GetColumnOutputValue(col) != 0 || GetPayOutAfterFactorValue(col) != 0 || GetPayOutBeforeFactorValue(col) != 0 || GetCorrections(col) != 0 || GetTransferTo(col) != 0));
		}

		/// <summary>
		/// Prefers the contract rule text over the column's output settings.
		/// </summary>
		public string GetOutputBehaviorDisplayValue(int col)
		{
			var contractPayoutRule = GetContractOutputRule(col);
			if (contractPayoutRule != null)
			{
				return contractPayoutRule.ToString();
			}

			return m_spalten[col].OutputColumnSettings.ToString();
		}

		/// <summary>
		/// Adds the pay-out-before-factor hours to the month sum, converting them for minute
		/// columns, and multiplies by the column factor. For an hour column, sum 12 and payout -2
		/// give 10, and factor 1.25 gives 12.5. With an OutputHoursAndPayout contract rule the
		/// factor is not applied.
		/// </summary>
		private double GetZulageFaktorSum(int colZulage)
		{
			var zulage = GetZulageSum(colZulage);
			var payOutBeforeFactor = GetPayOutBeforeFactorValue(colZulage);

			if (m_spalten[colZulage].IsMinute)
			{
				payOutBeforeFactor = ts_Convert.Hour2Int(payOutBeforeFactor);
			}

			zulage += payOutBeforeFactor;
			zulage = Math.Round(zulage, 2, MidpointRounding.AwayFromZero);

			var outputBehavior = GetContractOutputRule(colZulage);

			if (outputBehavior != null && outputBehavior.OutputBehavior.HasAnyValue(TimeAccountOutputBehavior.OutputHoursAndPayout))
				return zulage;

			return Math.Round(zulage * m_spalten[colZulage].Factor, 2, MidpointRounding.AwayFromZero);
		}





		/// <summary>
		/// Adds each source column's OtherTimeAccountValue, matching columns by reference. A source
		/// whose formula hides its sum contributes 0.
		/// </summary>
		private double GetColumnMonthValueSum(IEnumerable<ts_DataRapportColumn> cols)
		{
			var d = 0.0;

			foreach (var col in cols)
			{
				for (int i = 0; i < m_spalten.Length; i++)
				{
					if (col == m_spalten[i])
					{
						var rapportAndPayOutResult = CalculateColumnValue(i);
						var monthValue = GetColumnMonthValue(i);
						var payOutAfterFactorValue = GetPayOutAfterFactorValue(i);
						var transferFrom = GetTransferFrom(i, false);
						var transferTo = GetTransferTo(i);
						var transferOtherTimeAccount = GetColumnTransferOtherTimeAccountValue(i);
						d += (rapportAndPayOutResult?.OtherTimeAccountValue ?? 0);
					}
				}
			}

			return d;
		}

		/// <summary>
		/// Month sum of a column after the contract output rule (for OutputHoursAndPayout) and the
		/// column's output settings. The result stays in the column's unit, minutes or hours.
		/// </summary>
		public double GetZulageSum(int colZulage)
		{
			var val = m_zulageMoSumme[colZulage]?.Value ?? 0;
			var timeAccountUsage = GetContractOutputRule(colZulage);
			if (timeAccountUsage != null && timeAccountUsage.OutputBehavior.HasAnyValue(TimeAccountOutputBehavior.OutputHoursAndPayout))
			{
				val = ApplyContractOutputRule(val, timeAccountUsage, m_spalten[colZulage].IsMinute);
			}

			return ApplyReportColumnOutputSettings(colZulage, val);
		}

		/// <summary>
		/// The bounds are stored in hours and converted for minute columns. Values above until or
		/// below from become 0. With from 5 and until 20, ValueOverFrom turns 12 into 7, while 25
		/// and 3 both become 0. If the chosen bound is unset, the nullable subtraction is null and
		/// the full value is returned.
		/// </summary>
		public double ApplyReportColumnOutputSettings(int col, double value)
		{
			var outputSettings = m_spalten[col].OutputColumnSettings;

			if (outputSettings == null || (!outputSettings.OutputValuesFrom.HasValue && !outputSettings.OutputValuesUntil.HasValue))
				return value;

			var until = outputSettings.OutputValuesUntil;
			var from = outputSettings.OutputValuesFrom;
			if (m_spalten[col].IsMinute)
			{
				if (until.HasValue)
				{
					until = ts_Convert.Hour2Int(until.Value);
				}

				if (from.HasValue)
				{
					from = ts_Convert.Hour2Int(from.Value);
				}
			}


			if (until.HasValue && value > until)
			{
				return 0;
			}

			if (from.HasValue && value < from)
			{
				return 0;
			}

			switch (outputSettings.OutputSource)
			{
				case tsColumnOutputSource.TotalValue:
					return value;
				case tsColumnOutputSource.ValueOverUntil:
					return (value - until) ?? value;
				case tsColumnOutputSource.ValueOverFrom:
					return (value - from) ?? value;
				default:
					throw UnexpectedEnumValueException.Build(outputSettings.OutputSource);
			}

		}

		/// <summary>
		/// Factor-applied month value, always returned in hours.
		/// </summary>
		public double GetColumnMonthValue(int col)
		{
			var value = this.GetColumnBonusSumAfterFactorValue(col);

			if (m_spalten[col].IsMinute)
			{
				value = value.ToHour();
			}

			return value;
		}

		private double GetColumnBonusSumAfterFactorValue(int col)
		{
			var value = this.GetZulageFaktorSum(col);

			var outputBehavior = GetContractOutputRule(col);

			if (outputBehavior != null)
			{
				value = ApplyContractOutputRule(value, outputBehavior, m_spalten[col].IsMinute);
			}

			return value;
		}

		/// <summary>
		/// A transfer rule applies only when no contract output rule exists and the column's
		/// PayOutRule is marked as a transfer.
		/// </summary>
		private PayOutRule? GetColumnTransferRule(int col)
		{
			var outputBehavior = GetContractOutputRule(col);
			if (outputBehavior != null)
			{
				return null;
			}

			var rule = m_spalten[col].PayOutRule;
			if (rule == null || !rule.IsTransfer)
			{
				return null;
			}

			return rule;
		}

		/// <summary>
		/// Scales the rule threshold by the contract's average working percent for the period,
		/// unless the rule ignores it. Threshold 20 at 50 percent gives 10. With Year 0 the period
		/// is m_period; otherwise it is the accounting month's period.
		/// </summary>
		private double? GetContractTransferThreshold(PayOutRule columnTransferRule, ts_DataContract contract, YearMonth abrYearMonth, int col)
		{
			if (columnTransferRule.IgnoreWorkingPercent)
			{
				return columnTransferRule.PayOutValuesFrom;

			}
			var period = abrYearMonth.Year == 0 ? DatePeriod.GetDatePeriodFromDateTimePeriod(m_period) : abrYearMonth.GetDatePeriod(m_spalten[col].TimeAccount.IsMonthWeekPeriod);
			var averageWorkingPercent = contract.AverageWorkingPercentByPeriod(period) / 100;
			return averageWorkingPercent * columnTransferRule.PayOutValuesFrom;
		}



		/// <summary>
		/// Month value plus the values routed in from source columns, rounded to 2 places.
		/// </summary>
		public double GetColumnOutputValue(int col)
		{
			var value = this.GetColumnMonthValue(col);

			if (m_spalten[col].FromDifferentAccounts.Count > 0)
			{
				value += this.GetColumnMonthValueSum(m_spalten[col].FromDifferentAccounts);
			}

			return Math.Round(value, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Adds manual PayOutAfterFactor and Transfer entries to the output value.
		/// </summary>
		public double GetColumnAvailableValue(int col)
		{
			var value = this.GetColumnOutputValue(col);

			var timeAccountValues = GetTimeAccountValues(col);
			if (timeAccountValues != null && timeAccountValues.Count > 0)
			{
				value += timeAccountValues.Where(e => e.IsManualEntry && (e.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOutAfterFactor || e.ZmType == ts_DataTimeAccountMonthValue.eZmType.Transfer)).Sum(n => n.DataValue);
			}

			return value;
		}

		public IEnumerable<CostUnitValue> GetCostUnitValues(int col)
		{
			return m_zulageMoSumme[col] == null ? Enumerable.Empty<CostUnitValue>() : m_zulageMoSumme[col].CostUnitValues;
		}

		/// <summary>
		/// Own month sum in hours plus the hours folded in from hidden source columns.
		/// </summary>
		public double GetZulageSumInHour(int colZulage)
		{
			var val = this.GetZulageSum(colZulage);

			if (m_spalten[colZulage].IsMinute)
			{
				val = val.ToHour();
			}

			return val + m_bonusMonthSumFromOtherAccounts[colZulage];
		}

		public Zeitraum GetAccountingPeriod(int col)
		{
			return m_accountingPeriod[col];
		}

		/// <summary>
		/// Replaces the "[period]" placeholder in both header texts with the accounting period in
		/// day.month form, or with nothing when no period is set. The wage type number is appended
		/// to the first header, and the second header is joined with a newline through Add.
		/// </summary>
		public string GetCaption(int col, bool withWagetypeNr)
		{
			var dateRange = GetAccountingPeriod(col).IsEmpty ? string.Empty : GetAccountingPeriod(col).ToString("dd.MM.");
			var caption = Spalten[col].HeaderText1.Replace("[period]", dateRange);

			if (withWagetypeNr && Spalten[col].WageType != null)
			{
				caption = caption.AddWithSpace(Spalten[col].WageType.Number);
			}

			caption = caption.Add(Spalten[col].HeaderText2.Replace("[period]", dateRange), "\n");

			return caption;
		}

		/// <summary>
		/// Picks the formula object by z.Formula; any formula not listed falls through to
		/// RapportFormelZulagenTaeglich. The argument i indexes rapportColumns for NumberOfDays and
		/// formula settings.
		/// </summary>
		public static RapportFormeln GetRapportFormel
			(
				Zeitraum period,
				Zeitraum calcYearMonth,
				ts_DataContract contract,
				ts_DataContractDepartment contractDepartment,
				Zeitraum visiblePeriod,
				IDataDienstplanEintrag[] allEntries,
				IDataDienstplanEintrag[] allPlanEntries,
				IFormulaOutputSettings[] rapportColumns,
				double forwardBonusSum,
				IRapportForwards? forwards,
				double[] forward,
				ts_DataTimeAccount z,
				int i,
				System.Collections.Generic.Dictionary<string, int> forwardKeys,
				Jalbeno.DataClasses.Perso.Report.IFormulaInformationRepository fis,
				Core.Interfaces.IShiftService shiftService,
				Jalbeno.DataClasses.Dispo.IActivityDepartmentInformationService adi,
				List<IFeeItem>? artisticFeeItems

			)
		{


			RapportFormeln returnValue;
			switch (z.Formula)
			{
				case ts_DataTimeAccount.eFormula.Overtime:
					returnValue = new RapportFormelUeberstunden(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.OvertimeBonus:
					returnValue = new RapportFormelUeberstundenZulagen(z, period, calcYearMonth, contract, allEntries, allPlanEntries);
					break;
				case ts_DataTimeAccount.eFormula.ExtensionOfWorkWeek:
					returnValue = new RapportFormelExtensionOfWorkWeek(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.DailyOvertimeBonus:
					// The cast truncates toward zero, so a forward sum of 7.9 passes 7.
					returnValue = new RapportFormelOvertimeBonus(z, period, calcYearMonth, visiblePeriod, contract, allEntries, rapportColumns[i].NumberOfDays, (int)forwardBonusSum);
					break;
				case ts_DataTimeAccount.eFormula.FreeDay:
					returnValue = new RapportFormelWorkingFreeDay(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.YearVacationDays:
					returnValue = new RapportFormelYearDebitDays(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.StandByDuty:
					returnValue = new StandByDutyReportFormula(z, period, calcYearMonth, contract, allEntries, rapportColumns[i].NumberOfDays);
					break;
				case ts_DataTimeAccount.eFormula.RHours:
					returnValue = new RapportFormelRHours(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.WorkingWeek:
					returnValue = new RapportFormelWeekly(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.WorkingWeek2:
					returnValue = new RapportFormelWeekly(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.WorkingQuarter:
				case ts_DataTimeAccount.eFormula.WorkingSix_Months:
				case ts_DataTimeAccount.eFormula.WorkingYear:
					// Quarter, six-month and year accounts share the monthly formula. Their
					// forwards are used only when forwards is given and returns a
					// QuertalyForwards; otherwise null is passed.
					QuertalyForwards quertalyForwards = null;
					if (forwards != null)
					{
						quertalyForwards = forwards.GetCalculationInfoForwards(contractDepartment, z) as QuertalyForwards;
					}
					returnValue = new RapportFormelMonthly(z, period, calcYearMonth, contract, allEntries, quertalyForwards, rapportColumns.Select(n => n.TimeAccount));
					break;
				case ts_DataTimeAccount.eFormula.WorkingTimeInPeriod:
					returnValue = new WorktimeInPeriodReportFormula(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.PlusMinusHoursInPeriod:
					returnValue = new PlusMinusHoursInPeriodFormula(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.FreeDaysInMonth:
					returnValue = new RapportFormelFreeDaysInMonth(z, period, calcYearMonth, contract, allEntries);
					break;
				case ts_DataTimeAccount.eFormula.WorkingTimeServices:
					returnValue = new RapportFormelWorkingTimeServices(z, period, calcYearMonth, contract, allEntries, forwardBonusSum);
					break;
				case ts_DataTimeAccount.eFormula.PaidFreeShiftReportFormula:
					returnValue = new RapportFormelExtraTimeByRules(z, period, calcYearMonth, contract, allEntries, allPlanEntries, rapportColumns[i].FormulaSettingsObject, forward, forwardKeys);
					break;
				case ts_DataTimeAccount.eFormula.ArtisticFee:
					returnValue = new RapportFormelArtisticFee(z, period, calcYearMonth, contract, allEntries, visiblePeriod, rapportColumns[i].NumberOfDays, artisticFeeItems);
					break;
				case ts_DataTimeAccount.eFormula.OverServiceReportFormula:
					returnValue = new OverServiceFormula(z, period, calcYearMonth, contract, allEntries);
					break;
				default:
					returnValue = new RapportFormelZulagenTaeglich(z, period, calcYearMonth, visiblePeriod, contract, allEntries, allPlanEntries, rapportColumns[i].NumberOfDays, forwardBonusSum, rapportColumns[i].GetFormulaSettingsObject(fis), fis, shiftService, adi, artisticFeeItems);
					break;
			}

			return returnValue;
		}

		/// <summary>
		/// Folds the day, week and month values of hidden source columns, or of sources whose
		/// rapport sets AlwaysSumFromDifferentAccount, into the target column. Sources are
		/// processed first, depth first, so chained sources arrive already summed.
		/// </summary>
		private void UpdateRapportEntriesFromDifferentNotVisibleAccounts()
		{
			HashSet<int> updatedColIndexList = new HashSet<int>();
			void UpdateRapportEntriesFromDifferentNotVisibleAccountsLocal(int colindex)
			{
				// A column is marked only after it folded at least one source, so a marked column
				// is never folded twice.
				if (updatedColIndexList.Contains(colindex))
				{
					return;
				}

				foreach (var differentAccountCol in m_spalten[colindex].FromDifferentAccounts)
				{
					// Resolves source columns by RapportColumnId, whereas the calculation methods
					// match columns by reference.
					UpdateRapportEntriesFromDifferentNotVisibleAccountsLocal(m_spalten.FindIndex(col => col.RapportColumnId == differentAccountCol.RapportColumnId));
				}

				var notVisibleDifferentAccountCols = m_spalten[colindex].FromDifferentAccounts.Where(c => c.Visibility == ts_DataRapportColumn.RapportColVisibility.NotVisible || c.Rapport.FormatSettings.AlwaysSumFromDifferentAccount);

				foreach (var notVisibleDifferentAccountCol in notVisibleDifferentAccountCols)
				{
					var index = m_spalten.FindIndex(c => c.RapportColumnId == notVisibleDifferentAccountCol.RapportColumnId);
					for (int day = 0; day < m_daysCount; day++)
					{

						// Day values with magnitude under 0.001 are treated as empty and skipped.
						if (Math.Abs(GetZulage(day, index)) < 0.001)
						{
							continue;
						}

						// An empty target day gets a new RapportEntry built from the source;
						// otherwise the source's cost unit values are added, each scaled by the
						// source factor.
						if (m_bonus[day, colindex] == null)
						{
							m_bonus[day, colindex] = new RapportEntry(m_bonus[day, index], m_spalten[colindex].TimeAccount.IsMinute, notVisibleDifferentAccountCol.Factor);
						}
						else
						{
							m_bonus[day, colindex].AddCostUnitValues(m_bonus[day, index], notVisibleDifferentAccountCol.Factor);
						}
					}

					for (int wo = 0; wo < m_zulagenWo.GetLength(0); wo++)
					{
						// Converts week values between minutes and hours when source and target
						// units differ, then scales by the source factor.
						m_zulagenWo[wo, colindex] += RapportEntry.ConvertMinutesAndHours(m_zulagenWo[wo, index], m_spalten[index].IsMinute, m_spalten[colindex].IsMinute) * notVisibleDifferentAccountCol.Factor;
					}

					// Each source's month sum is added. The value is in hours and uses the source
					// column's own factor.
					m_bonusMonthSumFromOtherAccounts[colindex] += m_spalten[index].Factor * (m_spalten[index].IsMinute ? m_zulageMoSumme[index].Value.ToHour() : m_zulageMoSumme[index].Value);
					updatedColIndexList.Add(colindex);
				}
			}

			for (int col = 0; col < m_spalten.Length; col++)
			{
				UpdateRapportEntriesFromDifferentNotVisibleAccountsLocal(col);
			}
		}

		/// <summary>
		/// Only PreferedUserConfirmation changes the value. Minute values go to hours for GetOutput
		/// and back afterwards; every other behaviour returns the input unchanged.
		/// </summary>
		public static double ApplyContractOutputRule(double monthValue, ts_DataTimeAccountUsage outputRule, bool monthValueIsInMinutes)
		{
			if (outputRule.OutputBehavior == TimeAccountOutputBehavior.PreferedUserConfirmation)
			{
				return monthValueIsInMinutes ? ts_Convert.Hour2Int(outputRule.GetOutput(monthValue.ToHour())) : outputRule.GetOutput(monthValue);
			}

			return monthValue;
		}

		/// <summary>
		/// Only DailyOvertimeBonus columns have an additional counter account. It is null when the
		/// settings are of another type.
		/// </summary>
		public ts_DataTimeAccount? GetAdditionalTimeAccount(int columnIndex)
		{
			var col = this.Spalten[columnIndex];

			if (col.TimeAccount.Formula == ts_DataTimeAccount.eFormula.DailyOvertimeBonus)
			{
				var settings = col.TimeAccount.Settings as TimeAccountSettings.DailyOvertimeSettings;
				return settings?.CounterAccountForOccurrenceForOccurrence;
			}

			return null;
		}

		public double GetAdditionalMonthValue(int columnIndex)
		{
			return m_additionalMonthValue[columnIndex];
		}

		/// <summary>
		/// Value of the first stored PayOut entry, or 0 when none exists.
		/// </summary>
		public double GetYearPayoutValue(int col)
		{
			var tav = GetTimeAccountValues(col);
			return tav?.FirstOrDefault(n => n.ZmType == ts_DataTimeAccountMonthValue.eZmType.PayOut)?.DataValue ?? 0;
		}

		/// <summary>
		/// Returns null when the formula says its sum is hidden. If the column books into its
		/// effective account, the month and output values stay in the column. Otherwise one of
		/// three paths runs: contract rules for IncompleteWorkingTime or OutputHoursAndPayout, the
		/// column's transfer rule, or a plain routing to the other account. GetColumnOutputValue
		/// may already evaluate source columns through this same method.
		/// </summary>
		public RapportAndPayOutResult? CalculateColumnValue(int columnIndex)
		{
			var reportColumn = Spalten[columnIndex];
			var formulaInformation = m_formulaInformationRepository.GetInformation(reportColumn.TimeAccount.Formula);
			var formulaObject = reportColumn.FormulaSettingsObject;
			if (formulaInformation != null && formulaObject != null && !formulaInformation.ShowSum(formulaObject))
			{
				return null;
			}

			var result = new RapportAndPayOutResult();
			result.PayOutBeforeFactorValue = GetPayOutBeforeFactorValue(columnIndex);
			result.ColumnInputValue = reportColumn.IsMinute ? GetZulageSum(columnIndex).ToHour() : GetZulageSum(columnIndex);
			var monthValue = GetColumnMonthValue(columnIndex);
			var columnValue = GetColumnOutputValue(columnIndex);
			var transferToWithPreview = GetTransferTo(columnIndex, true);
			var transferFromWithPreview = GetTransferFrom(columnIndex, true);
			result.PayOutAfterFactorValue = GetPayOutAfterFactorValue(columnIndex);
			result.OutgoingTransferToValue = transferToWithPreview;
			result.IncomingTransferFromValue = transferFromWithPreview;

			if (reportColumn.InAccount == reportColumn.EffectivTimeAccount)
			{
				result.TimeAccountValue = monthValue;
				result.ColumnOutputValue = columnValue;
			}
			else
			{
				var timeAccountUsage = Contract.TimeAccountUsage
					.Where(n => n.TimeAccountId == reportColumn.EffectivTimeAccount.TimeAccountId && n.OutputBehavior.HasAnyValue(TimeAccountOutputBehavior.IncompleteWorkingTime, TimeAccountOutputBehavior.OutputHoursAndPayout))
					.ToList();

				var transferRule = GetColumnTransferRule(columnIndex);

				if (timeAccountUsage.Count > 0)
				{
					// Contract rules are applied in ascending PayFrom order, each one taking the
					// previous rule's output.
					timeAccountUsage.OrderBy(n => n.PayFrom)
						.ForEach(m =>
						{
							columnValue = m.GetOutput(columnValue);
						});

					ApplyContractOutputRule(monthValue, timeAccountUsage.First(), reportColumn.IsMinute);

					result.OtherTimeAccountValue = columnValue;
				}
				else if (transferRule != null)
				{
					// The transfer base includes the after-factor payout, and the computed
					// transfer is negated into an outgoing value.
					columnValue = columnValue + result.PayOutAfterFactorValue;
					result.OutgoingTransferToValue = (-CalculateTransferValue(columnValue, transferRule, columnIndex)).GetValueOrDefault();
					result.ColumnOutputValue = columnValue;
					result.IncomingTransferFromValue = result.IncomingTransferFromValue;
					result.TimeAccountValue = monthValue;
				}
				else
				{
					// When the forward is not shown, the after-factor payout is folded into the
					// value passed to the other account.
					if (reportColumn.ShowForward)
					{
						result.OtherTimeAccountValue = monthValue;
					}
					else
					{
						result.OtherTimeAccountValue = monthValue + result.PayOutAfterFactorValue;
					}


					// A negative transfer preview lowers the value passed to the other account
					// when the rule targets a time account.
					if (reportColumn.PayOutRule?.OutputTarget == tsColumnOutputTarget.TimeAccount && transferToWithPreview < 0)
					{
						result.OtherTimeAccountValue += transferToWithPreview;
					}
				}
			}


			return result;
		}

		/// <summary>
		/// Computes the outgoing transfer and stores the first result in m_transferValue; later
		/// calls return that stored value.
		/// </summary>
		public double? GetColumnTransferOtherTimeAccountValue(int col)
		{
			var word = CalculateColumnOutgoingTransferValue(col);
			var transferValue = m_transferValue[col];
			if (!transferValue.HasValue)
			{
				return m_transferValue[col] = word;
			}
			return transferValue;
		}

		/// <summary>
		/// Returns 0 without a transfer rule. Otherwise the available value goes through
		/// CalculateTransferValue, and the result is negated so an outgoing transfer is negative.
		/// </summary>
		private double? CalculateColumnOutgoingTransferValue(int col)
		{
			var transferRule = GetColumnTransferRule(col);
			if (transferRule == null)
			{
				return 0;
			}

			var columnValue = GetColumnAvailableValue(col);

			var value = CalculateTransferValue(columnValue, transferRule, col);

			return -value;
		}

		/// <summary>
		/// Builds wage positions for a column. Tiered payment wage types are served first from the
		/// absolute payout totals. Then comes one position set for the column total, then a
		/// transfer balance position for Debitentry accounts. Finally defaultCostUnit fills
		/// positions that have no cost unit. Only non-zero cost unit values are passed on, and
		/// AddPositions consumes them from the same list.
		/// </summary>
		public IList<IRoleBonusFee> GetBonus(int columnIndex, RapportAndPayOutResult rapportAndPayOutResult, bool wageTypeRequired, ts_DataCostUnit? defaultCostUnit)
		{
			var reportColumn = Spalten[columnIndex];
			var source = GetCostUnitValues(columnIndex).Where(n => n.Value != 0).ToList();

			var bonusList = new List<IRoleBonusFee>();
			var payoutRest = 0.0;
			if (reportColumn.PaymentWageTypes.Settings.Count > 0)
			{
				if (rapportAndPayOutResult.PayOutBeforeFactorValue != 0)
				{
					payoutRest = Math.Abs(rapportAndPayOutResult.PayOutBeforeFactorValue);
				}

				if (rapportAndPayOutResult.PayOutAfterFactorValue != 0)
				{
					payoutRest += Math.Abs(rapportAndPayOutResult.PayOutAfterFactorValue);
				}

				payoutRest = PayoutValuesByWageTypeSettings(reportColumn, payoutRest, bonusList, source);
			}

			if (reportColumn.WageType != null || !wageTypeRequired)
			{
				// A position is written when the total is non-zero, or when a Debitentry account
				// ends below zero after its outgoing transfer.
				if (rapportAndPayOutResult.ColumnOutputValue +
					rapportAndPayOutResult.PayOutAfterFactorValue +
					rapportAndPayOutResult.PayOutBeforeFactorValue +
					payoutRest != 0 ||
					rapportAndPayOutResult.ColumnOutputValue + (reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debitentry ? rapportAndPayOutResult.OutgoingTransferToValue : 0) < 0)
				{
					payoutRest = rapportAndPayOutResult.ColumnOutputValue +
								 rapportAndPayOutResult.PayOutAfterFactorValue +
								 rapportAndPayOutResult.PayOutBeforeFactorValue +
								 rapportAndPayOutResult.OutgoingTransferToValue;
					bonusList.AddRange(AddPositions(source, payoutRest, true, reportColumn, reportColumn.WageType!));
				}
			}

			if (reportColumn.WageType != null || !wageTypeRequired)
			{
				if (rapportAndPayOutResult.IncomingTransferFromValue + rapportAndPayOutResult.OutgoingTransferToValue != 0
					&& reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debitentry)
				{
					bonusList.Add(AddPosition(reportColumn, reportColumn.WageType, rapportAndPayOutResult.IncomingTransferFromValue + rapportAndPayOutResult.OutgoingTransferToValue, null, new Zeitraum(YearMonth.FirstDay, YearMonth.LastDay), null, "Überträge"));
				}
			}

			if (defaultCostUnit != null)
			{
				// Every item in bonusList comes from AddPosition, which creates BonusFee, so the
				// cast in this loop holds.
				foreach (BonusFee bonusFee in bonusList.Where(n => n.CostUnit == null))
				{
					bonusFee.CostUnit = defaultCostUnit;
				}
			}


			return bonusList;
		}

		/// <summary>
		/// Tiers are taken highest threshold first, and each takes the part of the remainder above
		/// its threshold. With tiers 0–10 and 10+, a remainder of 15 gives 5 to the 10+ tier and 10
		/// to the 0–10 tier, leaving 0.
		/// </summary>
		private double PayoutValuesByWageTypeSettings(ts_DataRapportColumn reportColumn, double payoutRest, IList<IRoleBonusFee> bonusList, List<CostUnitValue> source)
		{
			foreach (var paymentsetting in reportColumn.PaymentWageTypes.Settings.OrderByDescending(n => n.PayoutValuesFrom.GetValueOrDefault()))
			{
				if (paymentsetting.PayoutValuesFrom > payoutRest)
				{
					continue;
				}

				var value = CalculatePaymentWageTypeValue(paymentsetting, payoutRest);
				bonusList.AddRange(AddPositions(source, value, false, reportColumn, paymentsetting.WageType));
				payoutRest -= value;
			}

			return payoutRest;
		}

		/// <summary>
		/// Amount above the tier's lower bound, capped at the tier width when an upper bound
		/// exists. With bounds 10 to 25 and remainder 40, the result is 30 capped to 15.
		/// </summary>
		private double CalculatePaymentWageTypeValue(WageTypePaymentSetting payoutype, double payoutRest)
		{
			var result = payoutRest - payoutype.PayoutValuesFrom.GetValueOrDefault();
			if (payoutype.PayoutValuesTo.HasValue)
			{
				var value = payoutype.PayoutValuesTo.Value - payoutype.PayoutValuesFrom.GetValueOrDefault();
				if (value < result)
				{
					result = value;
				}
			}

			return result;
		}

		/// <summary>
		/// Splits an amount over cost unit groups, keyed by cost unit, period and bonus type. Each
		/// group's sum is scaled by the factor, converted to hours for minute columns, and
		/// sign-flipped for Debit accounts. Group entries are removed from source, and any unused
		/// part of a group is added back. Whatever remains goes into one position over m_period
		/// without a cost unit.
		/// </summary>
		private IList<IRoleBonusFee> AddPositions(List<CostUnitValue> source, double payoutRest, bool useFactor, ts_DataRapportColumn reportColumn, ts_DataWageType? wageType)
		{
			if (payoutRest == 0)
			{
				return new List<IRoleBonusFee>(0);
			}

			payoutRest = reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debit ? payoutRest * -1 : payoutRest;

			var positions = new List<IRoleBonusFee>(source.Count);
			// ToList fixes the groups before the loop edits source, so removing and re-adding
			// entries does not change the groups being walked.
			var groupedCostunitValues = source.GroupBy(n => Tuple.Create(n.GetCostUnit(), n.Period, n.BonusType)).ToList();
			var factor = useFactor ? reportColumn.Factor : 1;

			foreach (var entry in groupedCostunitValues)
			{
				foreach (var costUnitValue in entry)
				{
					source.Remove(costUnitValue);
				}

				var monthvalue = entry.Sum(n => n.Value) * factor;

				if (monthvalue == 0)
				{
					continue;
				}

				monthvalue = reportColumn.IsMinute ? ts_Convert.Single2Hour(monthvalue) : monthvalue;

				monthvalue = reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debit ? monthvalue * -1 : monthvalue;

				// When both accounts are Debitentry, each group is written in full and the
				// remainder only tracks the difference. The loop then never stops early.
				if (reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debitentry && reportColumn.TimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debitentry)
				{
					payoutRest = Math.Round(payoutRest - monthvalue, 2, MidpointRounding.AwayFromZero);

					positions.Add(AddPosition(reportColumn, wageType, monthvalue, entry.Key.Item1, entry.Key.Item2, entry.Key.Item3, entry.Where(n => n.Note != null).JoinToString(", ", n => n.Note)));
				}
				else
				{
					double positionValue;
					// Otherwise each group is capped by the remainder. With remainder 10 and
					// groups of 6 and 7, the positions are 6 and 4, and a value of 3 goes back
					// into source.
					if (payoutRest >= monthvalue && monthvalue >= 0)
					{
						positionValue = monthvalue;
						payoutRest = Math.Round(payoutRest - monthvalue, 2, MidpointRounding.AwayFromZero);
					}
					else
					{
						positionValue = payoutRest;
						payoutRest = 0;
						var costUnitValue = new CostUnitValue(entry.Key.Item1, monthvalue - positionValue, entry.Key.Item2, entry.Key.Item3);
						source.Add(costUnitValue);
					}

					if (positionValue > 0)
					{
						positions.Add(AddPosition(reportColumn, wageType, positionValue, entry.Key.Item1, entry.Key.Item2, entry.Key.Item3, entry.Where(n => n.Note != null).JoinToString(", ", n => n.Note)));
					}

					// For non-Debitentry accounts, splitting stops once the remainder is used up.
					if (reportColumn.EffectivTimeAccount.CreditType != ts_DataTimeAccount.tsCreditAccountType.Debitentry && payoutRest <= 0)
					{
						return positions;
					}
				}
			}

			// The final position is written only for a positive remainder, or for any non-zero
			// remainder on Debitentry accounts.
			if ((Math.Round(payoutRest, 2, MidpointRounding.AwayFromZero) > 0) || ((reportColumn.EffectivTimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debitentry) && Math.Round(payoutRest, 2, MidpointRounding.AwayFromZero) != 0))
			{
				positions.Add(AddPosition(reportColumn, wageType, payoutRest, null, m_period, null, null));
			}

			return positions;
		}

		/// <summary>
		/// Debit amounts are stored as absolute values. Without a description, the two header texts
		/// are joined. A single-day period links the duty entry of that day; because GetIndexByDate
		/// clamps, a day outside m_period links the first or last entry.
		/// </summary>
		private IRoleBonusFee AddPosition(ts_DataRapportColumn reportColumn, ts_DataWageType? wageType, double posVal, ts_DataCostUnit? costUnit, Zeitraum period, ts_DataBonus bonus, string? description)
		{
			if (reportColumn.TimeAccount.CreditType == ts_DataTimeAccount.tsCreditAccountType.Debit)
			{
				posVal = Math.Abs(posVal);
			}

			if (string.IsNullOrEmpty(description))
			{
				description = reportColumn.HeaderText2.AddWithSpace(reportColumn.HeaderText1);
			}

			var unit = GetUnit(reportColumn);
			var bonusFee = new BonusFee(Contract, reportColumn.TimeAccount, costUnit, null, wageType, period, posVal, description)
			{
				Bonus = bonus,
				ValueIsMultiplied = true,
				Currency = unit

			};

			if (period.NumDays == 1)
			{
				var index = GetIndexByDate(period.Start.Date);
				bonusFee.DutyRosterEntry = m_alleEintrag[index];
			}

			return bonusFee;
		}

		/// <summary>
		/// The wage type's unit wins when set; otherwise the unit is looked up by the time
		/// account's unit.
		/// </summary>
		private static ts_DataCurrency GetUnit(ts_DataRapportColumn reportColumn)
		{
			if (reportColumn.WageType?.Unit != null)
			{
				return reportColumn.WageType.Unit;
			}
			return ts_evt.BasicCache.GetUnit(reportColumn.TimeAccount.Unit);
		}


	}
}
