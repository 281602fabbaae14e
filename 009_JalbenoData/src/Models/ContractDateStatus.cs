/*
 * Holds one bare row: an int key plus the Lm, Um, Lc and Uc fields, with nothing else.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ContractDateStatus
{
    public int ContractDateStatusId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }
}
