/*
 * Assigns one working time model to one contract for an optional StartDate to EndDate range, with
 * an integer Offset. ContractId comes after the Lc, Lm, Uc and Um fields but is still required.
 */
using System;


namespace Jalbeno.Data.Models;

public class ContractWorkingTimeModel
{
    public int ContractWorkingTimeModelId { get; set; }

    public int WorkingTimeModelId { get; set; }

    public int Offset { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int ContractId { get; set; }

    public virtual Contract Contract { get; set; }

    public virtual WorkingTimeModel WorkingTimeModel { get; set; }
}
