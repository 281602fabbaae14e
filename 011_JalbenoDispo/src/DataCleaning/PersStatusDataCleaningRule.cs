/*
 * A data cleaning rule that runs the ClearOldAbsences stored procedure. It passes an end date, a
 * filter table of absence type ids and an info-only flag, all taken from an XML-serializable
 * settings class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Jalbeno.Core.DataCleaning;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.DataAnnotations;

namespace Jalbeno.Dispo.DataCleaning;

public class PersStatusDataCleaningRule : StoredProcedureDataCleaningRule<PersStatusDataCleaningRuleSettings>
{
    public override string Id => "PersStatusDataCleaningRule";
    public override string SettingsControlTypeName => "Jalbeno.Dispo.Forms.DataCleaning.PersStatusDataCleaningRuleSettingsControl, TS_Dispo.Forms";
    public override string Name => Jalbeno.Dispo.Properties.Resources.PersStatusDataCleaningRule_Name;
    public override int OrderIndex => 30;

    protected override string StoredProcedureName => "ClearOldAbsences";
    protected override SqlParameter[] GetStoredProcedureParameters(PersStatusDataCleaningRuleSettings settings, bool infoOnly)
    {
        SqlParameter parEndDate = new SqlParameter("@enddate", System.Data.SqlDbType.DateTime) { Value = settings.EndDate };
        // Unlike CastDataCleaningRuleSettings.ActivityTypeIds, AbsenceTypeIds carries no CanBeNull
        // mark, yet it has no default value either.
        SqlParameter parAbsenceTypes = TsDBA.GetSqlParameterIdFilterTable("@AbsenceTypes", settings.AbsenceTypeIds);
        SqlParameter parInfoOnly = new SqlParameter("@infoOnly", System.Data.SqlDbType.Bit) { Value = infoOnly };

        return new[] { parEndDate, parAbsenceTypes, parInfoOnly };
    }
}

[XmlRoot]
public class PersStatusDataCleaningRuleSettings
{
    /// <summary>
    /// Stays null unless it is set or deserialized.
    /// </summary>
    public List<int> AbsenceTypeIds { get; set; }

    [DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
    public DateTime EndDate { get; set; }
}
