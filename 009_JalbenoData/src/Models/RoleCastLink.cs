/*
 * Links a person to another, linked person within one role, with a note; both people are required
 * navigations, while the role is held only as an id.
 */
namespace Jalbeno.Data.Models;

public partial class RoleCastLink
{
    public int RoleCastLinksId { get; set; }

    public int RoleId { get; set; }

    public int PersonId { get; set; }

    public int LinkedPersonId { get; set; }

    public string Note { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual Person LinkedPerson { get; set; } = null!;

    public virtual Person Person { get; set; } = null!;
}
