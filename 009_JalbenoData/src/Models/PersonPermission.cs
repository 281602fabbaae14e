using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Data.Models;

/// <summary>
/// Ties a Person to an OwnerGroup through required int ids, and stores in OptionsFlag a
/// ContactDataPermission value rather than a plain int, plus Lm, Um, Lc and Uc.
/// </summary>
public class PersonPermission
{
    public int PersonPermissionId { get; set; }

    public int PersonId { get; set; }

    public int OwnerGroupId { get; set; }

    public ContactDataPermission OptionsFlag { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual OwnerGroup OwnerGroup { get; set; }
}
