/*
 * Ties a role to a season and to a retro production and production cast role for that season; all
 * three are required navigations, and there is also a note.
 */
namespace Jalbeno.Data.Models;

public partial class RoleSeason
{
    public int RoleSeasonId { get; set; }

    public int RoleId { get; set; }

    public int SeasonId { get; set; }

    public virtual Season Season { get; set; } = null!;

    public int SeasonRetroProductionId { get; set; }

    public int SeasonRetroCastRoleId { get; set; }

    public string? Note { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual ProductionCastRole SeasonRetroCastRole { get; set; } = null!;

    public virtual Production SeasonRetroProduction { get; set; } = null!;
}
