/*
 * Salary rule on a contract, optionally narrowed to one engagement, booking to a TimeAccount over
 * an optional date range. It holds SalaryPro and SalaryValue amounts, an optional salary level and
 * a NumberUnpaid count.
 */
using System;



namespace Jalbeno.Data.Models;

public class ContractSalaryRule
{
    public int ContractSalaryRuleId { get; set; }

    public int ContractId { get; set; }

    /// <summary>
    /// When null, the rule is tied only to the contract and not to any engagement.
    /// </summary>
    public int? ContractEngagementId { get; set; }

    public int AccountId { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public byte NumberUnpaid { get; set; }

    public short? SalaryPro { get; set; }

    public decimal? SalaryValue { get; set; }

    public bool IsCalculatory { get; set; }

    public int? SalaryLevelId { get; set; }

    public string Note { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Named Account but typed TimeAccount; it pairs with AccountId.
    /// </summary>
    public virtual TimeAccount Account { get; set; }

    public virtual Contract Contract { get; set; }

    public virtual ContractEngagement ContractEngagement { get; set; }

    public virtual SalaryLevel SalaryLevel { get; set; }
}
