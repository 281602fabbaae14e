using System;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Core;

/// <summary>What the user who sends a command on a leave request may do there: administer it, and review its approval steps.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Permission
{
    public Permission(bool isAdmin, bool hasApproval)
    {
        IsAdmin = isAdmin; this.hasApproval = hasApproval;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public bool IsAdmin { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public bool hasApproval { get; }
}
