using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds one memo row tied to a Person, an OwnerGroup and a PersonMemoType, all three through
/// required int ids with matching navigation properties, plus Lm, Um, Lc and Uc.
/// </summary>
public class PersonMemo
{
    public int PersonMemoId { get; set; }

    public int PersonId { get; set; }

    public int OwnerGroupId { get; set; }

    public int PersonMemoTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; }

    public virtual PersonMemoType PersonMemoType { get; set; }
}
