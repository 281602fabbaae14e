/*
 * A data cleaning rule that runs the ClearOldCasts stored procedure. It passes an end date, an id
 * filter table of activity types and an info-only flag. The settings class holds these values in
 * an XML-serializable form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Jalbeno.Core.DataCleaning;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.DataAnnotations;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.DataCleaning;

public class CastDataCleaningRule : StoredProcedureDataCleaningRule<CastDataCleaningRuleSettings>
{
    public override string Id => "CastDataCleaningRule";
    public override string SettingsControlTypeName => "Jalbeno.Dispo.Forms.DataCleaning.CastDataCleaningRuleSettingsControl, TS_Dispo.Forms";
    public override string Name => Jalbeno.Dispo.Properties.Resources.CastDataCleaningRule_Name;
    /// <summary>
    /// Has the highest OrderIndex of the three cleaning rules here: 30, 40 and 50.
    /// </summary>
    public override int OrderIndex => 50;

    protected override string StoredProcedureName => "ClearOldCasts";
    protected override SqlParameter[] GetStoredProcedureParameters(CastDataCleaningRuleSettings settings, bool infoOnly)
    {
        SqlParameter parEndDate = new SqlParameter("@enddate", System.Data.SqlDbType.DateTime) { Value = settings.EndDate };
        // The helper turns the activity type id list into a table parameter; the list may be null.
        SqlParameter parActivityTypes = TsDBA.GetSqlParameterIdFilterTable("@activityTypes", settings.ActivityTypeIds);
        SqlParameter parInfoOnly = new SqlParameter("@infoOnly", System.Data.SqlDbType.Bit) { Value = infoOnly };

        return new[] { parEndDate, parActivityTypes, parInfoOnly };
    }
}

[XmlRoot]
public class CastDataCleaningRuleSettings
{
    /// <summary>
    /// The same bounds as the other rules keep the date inside the range SqlDbType.DateTime
    /// accepts.
    /// </summary>
    [DateRange("1900-01-01", "3000-12-31", "yyyy-MM-dd")]
    public DateTime EndDate { get; set; }

    /// <summary>
    /// Marked CanBeNull, so a null list here is expected rather than an error.
    /// </summary>
    [CanBeNull]
    public List<int> ActivityTypeIds { get; set; }
}
