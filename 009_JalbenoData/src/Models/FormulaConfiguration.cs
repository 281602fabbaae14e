/*
 * Stores a named formula setup with a code, an internal code, a string formula id, its parameters
 * serialized into one string, an int Modul value, an optional factor and a default sort.
 */
using System;

namespace Jalbeno.Data.Models;

public class FormulaConfiguration
{
    public int FormulaConfigurationId { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public string SerializedParameter { get; set; }

    /// <summary>
    /// A string here, unlike the int ids used in the other models.
    /// </summary>
    public string FormulaId { get; set; }

    public int Modul { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public double? SpecialWithFactor { get; set; }

    public string InternalCode { get; set; }

    public short SortDefault { get; set; }
}
