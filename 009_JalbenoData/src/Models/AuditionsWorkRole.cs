using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Rating of one audition for one work role.
/// </summary>
public class AuditionsWorkRole
{
    public int AuditionWorkRoleId { get; set; }

    public int AuditionId { get; set; }

    public int WorkRoleId { get; set; }

    /// <summary>
    /// A byte, so values lie in 0 to 255; null means unrated.
    /// </summary>
    public byte? Rating { get; set; }

    public string? Note { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    public byte? Category { get; set; }

    public virtual Audition Audition { get; set; } = null!;

    /// <summary>
    /// The property is named WorkRole but its type is WorkVersionRole, mapped through WorkRoleId.
    /// </summary>
    public virtual WorkVersionRole WorkRole { get; set; } = null!;
}
