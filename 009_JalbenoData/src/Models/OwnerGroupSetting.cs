/*
 * Stores one settings entry as XML text under a required key and an optional section, tied to a
 * permission area and optionally to an owner group.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class OwnerGroupSetting
{
    public int GroupSettingId { get; set; }

    /// <summary>
    /// Nullable, so a setting can exist without an owner group; the OwnerGroup navigation is
    /// nullable to match.
    /// </summary>
    public int? OwnerGroupId { get; set; }

    public string SettingsKey { get; set; } = null!;

    public string? SettingSection { get; set; }

    public string? SettingsXml { get; set; }

    public int PermissionAreaId { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public string? Description { get; set; }

    public virtual OwnerGroup? OwnerGroup { get; set; }
}
