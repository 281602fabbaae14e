/*
 * Links one CashCommand to one WageType through two required int ids, each paired with a
 * navigation property, and carries Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DutyCashCommandPo
{
    public int DutyCashCommandPoId { get; set; }

    public int CashCommandId { get; set; }

    public int WageTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual CashCommand CashCommand { get; set; }

    public virtual WageType WageType { get; set; }
}
