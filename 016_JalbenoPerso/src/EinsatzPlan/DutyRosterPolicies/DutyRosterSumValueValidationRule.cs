/*
 * Warns when a time-account sum over the duty roster, carried to an entry's date, meets a
 * configured comparison. Initialize must run first: it keeps the roster manager and configuration
 * and builds a DienstplanSummenListe for the configured account. ValidateEntry reads the
 * contract's sum and its period. If the entry lies inside that period, it compares the sum and,
 * for Arbeitszeit accounts, compares again after removing the days after the entry. If the entry
 * lies outside the period, it adds each day's value up to the entry and compares that.
 * CalculateSumValue yields per-day values only for Arbeitszeit accounts.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso;
using Jalbeno.Perso.Properties;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;

public class DutyRosterSumValueValidationRule : DutyRosterEntryValidationRuleBase
{
    /// <summary>
    /// Supplies the contract's roster row, whose daily entries are read by date index.
    /// </summary>
    private IDutyRosterManager m_dutyRosterManager;
    private DutyRosterSumValueValidationRuleConfiguration m_configurationData;

    public const string ValidationRuleId = "Jalbeno.DutyRosterSumValueValidationRule";

    /// <summary>
    /// Stays null unless Initialize gets a configuration with a time account; while null, every
    /// entry passes.
    /// </summary>
    [CanBeNull()]
    private DienstplanSummenListe m_sums;

    public override string Id => ValidationRuleId;

    public override string DisplayName => Resources.DutyRosterSumValueValidationRule_DisplayName;

    public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration? configurationData = null)
    {
        m_dutyRosterManager = dutyRosterManager;
        m_configurationData = (DutyRosterSumValueValidationRuleConfiguration)configurationData;
        if (m_configurationData == null || m_configurationData.TimeAccount == null)
            return;

        this.m_sums = new DienstplanSummenListe(dutyRosterManager.Department, dutyRosterManager.Contracts,
            m_configurationData.TimeAccount, dutyRosterManager.FormulaSunday, false, null);
    }    

    public override bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag? dutyRosterEntry, IDataDienstplanEintrag? dayBefore, IDataDienstplanEintrag? nextDay, out IDutyRosterEntryWarning? warning)
    {
        var timeAccount = m_configurationData?.TimeAccount;
        if (dutyRosterEntry == null || !dutyRosterEntry.HasArbeitszeit() || this.m_sums == null || m_configurationData == null || timeAccount == null)
        {
            warning = null;
            return true;
        }
        double value;
        // Row of daily entries for the contract, indexed through GetIndexOfDate.
        var dr = m_dutyRosterManager.GetDutyRosterRow(persoContract);

        var sum = this.m_sums.GetSum(dutyRosterEntry.Contract, timeAccount);

        if (sum.Period.ContainsDate(dutyRosterEntry.Date, false))
        {
            // If the whole period sum already fails the condition, the entry passes without
            // further work.
            if(!m_configurationData.PerformComparison(sum.Sum))
            {
                warning = null;
                return true;
            }
            value = sum.Sum;
            //Bei den TBZ müssen wir die Summe nochmal in die Vergangenheit bis an das Datum des aktuellen DienstEintag gehen und die Summe erneut prüfen.

            if (timeAccount.Formula == ts_DataTimeAccount.eFormula.Arbeitszeit)
            {
                // Walking back from period end to the entry date subtracts each later day's value:
                // sum 40 with days 8 (end), 6, 5 (entry) gives 40, then 32, then 26. The entry
                // day's own value is computed last but never subtracted.
                int end = dr.GetIndexOfDate(sum.Period.End);
                int start = dr.GetIndexOfDate(dutyRosterEntry.Date);
                double lastValue = 0;
                for (int i = end; i >= start; i--)
                {
                    var ditem = dr[i];
                    value -= lastValue;
                    lastValue = CalculateSumValue(ditem, timeAccount);
                }
                // lastValue is the entry day's own value, so an entry contributing 0 never warns;
                // if the loop does not run, lastValue stays 0 and the entry passes.
                if(lastValue == 0 || !m_configurationData.PerformComparison(value))
                {
                    warning = null;
                    return true;
                }
            }

        }
        else
        {
            value = sum.Sum;
            // Counting restarts on the day after the sum period ends and runs through the entry
            // date.
            int start = dr.GetIndexOfDate(sum.Period.End.AddDays(1));
            int end = dr.GetIndexOfDate(dutyRosterEntry.Date);
            var newValue = 0d;
            // Sum 40 plus later days 6 and 7 (entry day) gives 53; newValue ends as the entry
            // day's value, and 0 there means no warning.
            for (int i = start; i <= end; i++)
            {
                newValue = CalculateSumValue(dr[i], timeAccount);
                value += newValue;
            }

            if(newValue == 0 || !m_configurationData.PerformComparison(value))
            {
                warning = null;
                return true;
            }
        }

        warning = new DutyRosterEntryWarning(m_configurationData.Message, m_configurationData.Priority, m_configurationData.Color);
        return false;
    }

    public override Type ConfigurationType => (typeof(DutyRosterSumValueValidationRuleConfiguration));
    public override bool HasExtendedConfiguration => true;

    [NotNull]
    public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData(ts_DataPersoParameter tarif)
    {
        return new DutyRosterSumValueValidationRuleConfiguration();
    }

    /// <summary>
    /// The clone shares the manager, configuration and precomputed sums list.
    /// </summary>
    public override IDutyRosterEntryValidationRule CloneRule()
    {
        return new DutyRosterSumValueValidationRule
        {
            m_configurationData = m_configurationData,
            m_dutyRosterManager = m_dutyRosterManager,
            m_sums = this.m_sums
        };
    }

    /// <summary>
    /// Only Arbeitszeit accounts get a daily value; a null entry or any other formula counts as 0.
    /// </summary>
    private static double CalculateSumValue(IDataDienstplanEintrag? dutyRosterEntry, ts_DataTimeAccount timeAccount)
    {
        if (dutyRosterEntry == null)
            return 0;
        if (timeAccount.Formula == ts_DataTimeAccount.eFormula.Arbeitszeit)
        {
            return Rapport.RapportFormelZulagenTaeglich.GetTBZ(dutyRosterEntry, timeAccount,
                dutyRosterEntry.Contract.ContractType.PersoParameter, null);
        }
        return 0;        
    }
}

[XmlRoot]
public class DutyRosterSumValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
{
    /// <summary>
    /// Cached account behind TimeAccount, loaded lazily from TimeAccountId.
    /// </summary>
    private ts_DataTimeAccount m_timeAccount;

    [XmlAttribute]
    public int TimeAccountId { get; set; }

    /// <summary>
    /// The getter loads from the data cache when nothing is cached and the id is positive; the
    /// setter ignores null, and a non-null account also updates TimeAccountId so it is serialized.
    /// </summary>
    [CanBeNull, XmlIgnore]
    public ts_DataTimeAccount? TimeAccount
    {
        get
        {
            if (m_timeAccount == null && TimeAccountId > 0)
                m_timeAccount = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
            return this.m_timeAccount;
        }
        set
        {
            if (value != null)
            {
                this.m_timeAccount = value;
                TimeAccountId = value.TimeAccountId;
            }
        }
    }

    [XmlAttribute]
    public double ComparisonValue { get; set; }

    [XmlAttribute]
    public ComparisonPredicate ComparisonOperator { get; set; }

    [XmlAttribute]
    public string Message { get; set; }

    public bool PerformComparison(double value) => ComparisonOperator.Evaluate(value, ComparisonValue);

    /// <summary>
    /// The summary text shows the account name, left blank when no account is found, then the
    /// operator and threshold.
    /// </summary>
    public override string ConfigurationInformation => string.Format(Resources.DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation,
        this.TimeAccount?.Name, ComparisonOperator.ConvertToString(), ComparisonValue);
}
