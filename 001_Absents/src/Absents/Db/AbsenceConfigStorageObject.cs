using Jalbeno.Absences.Config;
using Jalbeno.DataTypes.Enums;
using Microsoft.FSharp.Collections;

namespace Absents.Db;

/// <summary>A stored approval configuration (Absence_Config): the configuration itself, whether it is active and the modules it serves.</summary>
public class AbsenceConfigStorageObject
{
    public int Id { get; set; }
    public AbsentApprovalConfig Data { get; set; }
    public bool IsActive { get; set; }
    public FSharpList<ts_Module> Modules { get; set; } = FSharpList<ts_Module>.Empty;
}
