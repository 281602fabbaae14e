using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds its id and a RoleJobSteps collection that starts as an empty list, so the collection is
/// not null on a new Scene.
/// </summary>
public class Scene
{
    public int SceneId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<RoleJobStep> RoleJobSteps { get; set; } = new List<RoleJobStep>();
}
