using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds one additional value for a Person, typed by a PersonAdditionalDataType; the value itself
/// sits in the nullable string Zdtext, and both links are required int ids.
/// </summary>
public class PersonAdditionalData
{
    public int PersonAdditionalDataId { get; set; }

    public int PersonId { get; set; }

    public int PersonAdditionalDataTypeId { get; set; }

    public string? Zdtext { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual PersonAdditionalDataType PersonAdditionalDataType { get; set; }
}
