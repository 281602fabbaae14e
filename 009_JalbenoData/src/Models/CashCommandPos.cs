using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// cash command positions acting like money input
/// </summary>
public class CashCommandPos
{
    public int CashCommandPosId { get; set; }

    public int CashCommandId { get; set; }

    public int? BudgetItemId { get; set; }

    /// <summary>
    /// for being able to sort the positions like from logo to logo at end
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// holds the gross total CashValue (so the hole billed amount should be set here, no difference to 82910 and 82910-h its just a flag (Buchungsschlüssel) for SAP to detemine what to do in relationship with reverse chargs calc. So if saved with 82910 it is a standard billing to the comapany (+ vat) and for 82910-k an amount flaged with 82910 has to be saved and the CashValue should be a negative amount
    /// </summary>
    public decimal CashValue { get; set; }

    /// <summary>
    /// if set post-calculation of "CashValue" is done by multiplying CashValue with the amount
    /// </summary>
    public double? Quantity { get; set; }

    public int CostCenterId { get; set; }

    public int? CostUnitId { get; set; }

    /// <summary>
    /// Required: every line must name a wage type.
    /// </summary>
    public int WageTypeId { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public string? Description { get; set; }

    public DateOnly? ServiceDate { get; set; }

    public int? TaxId { get; set; }

    public int? MaintenanceId { get; set; }

    /// <summary>
    /// Optional maintenance range; either end may be missing.
    /// </summary>
    public DateOnly? MaintenanceFrom { get; set; }

    public DateOnly? MaintenanceUntil { get; set; }

    /// <summary>
    /// Null means the line is in the base currency.
    /// </summary>
    public int? ForeignCurrencyId { get; set; }

    public int PaymentType { get; set; }

    public string? Remarks { get; set; }

    public bool IsCleared { get; set; }

    public virtual ICollection<CashCommandPosCast> CashCommandPosCasts { get; set; } = new List<CashCommandPosCast>();

    public virtual ICollection<CashCommandPosContractDate> CashCommandPosContractDates { get; set; } = new List<CashCommandPosContractDate>();

    public virtual BudgetItem? BudgetItem { get; set; }

    /// <summary>
    /// Required parent: a position cannot exist without its payment order.
    /// </summary>
    public virtual CashCommand CashCommand { get; set; } = null!;

    public virtual CostCenter CostCenter { get; set; } = null!;

    public virtual CostUnit? CostUnit { get; set; }

    public virtual Currency? ForeignCurrency { get; set; }

    public virtual Taxes? Tax { get; set; }

    public virtual WageType WageType { get; set; } = null!;
}
