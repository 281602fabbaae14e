/*
 * Stores a form of address: a name, the wording used in openings and in addresses, an optional
 * suffix, a SalutationType and an optional IsMale flag, and lists the people using it.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Data.Models;

public class Salutation
{
    public int SalutationId { get; set; }

    public string Name { get; set; } = null!;

    public string? SalutationInOpening { get; set; }

    public string? SalutationInAddress { get; set; }

    public string? Suffix { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// 1-Anrede Herr/Frau; 2-Anrede eher männlich; 3-Anrede eher weiblich; 4-Anrede eher divers
    /// </summary>
    public SalutationType SalutationType { get; set; }

    /// <summary>
    /// A nullable bool, so it has three states: true, false or unset.
    /// </summary>
    public bool? IsMale { get; set; }

    public virtual ICollection<Person> People { get; set; } = new List<Person>();
}
