/*
 * Join entity that assigns one contract field type to one contract type, with ShowOnPage stored as
 * a byte. Both navigations start as null! to match their required keys.
 */
using System;



namespace Jalbeno.Data.Models;

public class ContractTypesContractFieldType
{
    public int ContractTypeContractFieldTypeId { get; set; }

    public int ContractFieldTypeId { get; set; }

    public int ContractTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public byte ShowOnPage { get; set; }

    public virtual ContractFieldType ContractFieldType { get; set; } = null!;

    public virtual ContractType ContractType { get; set; } = null!;
}
