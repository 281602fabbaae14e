using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds one contact entry of a Person, typed by a CommunicationType, with its DataValue and Note
/// as nullable strings, a byte Sort that holds 0 to 255, and an IsSecret flag.
/// </summary>
public class PersonContactData
{
    public int PersonContactDataId { get; set; }

    public int PersonId { get; set; }

    public int CommunicationTypeId { get; set; }

    public string? DataValue { get; set; }

    public byte Sort { get; set; }

    public string? Note { get; set; }

    public bool IsSecret { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual CommunicationType CommunicationType { get; set; }
}
