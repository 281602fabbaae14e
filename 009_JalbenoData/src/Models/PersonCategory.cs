/*
 * Names a person category with a required ShortName and Name, a short sort order and a byte
 * PersonCategoryType. It holds PersonInCategory rows, empty by default.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PersonCategory
{
    public int PersonCategoryId { get; set; }

    public string ShortName { get; set; } = null!;

    public string Name { get; set; } = null!;

    public short Sort { get; set; }

    public byte PersonCategoryType { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<PersonInCategory> PersonInCategories { get; set; } = new List<PersonInCategory>();
}
