/*
 * Holds a country's code, two-letter code, name, English name and nationality text, and lists the
 * person addresses that point at it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Country
{
    public int CountryId { get; set; }

    public string Code { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string NameEn { get; set; }

    /// <summary>
    /// Stored as a separate string beside Code; nothing here keeps the two in step.
    /// </summary>
    public string TwoLetterCode { get; set; }

    public string Nationality { get; set; }

    public virtual ICollection<PersonAddress> PersonAddresses { get; set; } = new List<PersonAddress>();
}
