/*
 * Assigns a person to a resource object and can also name a resource container; the object and the
 * person are required links, while the container is optional.
 */
namespace Jalbeno.Data.Models;

public partial class ResourceObjectPerson
{
    public int ResourceObjectPersonId { get; set; }

    public int ResourceObjectId { get; set; }

    public int PersonId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int? ResourceContainerId { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual ResourceContainer? ResourceContainer { get; set; }

    public virtual ResourceObject ResourceObject { get; set; } = null!;
}
