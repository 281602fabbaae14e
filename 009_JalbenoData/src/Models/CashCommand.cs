using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// contains cash commands
/// </summary>
public class CashCommand
{
    public int CashCommandId { get; set; }

    public int PersonId { get; set; }

    /// <summary>
    /// Optional, so a payment order can be created before a bank account is chosen.
    /// </summary>
    public int? BankAccountId { get; set; }

    public int? AddressId { get; set; }

    /// <summary>
    /// The agency is a Person too, separate from the payee in PersonId.
    /// </summary>
    public int? AgencyId { get; set; }

    public DateOnly CashDate { get; set; }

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

    /// <summary>
    /// hold a recipient note which is to be printed in the cash command number
    /// </summary>
    public string? ContractNote { get; set; }

    /// <summary>
    /// hold notes which are to be printed in the cash command number for the support of accounting
    /// </summary>
    public string? NoteForAccounting { get; set; }

    public int? BookingYear { get; set; }

    /// <summary>
    /// single cash command entry agency fee percentage. If agency fee is set, than all cash command positions obey to FinalCashValue * agency fee percentage and the agency pays this money out
    /// </summary>
    public float AgencyFee { get; set; }

    public DateOnly? BillingPeriodStart { get; set; }

    public DateOnly? BillingPeriodEnd { get; set; }

    /// <summary>
    /// in percent - optionally guest agency fee which will be paid by the guest and not by this company. from this fee no contract will be created. This money will be held back from the cash command
    /// </summary>
    public float AgencyFeeGuestPart { get; set; }

    public int? OwnerGroupId { get; set; }

    public int? AllocationGroupId { get; set; }

    /// <summary>
    /// Separate from the IsCleared flag on each position; the two are not kept in step here.
    /// </summary>
    public bool IsCleared { get; set; }

    /// <summary>
    /// a waiting module to print cash command numbers. user shall still print after this column is set on top of a waiting list for CashCommand Printout. Null if not printed yet!
    /// </summary>
    public int? CashCommandNo { get; set; }

    public string? FreeTextAddress { get; set; }

    public string? Email { get; set; }

    public virtual PersonAddress? Address { get; set; }

    public virtual Person? Agency { get; set; }

    public virtual AllocationGroup? AllocationGroup { get; set; }

    public virtual BankAccount? BankAccount { get; set; }

    public virtual ICollection<CashCommandPos> CashCommandPos { get; set; } = new List<CashCommandPos>();

    public virtual ICollection<DutyCashCommandPo> DutyCashCommandPos { get; set; } = new List<DutyCashCommandPo>();

    public virtual OwnerGroup? OwnerGroup { get; set; }

    public virtual Person Person { get; set; } = null!;
}
