using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Ein Berichtszeitraum.
	/// </summary>
	public class ReportPeriod
	{
		private readonly PeriodMonth? m_periodMonth;
		private readonly Zeitraum[] m_periods;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="periodMonth">Der Zeitraum, ein ganzer Monat.</param>
		public ReportPeriod(PeriodMonth periodMonth)
		{
			m_periodMonth = periodMonth;
			// GetPeriod(false) turns the period month into one Zeitraum covering it.
			m_periods = new Zeitraum[] { m_periodMonth.Value.GetPeriod(false) };
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="year">Das Jahr, Monate 1 bis 12.</param>
		public ReportPeriod(int year)
			: this(new PeriodMonth(new YearMonth(year, 1), 12))
		{
			
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="period">Der benutze Zeitraum.</param>
		public ReportPeriod(Zeitraum period)
		{
			m_periods = new[] { period };
			IsSpecialPeriod = true;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="periods">Die benutzen Zeiträume.</param>
		public ReportPeriod(Zeitraum[] periods)
		{
			// The array is kept as passed, not copied, so later changes by the caller show up
			// here.
			m_periods = periods;
			IsSpecialPeriod = true;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="periodMonth">Der Monat auf welchen sich die Periode bezieht.</param>
		/// <param name="period">Die Periode innerhalb den Monats (z.B. erste Monatshälfte).</param>
		public ReportPeriod(YearMonth periodMonth, Zeitraum period)
		{
			// The month is stored as a one-month PeriodMonth while the period may cover only part
			// of it. Both IsPeriodMonth and IsSpecialPeriod are then true.
			m_periodMonth = new PeriodMonth(periodMonth, 1);
			m_periods = new[] { period };
			IsSpecialPeriod = true;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReportPeriod"/> Klasse.
		/// </summary>
		/// <param name="month">Der Monat.</param>
		public ReportPeriod(YearMonth month)
			: this(new PeriodMonth(month, 1))
		{
			
		}

		/// <summary>
		/// Der Zeitraum.
		/// </summary>
		public Zeitraum Period
		{
			get
			{
				// The span runs from the first part's start to the last part's end, so the parts
				// are expected in order and gaps are included. Parts from 1 to 15 January and 1 to
				// 31 March give 1 January to 31 March. An empty array throws here.
				return new Zeitraum(m_periods[0].Start, m_periods[m_periods.Length - 1].End);
			}
		}

		/// <summary>
		/// Die Teilzeiträume.
		/// </summary>
		public Zeitraum[] Periods
		{
			get
			{
				return m_periods;
			}
		}

		/// <summary>
		/// Gibt an ob der aktuelle Zeitraum ein bestehen aus mehreren Teilzeiträumen ist.
		/// </summary>
		public bool IsSpecialPeriod { get; }

		/// <summary>
		/// Gibt an ob es ein Periodenmonat ist.
		/// </summary>
		public bool IsPeriodMonth
		{
			get
			{
				return m_periodMonth.HasValue;
			}
		}

		/// <summary>
		/// Gibt den Periodenmonat zurück. Achtung dieser wird nur bestimmt wenn der <see cref="IsPeriodMonth"/> <c>true</c> ist.
		/// </summary>
		public PeriodMonth PeriodMonth
		{
			get
			{
				if(m_periodMonth.HasValue)
				{
					return m_periodMonth.Value;
				}

				// Without a stored month this is only the default value, so check IsPeriodMonth
				// first.
				return default(PeriodMonth);
			}
		}

		/// <inheritdoc />
		public override string ToString()
		{
			if(IsPeriodMonth)
			{
				// A stored month takes precedence, even when the instance is a special period.
				return m_periodMonth.ToString();
			}

			return Period.ToString();
		}
	}
}
