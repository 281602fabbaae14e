/*
 * Contact data type with a name, a display Format, a Sort position, default and commercial flags,
 * and a KomTyp Medium. PersonContactData rows of this type are reached through its collection.
 */
using System;

using System.Collections.Generic;

using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data.Models;

public class CommunicationType
{
    public int CommunicationTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string Format { get; set; }

    public int Sort { get; set; }

    public bool IsDefault { get; set; }

    public bool IsCommercial { get; set; }

    public KomTyp Medium { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<PersonContactData> PersonContactData { get; set; } = new List<PersonContactData>();
}
