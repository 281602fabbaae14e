/*
 * Joins one ContractConfirmation to one ContractDate through required int keys. ContractDate in
 * turn holds a collection of this type.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractDateConfirmation
{
    public int ContractDateConfirmationId { get; set; }

    public int ContractConfirmationId { get; set; }

    public int ContractDateId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ContractConfirmation ContractConfirmation { get; set; }

    /// <summary>
    /// The null! initializer still leaves ContractDate null on a new instance.
    /// </summary>
    public virtual ContractDate ContractDate { get; set; } = null!;
}
