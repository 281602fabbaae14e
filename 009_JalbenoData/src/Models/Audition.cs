using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// A person's audition of one type on one date, optionally tied to a cast, with field values and
/// rated roles.
/// </summary>
public class Audition
{
    public int AuditionId { get; set; }

    public int AuditionTypeId { get; set; }

    public int PersonId { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    /// <summary>
    /// Nullable: an audition may exist before or without any cast assignment.
    /// </summary>
    public int? CastId { get; set; }

    public DateOnly Date { get; set; }

    /// <summary>
    /// An int, unlike ExternalAcitivityId on ActivityDetail, which is a string.
    /// </summary>
    public int? ExternalId { get; set; }

    public virtual AuditionType AuditionType { get; set; } = null!;

    public virtual ICollection<AuditionFieldData> AuditionFieldData { get; set; } = new List<AuditionFieldData>();

    public virtual Cast? Cast { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual ICollection<AuditionsWorkRole> AuditionsWorkRoles { get; set; } = new List<AuditionsWorkRole>();
}
