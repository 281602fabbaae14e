/*
 * Joins one Contract to one Season through two required int ids, each with its navigation
 * property, alongside Lm, Um, Lc and Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractSeasonInformation
{
    public int ContractSeasonInformationId { get; set; }

    public int SeasonId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Season Season { get; set; }

    public virtual Contract Contract { get; set; } = null!;
}
