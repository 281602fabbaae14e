using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds one address of a Person: nullable text parts, an optional Country, flags for secret, home
/// and tax domicile, a byte Sort, and the CashCommands that use it.
/// </summary>
public class PersonAddress
{
    public int AddressId { get; set; }

    public int PersonId { get; set; }

    /// <summary>
    /// CountryId is nullable, so an address may have no Country while the Country navigation stays
    /// null.
    /// </summary>
    public int? CountryId { get; set; }

    public bool IsSecret { get; set; }

    public string? City { get; set; }

    public string? Co { get; set; }

    public bool IsHomeAddress { get; set; }

    public bool IsTaxDomicile { get; set; }

    public string? Name { get; set; }

    public string? Note { get; set; }

    public string? PostCode { get; set; }

    /// <summary>
    /// Sort is a byte, so it holds only 0 to 255.
    /// </summary>
    public byte Sort { get; set; }

    public string? Street { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual Country Country { get; set; }

    /// <summary>
    /// Starts as an empty list, never null on a new instance.
    /// </summary>
    public virtual ICollection<CashCommand> CashCommands { get; set; } = new List<CashCommand>();
}
