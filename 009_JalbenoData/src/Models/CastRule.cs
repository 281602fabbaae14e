/*
 * Rule for one pair of activity type and role type: flags for automatic and mandatory casting and
 * for basic cast overlap checks, plus preparation and post-processing minutes.
 */
using System;


namespace Jalbeno.Data.Models;

public class CastRule
{
    public int CastRuleId { get; set; }

    public int ActivityTypeId { get; set; }

    public int RoleTypeId { get; set; }

    public bool AutoCast { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public bool IsMandatory { get; set; }

    public bool CheckBasicCastOverlapping { get; set; }

    /// <summary>
    /// Nullable, unlike the two minute fields, so a rule may leave this value unset.
    /// </summary>
    public short? MarkVacantCastDaysBefore { get; set; }

    public short PreparationMinutes { get; set; }

    public short PostProcessingMinutes { get; set; }

    public virtual ActivityType ActivityType { get; set; }

    public virtual RoleType RoleType { get; set; }
}
