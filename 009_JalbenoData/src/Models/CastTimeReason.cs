using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data.Models;

/// <summary>Older name of the cast time reasons; times with a reason below ActivityStart lie before the cast starts.</summary>
public static class CastTimeReason
{
    public const DutyTimeReason ActivityStart = DutyTimeReason.CastStart;
}
