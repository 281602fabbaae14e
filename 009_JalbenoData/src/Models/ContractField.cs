/*
 * Joins one Contract to one ContractFieldType through two required int ids, each paired with a
 * navigation property, and carries Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractField
{
    public int ContractFieldId { get; set; }

    public int ContractFieldTypeId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ContractFieldType ContractFieldType { get; set; }

    public virtual Contract Contract { get; set; } = null!;
}
