/*
 * Assigns a qualification to a person through two required ids. The Qualification navigation is
 * initialized to null!, while Person is left at its default.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class QualificationPerson
{
    public int QualificationPersonId { get; set; }

    public int PersonId { get; set; }

    public int QualificationId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; }

    public virtual Qualification Qualification { get; set; } = null!;
}
