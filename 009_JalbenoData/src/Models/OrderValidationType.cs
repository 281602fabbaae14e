/*
 * Names an order validation type with an int OrderType and an optional cost center and template.
 * Both navigations are nullable to match their nullable ids.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class OrderValidationType
{
    public int OrderValidationTypeId { get; set; }

    public string Name { get; set; } = null!;

    public int OrderType { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public int? CostCenterId { get; set; }

    public int? TemplateId { get; set; }

    public virtual CostCenter? CostCenter { get; set; }

    public virtual Template? Template { get; set; }
}
