/*
 * Records a person's repertoire entry for one work version role, with a category, an optional
 * theater, language, last performance year and description.
 */
using System;

namespace Jalbeno.Data.Models;

public class WorkVersionRolesRepertoire
{
    public int WorkVersionRoleRepertoireId { get; set; }

    public int WorkVersionRoleId { get; set; }

    public int PersonId { get; set; }

    public int RepertoireTypeId { get; set; }

    public int? TheaterId { get; set; }

    public string? LanguageCode { get; set; }

    public int? LastPerformanceYear { get; set; }

    public string? Description { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    /// <summary>
    /// Typed RepertoireCategory though named RepertoireType, pairing with RepertoireTypeId.
    /// </summary>
    public virtual RepertoireCategory RepertoireType { get; set; } = null!;

    /// <summary>
    /// The theater is another Person and may be null, just as TheaterId may.
    /// </summary>
    public virtual Person? Theater { get; set; }

    public virtual WorkVersionRole WorkVersionRole { get; set; } = null!;
}
