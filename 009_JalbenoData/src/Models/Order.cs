/*
 * Maps an order's stored columns (dates, cost allocation, supplier, currency, discounts, payment
 * and delivery state) and its navigation properties to related rows. It implements
 * IHasGetAttachments so shared attachment code can read its attachment rows without knowing the
 * entity type. Collection navigations start as empty lists. Required single references are set to
 * null! and stay null until assigned or loaded.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public partial class Order: IHasGetAttachments<OrderAttachment> {
    /// <summary>
    /// Returns the OrderAttachments collection itself, not a copy or a sorted view. Callers that
    /// need Sort order must order the rows themselves.
    /// </summary>
    public IEnumerable<OrderAttachment> GetAttachments() => OrderAttachments;

    public int OrderId { get; set; }

    public DateOnly OrderDate { get; set; }

    public int OrderApprovalStatusId { get; set; }

    public int? BudgetId { get; set; }

    public int CostTypeId { get; set; }

    public int CostCenterId { get; set; }

    public int? CostUnitId { get; set; }

    public int? BudgetItemId { get; set; }

    public int? SupplierId { get; set; }

    public string? SupplierAddress { get; set; }

    public string? DeliveryAddress { get; set; }

    public DateOnly? DelivaryUntilDate { get; set; }

    public string? ConditionsOfPayment { get; set; }

    public string? Note { get; set; }

    public string? InternalNote { get; set; }

    /// <summary>
    /// Both percentages are doubles, while PayedAmount is a decimal, so any arithmetic that mixes
    /// them needs an explicit conversion.
    /// </summary>
    public double CashDiscountPercent { get; set; }

    public double DiscountPercent { get; set; }

    public int CurrencyId { get; set; }

    public double CurrencyRate { get; set; }

    /// <summary>
    /// This is a nullable byte rather than a bool, so checks must handle null as well as zero and
    /// non-zero values.
    /// </summary>
    public byte? IsCanceled { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string? OrderNo { get; set; }

    public string? QuoteNo { get; set; }

    public DateOnly? QuoteDate { get; set; }

    public int? CashFundId { get; set; }

    public int? OrderNumber { get; set; }

    public string? CallOfTender { get; set; }

    public string? PublicNote { get; set; }

    public int DeliveryStatus { get; set; }

    public int PaymentStatus { get; set; }

    public bool IsConsistent { get; set; }

    public bool NotPaid { get; set; }

    /// <summary>
    /// Because this count is a byte, it tops out at 255, and one more increment in unchecked code
    /// wraps it to 0.
    /// </summary>
    public byte? AccountancyPrintCount { get; set; }

    public bool InvoiceFollows { get; set; }

    public DateTime? AccountancyPrintDate { get; set; }

    public byte? CorrectionStatus { get; set; }

    public byte OrderType { get; set; }

    public string? PaymentNote { get; set; }

    public decimal PayedAmount { get; set; }

    public virtual Budget? Budget { get; set; }

    public virtual BudgetItem? BudgetItem { get; set; }

    public virtual CostCenter CostCenter { get; set; } = null!;

    public virtual CostUnit? CostUnit { get; set; }

    public virtual OrderDeliveryStatusType DeliveryStatusNavigation { get; set; } = null!;

    public virtual OrderApprovalStatus OrderApprovalStatus { get; set; } = null!;

    public virtual ICollection<OrderAttachment> OrderAttachments { get; set; } = new List<OrderAttachment>();

    public virtual ICollection<OrderPos> OrderPos { get; set; } = new List<OrderPos>();

    public virtual OrderPaymentStatusType PaymentStatusNavigation { get; set; } = null!;

    public virtual Person? Supplier { get; set; }

    public virtual ICollection<OrderTraveler> OrderTravelers { get; set; } = new List<OrderTraveler>();

    public virtual ICollection<ResourceCreationPartList> ResourceCreationPartLists { get; set; } = new List<ResourceCreationPartList>();
}
