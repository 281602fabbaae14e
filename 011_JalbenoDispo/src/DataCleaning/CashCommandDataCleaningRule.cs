/*
 * A data cleaning rule that calls the ClearOldCashCommands stored procedure. It passes two cutoff
 * dates from an XML-serializable settings object, plus a flag that asks only for information.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Jalbeno.Core.DataCleaning;
using Jalbeno.DataClasses.DataAnnotations;

namespace Jalbeno.Dispo.DataCleaning;

public class CashCommandDataCleaningRule : StoredProcedureDataCleaningRule<CashCommandDataCleaningRuleSettings>
{
    public override string Id => "CashCommandDataCleaningRule";
    /// <summary>
    /// Assembly-qualified type name, in the form "namespace.type, assembly", of the settings editor
    /// control.
    /// </summary>
    public override string SettingsControlTypeName => "Jalbeno.Dispo.Forms.DataCleaning.CashCommandDataCleaningRuleSettingsControl, TS_Dispo.Forms";
    public override string Name => Jalbeno.Dispo.Properties.Resources.CashCommandDataCleaningRule_Name;
    /// <summary>
    /// 40 places this rule between PersStatusDataCleaningRule (30) and CastDataCleaningRule (50).
    /// </summary>
    public override int OrderIndex => 40;

    protected override string StoredProcedureName => "ClearOldCashCommands";
    /// <summary>
    /// Parameter names must match the procedure's own parameter names; infoOnly is sent as a SQL
    /// bit.
    /// </summary>
    protected override SqlParameter[] GetStoredProcedureParameters(CashCommandDataCleaningRuleSettings settings, bool infoOnly)
    {
        SqlParameter parCashDateBefore = new SqlParameter("@cashdatebefore", System.Data.SqlDbType.DateTime) { Value = settings.CashDateBefore };
        SqlParameter parBillingDateBefore = new SqlParameter("@billingDateBefore", System.Data.SqlDbType.DateTime) { Value = settings.BillingDateBefore };
        SqlParameter parInfoOnly = new SqlParameter("@infoOnly", System.Data.SqlDbType.Bit) { Value = infoOnly };

        return new[] { parCashDateBefore, parBillingDateBefore, parInfoOnly };
    }
}

[XmlRoot]
public class CashCommandDataCleaningRuleSettings
{
    /// <summary>
    /// An unset DateTime (0001-01-01) lies below this lower bound, and SqlDbType.DateTime cannot
    /// hold dates before 1753.
    /// </summary>
    [DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
    public DateTime CashDateBefore { get; set; }

    [DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
    public DateTime BillingDateBefore { get; set; }
}
