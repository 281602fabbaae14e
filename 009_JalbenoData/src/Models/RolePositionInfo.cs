namespace Jalbeno.Data.Models;

/// <summary>
/// references the positions of other roles
/// </summary>
public partial class RolePositionInfo
{
    /// <summary>
    /// auto generated primary key
    /// </summary>
    public int RolePositionInfoId { get; set; }

    /// <summary>
    /// There is no navigation to the owning Role here; only the id is stored.
    /// </summary>
    public int RoleId { get; set; }

    /// <summary>
    /// the position which is related to the other role
    /// </summary>
    public int RolePos { get; set; }

    public int GroupPosition { get; set; }

    public short? PreparationStartOffsetMinutes { get; set; }

    public short? PreparationDurationMinutes { get; set; }

    public short? CleanUpMinutes { get; set; }

    /// <summary>
    /// Both artist references point at other Role rows, not at persons.
    /// </summary>
    public int? RoleMakeupArtistId { get; set; }

    public int? RoleHairStylistId { get; set; }

    public string? Note { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual Role Role { get; set; } = null!;

    public virtual Role? RoleHairStylist { get; set; }

    public virtual Role? RoleMakeupArtist { get; set; }
}
