/*
 * A record tied to one CashCommand through CashCommandId, holding an amount, accounting
 * assignments and audit fields; each foreign id is paired with a navigation property, such as
 * CostCenterId with CostCenter.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalbeno.Data.Models;

public class CashCommandPo
{
    public CashCommandPo()
    {

    }

    public int CashCommandPosId { get; set; }
    public int CashCommandId { get; set; }
    public int? BudgetItemId { get; set; }
    public int Sort { get; set; }
    public decimal CashValue { get; set; }
    public double? Quantity { get; set; }
    public int CostCenterId { get; set; }
    public int? CostUnitId { get; set; }
    public int WageTypeId { get; set; }
    public DateTime Lm { get; set; }
    public int Um { get; set; }
    public DateTime Lc { get; set; }
    public int Uc { get; set; }
    public string? Description { get; set; }
    public DateOnly? ServiceDate { get; set; }
    public int? TaxId { get; set; }
    public int? MaintenanceId { get; set; }
    public DateOnly? MaintenanceFrom { get; set; }
    public DateOnly? MaintenanceUntil { get; set; }
    public int? ForeignCurrencyId { get; set; }
    public int PaymentType { get; set; }
    public string? Remarks { get; set; }

    /// <summary>
    /// Nullable navigations match nullable ids (BudgetItemId, CostUnitId, ForeignCurrencyId,
    /// TaxId), so a record may lack these.
    /// </summary>
    public virtual BudgetItem? BudgetItem { get; set; }

    /// <summary>
    /// Required navigations start as null! and are expected to be filled when the record is loaded,
    /// matching non-nullable ids such as CashCommandId.
    /// </summary>
    public virtual CashCommand CashCommand { get; set; } = null!;

    /// <summary>
    /// Start as empty lists so children can be added without a null check.
    /// </summary>
    public virtual ICollection<CashCommandPosCast> CashCommandPosCasts { get; set; } = new List<CashCommandPosCast>();

    public virtual ICollection<CashCommandPosContractDate> CashCommandPosContractDates { get; set; } = new List<CashCommandPosContractDate>();

    public virtual CostCenter CostCenter { get; set; } = null!;

    public virtual CostUnit? CostUnit { get; set; }

    public virtual Currency? ForeignCurrency { get; set; }

    public virtual Taxes? Tax { get; set; }

    public virtual WageType WageType { get; set; } = null!;
}
