/*
 * A flat row of four nullable strings, Section, KeyName, Context and DataValue, plus an
 * IsGlobalSetting flag and no navigations, so any typed reading of DataValue is left to callers.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class Setting
{
    public int SettingId { get; set; }

    public string? Section { get; set; }

    public string? KeyName { get; set; }

    public string? Context { get; set; }

    public string? DataValue { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool IsGlobalSetting { get; set; }
}
