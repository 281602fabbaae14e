/*
 * Holds one parameter set of float, short, int and bool values plus text notes and settings. It
 * links to a HolidayCompensationRuleSet and to ContractType and TimeAccountTarifSetting rows.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class PersoParameter
{
    public int PersoParameterId { get; set; }

    public string? AzName { get; set; }

    /// <summary>
    /// Most numeric values here are float rather than decimal, so a value such as 0.1 is stored
    /// approximately and exact equality tests on it can fail.
    /// </summary>
    public float Azmax { get; set; }

    public float Azmin { get; set; }

    public float Azgtmin { get; set; }

    public float Naruhe { get; set; }

    public float Naruhegk { get; set; }

    public float BegNachtAz { get; set; }

    public float BegSamAz { get; set; }

    public float ZwischenGt { get; set; }

    public float EndeNachtAz { get; set; }

    public short FtPlusMaxAz { get; set; }

    public float ZwischenGtMin1 { get; set; }

    public float ZwischenGtMin2 { get; set; }

    public int RuhezeitFrei { get; set; }

    public bool UrlaubTageWo { get; set; }

    public string? ExportName { get; set; }

    public float Freitage { get; set; }

    public bool GtPause { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string? AzNotizen { get; set; }

    /// <summary>
    /// A nullable bool, so it has three states: true, false and unset.
    /// </summary>
    public bool? SickTimeFromQuota { get; set; }

    /// <summary>
    /// A non-nullable id paired with HolidayCompensationRuleSet, which starts as null! and must be
    /// assigned or loaded before it is read.
    /// </summary>
    public int HolidayCompensationRuleSetId { get; set; }

    public int Module { get; set; }

    /// <summary>
    /// PolicySettings and BreakRules are free text whose format this class does not check.
    /// </summary>
    public string? PolicySettings { get; set; }

    public string? BreakRules { get; set; }

    public bool Check24HourMaxWorkingTime { get; set; }

    public bool UseRegularWorkingTimeByDateAsHolidayCreditValue { get; set; }

    public bool DynamicAssignRegularWorkingtime { get; set; }

    public int CreditMinWorkingMinutes { get; set; }

    public short WorkingTimeInterruptionIsBreakUntil { get; set; }

    public virtual ICollection<ContractType> ContractTypes { get; set; } = new List<ContractType>();

    public virtual HolidayCompensationRuleSet HolidayCompensationRuleSet { get; set; } = null!;

    public virtual ICollection<TimeAccountTarifSetting> TimeAccountTarifSettings { get; set; } = new List<TimeAccountTarifSetting>();
}
