using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Builds bonus and duty cash command data for the contracts in Contracts over ReportPeriod. Both
/// properties should be set before GetBonus is called, and Contracts must not be null.
/// NoArtisticFees defaults to false, so artistic fees or contract value bonuses are included unless
/// it is set to true. In GetBonus, wageTypeRequired set to true drops every bonus without wage type
/// information, so the result can be shorter than the bonus list. defaultCostUnit and
/// defaultDutyWageType may be null. The returned bonus list is never null.
/// </summary>
public interface IRapportManager
{
    /// <summary>
    /// Gets or sets the contracts.
    /// </summary>
    /// <value>The contracts.</value>
    [NotNull]
    IList<ts_DataContract> Contracts { get; set; }

    /// <summary>
    /// Gets or sets the report period.
    /// </summary>
    /// <value>The report period.</value>
    ReportPeriod ReportPeriod { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether Bonus "artistic fees or contract value" are calculated NoArtisticFees = true.
    ///Default = false.
    /// </summary>
    /// <value><c>true</c> if [no artistic fees]; otherwise, <c>false</c>.</value>
    bool NoArtisticFees { get; set; }

    /// <summary>
    /// Gets the role bonuses for Rollenbonus für Abrechnung.
    /// </summary>
    /// <param name="wageTypeRequired">If true, every bonus which has no information which wage type should be used are ignored.</param>
    /// <param name="defaultCostUnit">The default cost unit.</param>
    /// <param name="onlyCurrencyValues">Wird nur der reine Geldwert gebraucht.</param>
    /// <returns>A conjoin List of RoleBonusFees for every Person.</returns>
    [NotNull]
    IList<IRoleBonusFee> GetBonus(bool wageTypeRequired, [CanBeNull] ts_DataCostUnit? defaultCostUnit, bool onlyCurrencyValues = false);

    /// <summary>
    /// Erstellt in einer Rechnungsabteilung die Liste an ts_DataDutyCashCommandPos.
    /// </summary>
    /// <param name="departments">In diesen Abteilungen sollen die Liste der Positionen erstellt werden.</param>
    /// <param name="persons">Die Personen die in diese Abteilung eingetragen werden sollen.</param>
    /// <param name="period">Der Zeitraum.</param>
    /// <param name="defaultDutyWageType">Der Standardlohntyp der für die Dienste gelten soll.</param>
    /// <returns>Liste an Rechnungspositionen.</returns>
    IList<DutyCashCommandPosInfo> CreateDutyCashCommandPositions(IList<ts_DataDepartment> departments, IList<ts_DataPerson> persons, Zeitraum period, [CanBeNull] ts_DataWageType? defaultDutyWageType);
}
