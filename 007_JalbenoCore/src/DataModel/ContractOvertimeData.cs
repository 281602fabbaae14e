using Jalbeno.DataClasses.Personal;

#nullable enable
namespace Jalbeno.Core.DataModel;

/// <summary>
///     Datenklasse für Rechnung von ContractOvertimeData
/// </summary>
public class ContractOvertimeData
{
    /// <summary>
    ///     Vertrag, für den die Überstunden errechnet werden sollen
    /// </summary>
    public ts_DataContract Contract { get; set; } = null!;

    /// <summary>
    ///     Die Summe aller Sollstunden bis zur Woche in der der Vertrag beginnt.
    /// </summary>
    public double WeekStartSum { get; set; }

    /// <summary>
    ///     Die Summe aller Sollstunden in der Woche.
    /// </summary>
    public double WeekSum { get; set; }

    /// <summary>
    ///     Die Summe der übertragenen Überstunden.
    /// </summary>
    public double WeekExtraHoursSum { get; set; }

    /// <summary>
    ///     Die Summe der abgezogenen Überstunden.
    /// </summary>
    public double WeekMinusHoursSum { get; set; }

    /// <summary>
    ///     Summe, der ausgezahlten Stunden.
    /// </summary>
    public double PayedOffWeekSum { get; set; }

    /// <summary>
    ///  Die Summe der Sollstunden in der Woche die nicht ausgezahlt wurden.
    /// </summary>
    public double NotPayedOffWeekSum => WeekSum - PayedOffWeekSum;

    /// <summary>
    ///     Summe in Soll für das Ende der Arbeitswoche.
    /// </summary>
    public double WeekEndSum => WeekStartSum + NotPayedOffWeekSum;
}
