using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Each rule targets one person additional data type, and PersonAdditionalDataTypeId is required.
/// </summary>
public class MailingListAdditionalDataRule
{
    public int MailingListAdditionalDataRuleId { get; set; }

    public int PersonAdditionalDataTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual PersonAdditionalDataType PersonAdditionalDataType { get; set; }
}
