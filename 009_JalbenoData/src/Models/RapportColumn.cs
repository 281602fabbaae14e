using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// One column of a report, reading a time account and optionally a wage type.
/// </summary>
public class RapportColumn
{
    public int RapportColumnId { get; set; }

    public short Sort { get; set; }

    public int TimeAccountId { get; set; }

    public int RapportId { get; set; }

    public string? HeaderText1 { get; set; }

    /// <summary>
    /// Multiplier applied to column values; for example 0.5 halves a total of 8 to 4.
    /// </summary>
    public float Factor { get; set; }

    public string? HeaderText2 { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Eine Bitmaske, die mit TS_DataClasses.Report.RapportColumns.InReport Flags übereinstimmen muss
    /// </summary>
    public int InReport { get; set; }

    /// <summary>
    /// Zeitkonto für ToursAnzahl/RehearsalAnzahl/PerformanceAnzahl des Column
    /// </summary>
    public int? InOtherTimeAccountId { get; set; }

    public byte Visibility { get; set; }

    public int? WageTypeId { get; set; }

    public bool ShowForward { get; set; }

    /// <summary>
    /// Despite the name, a boolean flag.
    /// </summary>
    public bool NumberOfDays { get; set; }

    /// <summary>
    /// Second optional wage type, separate from WageTypeId.
    /// </summary>
    public int? XxPaymentWageTypeId { get; set; }

    /// <summary>
    /// Formeleinstellungen für die Standardberechnung
    /// </summary>
    public string? FormulaSettings { get; set; }

    /// <summary>
    /// Filtereinstellung für den Report
    /// </summary>
    public string? FilterSettings { get; set; }

    public bool PayOutMonthValue { get; set; }

    public string? PayOutRule { get; set; }

    /// <summary>
    /// Spalteneinstellungen für den Report
    /// </summary>
    public string? ColumnSettings { get; set; }

    /// <summary>
    /// Lohnarteneinstellungen für den Report
    /// </summary>
    public string? PaymentWageTypesSetting { get; set; }

    public virtual TimeAccount? InOtherTimeAccount { get; set; }

    public virtual Rapport Rapport { get; set; } = null!;

    public virtual TimeAccount TimeAccount { get; set; } = null!;

    public virtual WageType? WageType { get; set; }

    public virtual WageType? XxPaymentWageType { get; set; }
}
