/*
 * Defines a custom contract field: name, optional code, group and note, a Sort order, a
 * FieldDataType, Settings text and a Module number. Its values live in ContractFields, and
 * ContractTypesContractFieldTypes assigns it to contract types.
 */
using System;

using System.Collections.Generic;

using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

public class ContractFieldType
{
    public int ContractFieldTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string Code { get; set; }

    public string Note { get; set; }

    public int Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public FieldDataType DataType { get; set; }

    public string Settings { get; set; }

    public string GroupName { get; set; }

    public int Module { get; set; }

    public virtual ICollection<ContractField> ContractFields { get; set; } = new List<ContractField>();

    public virtual ICollection<ContractTypesContractFieldType> ContractTypesContractFieldTypes { get; set; } = new List<ContractTypesContractFieldType>();
}
