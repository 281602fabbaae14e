using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Data.Models;

/// <summary>Print format of a scene time; Disabled is the unset value, so the time is not published.</summary>
public static class ActivityTimeFormat
{
    public const PrintStart Disabled = PrintStart.NoTime;
}
