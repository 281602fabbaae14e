/*
 * Proposes a person for a role, with a signed byte Pos, a short Sort and a note; only the person
 * has a navigation property.
 */
namespace Jalbeno.Data.Models;

public partial class RoleProposal
{
    public int RoleProposalsId { get; set; }

    public int RoleId { get; set; }

    public int PersonId { get; set; }

    public sbyte Pos { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string? Note { get; set; }

    public virtual Person Person { get; set; } = null!;
}
