/*
 * Names a PersonMemo kind with an optional short CommunicationMedium and an IsSingle flag. It
 * holds the PersonMemo rows of that kind.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PersonMemoType
{
    public int PersonMemoTypeId { get; set; }

    public string Name { get; set; } = null!;

    public short? CommunicationMedium { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool IsSingle { get; set; }

    public virtual ICollection<PersonMemo> PersonMemos { get; set; } = new List<PersonMemo>();
}
