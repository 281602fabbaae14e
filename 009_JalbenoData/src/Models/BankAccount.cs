/*
 * Stores one bank account row for a person: bank and account details, a holder and address, audit
 * stamps, and links to the owning person, an optional second person and the cash commands that use
 * it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class BankAccount
{
    public int BankAccountId { get; set; }

    public int PersonId { get; set; }

    public int Sort { get; set; }

    public string? BankName { get; set; }

    public string? City { get; set; }

    public string? CountryCode { get; set; }

    public string? Swiftnumber { get; set; }

    public string? Iban { get; set; }

    public string? BankCode { get; set; }

    public string? AccountNumber { get; set; }

    public string? AccountHolder { get; set; }

    public string? Note { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    public bool IsInactive { get; set; }

    public int? BankPersonId { get; set; }

    public string? PostCode { get; set; }

    public string? Street { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new account can take cash commands without a null check.
    /// </summary>
    public virtual ICollection<CashCommand> CashCommands { get; set; } = new List<CashCommand>();

    public virtual Person? BankPerson { get; set; }

    /// <summary>
    /// The null! only silences nullable warnings, so on a new instance this stays null until it is
    /// set or loaded.
    /// </summary>
    public virtual Person Person { get; set; } = null!;
}
