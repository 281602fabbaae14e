/*
 * Converts between the XML-stored settings of the duty copy job, which hold ids, and parameter
 * objects holding the cached roster types and departments that those ids refer to. It also checks
 * the parameters before they are used.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Perso.Jobs;

public class CopyDutiesJobParameters
{
    #region Con-/Destructors

    public CopyDutiesJobParameters()
    {
        Enabled = false;
    }

    #endregion Con-/Destructors

    #region Auto-Properties

    public bool Enabled { get; set; }
    public ts_DataRosterType Source { get; set; }
    public ts_DataRosterType Target { get; set; }
    public IList<ts_DataDepartment> Departments { get; set; }
    public int MaxDaysCount { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Requires a source and a target that differ by ==, at least one department and a positive
    /// MaxDaysCount.
    /// </summary>
    public bool Validate()
    {
        if (Source == null) return false;

        if (Target == null) return false;

        if (Source == Target) return false;

        if (Departments == null || Departments.Count == 0) return false;

        if (MaxDaysCount <= 0) return false;

        return true;
    }

    #endregion

    #region Converting

    [CanBeNull]
    public static CopyDutiesJobParameters FromSettings([CanBeNull] RunCopyDutiesJobSettings settings)
    {
        if (settings == null) return null;

        var cache = ts_evt.DataCache;

        // Source and Target use GetDataByPrimaryKey. Departments uses the OrDefault lookup, and
        // Validate rejects the result if it is null or empty.
        var parameters = new CopyDutiesJobParameters
        {
            Source = cache.GetDataByPrimaryKey<ts_DataRosterType_C, ts_DataRosterType>(settings.SourceId),
            Target = cache.GetDataByPrimaryKey<ts_DataRosterType_C, ts_DataRosterType>(settings.TargetId),
            Departments = cache.GetDataByPrimaryKeysOrDefault<ts_DataDepartment_C, ts_DataDepartment>(settings.DepartmentIds),
            MaxDaysCount = settings.MaxDaysCount,
            Enabled = settings.Enabled
        };

        return parameters;
    }

    /// <summary>
    /// Needs Source, Target and Departments to be set, as a passing Validate ensures. The
    /// departments are joined into the DepartmentIds string that FromSettings reads back.
    /// </summary>
    public RunCopyDutiesJobSettings GetSettings()
    {
        var settings = new RunCopyDutiesJobSettings()
        {
            Enabled = Enabled,
            SourceId = Source.DutyRosterTypeId,
            TargetId = Target.DutyRosterTypeId,
            DepartmentIds = Departments.JoinIdString(d => d.DepartmentId),
            MaxDaysCount = MaxDaysCount
        };

        return settings;
    }

    #endregion Converting
}


[XmlRoot]
[SettingsInfo( "RunCopyDutiesJob", "Settings" )]
public class RunCopyDutiesJobSettings
{
    #region Con-/Destructors

    public RunCopyDutiesJobSettings()
    {
        // XmlSerializer calls this constructor first, so a stored file without MaxDaysCount keeps
        // 30 days and still passes the positive-count check.
        MaxDaysCount = 30;
    }

    #endregion Con-/Destructors

    #region Auto-Properties

    public bool Enabled { get; set; }

    public int SourceId { get; set; }
    
    public int TargetId { get; set; }
        
    /// <summary>
    /// Id list in the format that JoinIdString produces.
    /// </summary>
    public string DepartmentIds { get; set; }
    
    public int MaxDaysCount { get; set; }

    #endregion Auto-Properties
}
