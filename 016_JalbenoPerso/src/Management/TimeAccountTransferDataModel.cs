/*
 * Holds one contract's time-account figures for a month and keeps them consistent while they are
 * edited. ResultValue is the month value minus the pay-out and both transfer sums. The pay-out,
 * transfer and carry-forward setters clamp against that result, and they lower the carry-forward
 * when the result shrinks. Public setters mark the model dirty and raise PropertyChanged for the
 * edited property and for the values derived from it, while the internal Init methods load sums
 * without clamping or marking it dirty.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Management;

public class TimeAccountTransferDataModel : INotifyPropertyChanged
{
	private double m_payOutValue;
	private double m_payOutBeforeFactor;
	private double m_nextPeriodForwardOtherAccountValue;
	/// <summary>
	/// Set by every public setter that changes a value, except TransferFactor and
	/// TransferByDefaultMonthValue; the Init methods leave it unchanged.
	/// </summary>
	private bool m_isDirty;
	private double m_nextPeriodForwardValue;
	private double m_transferToValue;
	private double m_transferFactor;
	private double m_monthValue;
	private double m_otherTransferToValues;
	/// <summary>
	/// Scales changes to the pay-out before the factor into month-value units in the
	/// PayOutBeforeFactor setter, which also divides by it when the increase is capped.
	/// </summary>
	private double m_rapportFactor;
	private double m_transferByDefaultMonthValue;
	private bool m_defaultTransfer;
	private Date m_date;

	/// <summary>The month's values of a contract's report column: what it booked, paid out (after and before the factor),
	/// carries forward, transfers to its own and to other accounts, the column's factor and the value forwarded to the other account.</summary>
	public TimeAccountTransferDataModel([NotNull] ts_DataContract contract, Date date, double monthValue, double payOutValue, double payOutBeforeFactor,
		double nextPeriodForwardValue, double transferToValue, double otherTransferToValues, double rapportFactor, double nextPeriodForwardOtherAccountValue)
	{
		Contract = contract;
		m_date = date;
		m_monthValue = monthValue;
		m_payOutValue = payOutValue;
		m_payOutBeforeFactor = payOutBeforeFactor;
		m_nextPeriodForwardValue = nextPeriodForwardValue;
		m_transferToValue = transferToValue;
		m_otherTransferToValues = otherTransferToValues;
		m_rapportFactor = rapportFactor;
		m_nextPeriodForwardOtherAccountValue = nextPeriodForwardOtherAccountValue;
	}

	[NotNull]
	public ts_DataContract Contract { get; }

	/// <summary>
	/// Null when the contract has no department at the stored date or that department has no work
	/// area.
	/// </summary>
	public string WorkArea => Contract.GetContractDepartment(m_date)?.WorkArea?.Name;

	public double MonthValue => m_monthValue;

	public double OtherTransferToValues => m_otherTransferToValues;

    public double PayOutBeforeFactor
    {
        get
        {
            return Math.Abs(m_payOutBeforeFactor);
        }
        set
        {
            // Positive differences give hours back to the month value, and negative ones take
            // hours from it.
            var difference = 0d;
            if (m_payOutBeforeFactor == value)
            {
                return;
            }
            // The room for extra pay-out is measured against the default-transfer month value when
            // DefaultTransfer is set.
            var monthValue = MonthValue;
            if (DefaultTransfer)
            {
                monthValue = TransferByDefaultMonthValue;
            }
            // After a decrease the field equals value, so the increase branch below is skipped.
            // For example, with factor 1.5, going from 4 to 1 returns 4.5 to the month value.
            if (m_payOutBeforeFactor > value)
            {
                difference = (m_payOutBeforeFactor - value) * m_rapportFactor;
                m_payOutBeforeFactor = value;
            }
            if (m_payOutBeforeFactor < value)
            {
                difference = (value - m_payOutBeforeFactor) * m_rapportFactor;
                // Room left is monthValue minus pay-out and both transfers. For example, with a
                // month value of 10, a pay-out of 3, a transfer of 2 and other transfers of 1, the
                // room is 4. With factor 1.5, going from 2 to 4 needs 3, which fits, so the month
                // value drops to 7.
                if (difference > monthValue - PayOutValue - TransferToValue - OtherTransferToValues)
                {
                    difference = monthValue - PayOutValue - TransferToValue - OtherTransferToValues;
                    // When the increase is capped, only the part that fits is applied, converted
                    // back through the factor.
                    m_payOutBeforeFactor += difference / m_rapportFactor;
                }
                else
                {
                    m_payOutBeforeFactor = value;
                }
                difference *= -1d;
            }
            if (DefaultTransfer)
            {
                m_transferByDefaultMonthValue = TransferByDefaultMonthValue + difference;
            }
            else
            {
                m_monthValue = MonthValue + difference;
            }
            m_isDirty = true;
            OnPropertyChanged("PayOutBeforeFactor");
            OnPropertyChanged("MonthValue");
        }
    }

    public bool DefaultTransfer => m_defaultTransfer;

    public double PayOutValue
    {
        get
        {
            return Math.Abs(m_payOutValue);
        }
        set
        {
            // Zero is always accepted. Any other value is capped at MonthValue minus both
            // transfers, and the cap is floored at 0. For example, with a month value of 10 and
            // transfers of 2 and 1, setting 9 stores 7.
            if (value != 0.0 && value > MonthValue - TransferToValue - OtherTransferToValues)
            {
                m_payOutValue = Math.Max(MonthValue - TransferToValue - OtherTransferToValues, 0.0);
            }
            else
            {
                m_payOutValue = value;
            }
            // A larger pay-out lowers the result, so the carry-forward is pulled down to keep it
            // at or below the result.
            if (NextPeriodForwardValue > ResultValue)
            {
                NextPeriodForwardValue = ResultValue;
            }
            m_isDirty = true;
            OnPropertyChanged("PayOutValue");
            OnPropertyChanged("ResultValue");
        }
    }

    /// <summary>
    /// Uses the absolute pay-out, so a negative stored pay-out still reduces the result.
    /// </summary>
    public double ResultValue => MonthValue - PayOutValue - TransferToValue - OtherTransferToValues;

    public double TransferToValue
    {
        get
        {
            return m_transferToValue;
        }
        set
        {
            m_transferToValue = Math.Abs(value);
            // A larger transfer can shrink the result, so the carry-forward is lowered to stay
            // within it.
            if (NextPeriodForwardValue > ResultValue)
            {
                NextPeriodForwardValue = ResultValue;
            }
            m_isDirty = true;
            OnPropertyChanged("TransferToValue");
            OnPropertyChanged("OtherTransferToValues");
            OnPropertyChanged("ResultValue");
        }
    }

    public double NextPeriodForwardOtherAccountValue
    {
        get
        {
            return m_nextPeriodForwardOtherAccountValue;
        }
        set
        {
            // Not clamped against the result, unlike NextPeriodForwardValue.
            m_nextPeriodForwardOtherAccountValue = value;
            m_isDirty = true;
            OnPropertyChanged("NextPeriodForwardOtherAccountValue");
            OnPropertyChanged("NextPeriodOpenValuesValue");
        }
    }

    /// <summary>
    /// Loads the value without setting the dirty flag, so initial data does not count as an edit.
    /// </summary>
    internal void InitOtherAccountValue(double value)
    {
        m_nextPeriodForwardOtherAccountValue = value;
        OnPropertyChanged("NextPeriodForwardOtherAccountValue");
        OnPropertyChanged("NextPeriodOpenValuesValue");
    }

    public double NextPeriodForwardValue
    {
        get
        {
            return m_nextPeriodForwardValue;
        }
        set
        {
            // Capped at the current result, but values below it, including negative ones, are
            // stored as given. For example, with a result of 7, setting 9 stores 7.
            if (value > ResultValue)
            {
                m_nextPeriodForwardValue = ResultValue;
            }
            else
            {
                m_nextPeriodForwardValue = value;
            }
            m_isDirty = true;
            OnPropertyChanged("NextPeriodForwardValue");
            OnPropertyChanged("NextPeriodOpenValuesValue");
        }
    }

    public ts_DataTimeAccount.zkEinheit Unit { get; set; }

    public ts_DataTimeAccount.zkEinheit UnitTransferAccount { get; set; }

    public double NextPeriodOpenValuesValue
    {
        get
        {
            var otherAccountForward = NextPeriodForwardOtherAccountValue;
            // The other account's carry-forward is converted only when the units differ and it is
            // non-zero. The working hours of Monday in the current period are passed to the
            // conversion, or 0 when no period is set.
            if (Unit != UnitTransferAccount && NextPeriodForwardOtherAccountValue != 0.0)
            {
                otherAccountForward = ts_DataTimeAccount.ConvertUnit(UnitTransferAccount, Unit, NextPeriodForwardOtherAccountValue,
                    Contract.ContractType.CurrentPeriod != null ? ts_Convert.Minutes2Hour(Contract.ContractType.CurrentPeriod.GetWorkingMinutesOfWeekdayOrMaxIfEmpty(DayOfWeek.Monday)) : 0.0, out _);
            }
            // For example, a result of 7 with an own carry-forward of 3 and an other-account
            // carry-forward of 2 leaves 2 open.
            return ResultValue - otherAccountForward - NextPeriodForwardValue;
        }
    }

    public bool IsDirty
    {
        get
        {
            return m_isDirty;
        }
        // Internal so the owning code can reset the flag after the values are saved or loaded.
        internal set
        {
            m_isDirty = value;
        }
    }

    /// <summary>
    /// Stores the sum as given, without the Abs or carry-forward clamping of the TransferToValue
    /// setter, and without marking the model dirty.
    /// </summary>
    internal void InitTransferToResult(double sum)
    {
        m_transferToValue = sum;
        OnPropertyChanged("TransferToValue");
        OnPropertyChanged("ResultValue");
    }

    internal void InitOtherTransferToResults(double sum)
    {
        m_otherTransferToValues = sum;
        OnPropertyChanged("OtherTransferToValues");
        OnPropertyChanged("ResultValue");
    }

    /// <summary>
    /// A plain value that raises no notification and leaves the dirty flag unchanged.
    /// </summary>
    public double TransferFactor
    {
        get
        {
            return m_transferFactor;
        }
        set
        {
            m_transferFactor = value;
        }
    }

    /// <summary>
    /// Used instead of MonthValue by PayOutBeforeFactor when DefaultTransfer is set.
    /// </summary>
    public double TransferByDefaultMonthValue
    {
        get
        {
            return m_transferByDefaultMonthValue;
        }
        set
        {
            m_transferByDefaultMonthValue = value;
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Callers pass explicit names because one change often also has to refresh derived properties
    /// such as ResultValue.
    /// </summary>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
