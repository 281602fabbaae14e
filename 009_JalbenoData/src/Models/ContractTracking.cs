/*
 * Holds a row tied to one ContractConfirmation by a required int id and its navigation, plus Lm,
 * Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractTracking
{
    public int ContractTrackingId { get; set; }

    public int ContractConfirmationId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ContractConfirmation ContractConfirmation { get; set; }
}
