/*
 * Attaches per-tariff settings, stored as a string in Xmlsettings, to one time account; both of
 * its references are required.
 */
using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Speichert Tarifeinstellungen fuer Arbeistzeitkonto
/// </summary>
public partial class TimeAccountTarifSetting
{
    public int TimeAccountTarifSettingId { get; set; }

    public int TimeAccountId { get; set; }

    public int TarifId { get; set; }

    public string? Xmlsettings { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    /// <summary>
    /// TarifId pairs with the Tarif navigation, which is of type PersoParameter.
    /// </summary>
    public virtual PersoParameter Tarif { get; set; } = null!;

    public virtual TimeAccount TimeAccount { get; set; } = null!;
}
