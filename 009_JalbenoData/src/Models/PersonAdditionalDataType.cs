/*
 * Defines a typed additional data entry within one owner group, with a FieldDataType and optional
 * settings, code and group name. It holds the PersonAdditionalData values stored for it. Types can
 * nest through ParentPersZdtypId.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;

namespace Jalbeno.Data.Models;

public partial class PersonAdditionalDataType
{
    public int PersonAdditionalDataTypeId { get; set; }

    public string Name { get; set; } = null!;

    public int OwnerGroupId { get; set; }

    public bool IsSecret { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? Note { get; set; }

    public int Sort { get; set; }

    public Jalbeno.DataClasses.FieldDataType DataType { get; set; }

    /// <summary>
    /// A nullable self-reference. ParentPersZdtyp is the parent row, and InverseParentPersZdtyp
    /// holds the rows whose ParentPersZdtypId points here. Null marks a row with no parent.
    /// </summary>
    public int? ParentPersZdtypId { get; set; }

    public string? Settings { get; set; }

    /// <summary>
    /// An int rather than a bool, so values other than 0 and 1 can be stored.
    /// </summary>
    public int IsInactive { get; set; }

    public string? Code { get; set; }

    public string? GroupName { get; set; }

    public virtual ICollection<MailingListAdditionalDataRule> MailingListAdditionalDataRules { get; set; } = new List<MailingListAdditionalDataRule>();

    public virtual OwnerGroup OwnerGroup { get; set; } = null!;

    public virtual ICollection<PersonAdditionalData> PersonAdditionalData { get; set; } = new List<PersonAdditionalData>();

    public virtual PersonAdditionalDataType? ParentPersZdtyp { get; set; }

    public virtual ICollection<PersonAdditionalDataType> InverseParentPersZdtyp { get; set; } = new List<PersonAdditionalDataType>();
}
