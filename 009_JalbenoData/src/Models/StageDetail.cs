/*
 * Holds stage, auditorium, wardrobe and foyer details for one Location. Measurements are ints,
 * type codes are nullable ints, yes/no facts are bools, and notes and restrictions are free-text
 * strings.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class StageDetail
{
    /// <summary>
    /// There is no id property of its own: LocationId is the only identifying value, and it ties
    /// the row to its required Location navigation.
    /// </summary>
    public int LocationId { get; set; }

    public int? StageFlooringType { get; set; }

    public int? AuditoriumFlooringType { get; set; }

    public int? AuditoriumFloorFlatnessType { get; set; }

    public int? StageRoomType { get; set; }

    public bool IsOpenAir { get; set; }

    /// <summary>
    /// Every width, height and length field is a non-nullable int, so on a new instance each
    /// dimension is 0 and cannot be told apart from a measured 0.
    /// </summary>
    public int PreStageWidth { get; set; }

    public int PreStageHeight { get; set; }

    public int PreStageLength { get; set; }

    public int StagePortalWidth { get; set; }

    public int StagePortalHeight { get; set; }

    public int StagePortalLength { get; set; }

    public int StageWidth { get; set; }

    public int StageHeight { get; set; }

    public int StageLength { get; set; }

    public int StageGroundlevel { get; set; }

    public string? StageRestrictions { get; set; }

    public string? StageAccess { get; set; }

    public string? StageNote { get; set; }

    public string? StageElectricalConnection { get; set; }

    public bool StageMapsExist { get; set; }

    public int MinWidthStage { get; set; }

    public int MinHeightStage { get; set; }

    public int MinLengthStage { get; set; }

    public int AuditoriumWidth { get; set; }

    public int AuditoriumHeight { get; set; }

    public int AuditoriumLength { get; set; }

    public string? AuditoriumRestrictions { get; set; }

    public string? AuditoriumDistractions { get; set; }

    public string? AuditoriumNote { get; set; }

    public string? AuditoriumLightNote { get; set; }

    public int? AuditoriumSeatWidth { get; set; }

    /// <summary>
    /// AuditoriumLightDimmable and AuditoriumBlackOutPossible are bool?, which allows a third, null
    /// state that the plain bool flags lack.
    /// </summary>
    public bool? AuditoriumLightDimmable { get; set; }

    public bool? AuditoriumBlackOutPossible { get; set; }

    public bool WardrobeStageAccess { get; set; }

    public bool WardrobeAuditoriumAccess { get; set; }

    public string? WardrobeNote { get; set; }

    public bool FoyerAvailable { get; set; }

    public string? FoyerNote { get; set; }

    /// <summary>
    /// GeneralNote is the only non-nullable note string; the null! initializer only silences the
    /// compiler, so the value is null on a new instance until it is assigned.
    /// </summary>
    public string GeneralNote { get; set; } = null!;

    public bool CableReelNecessary { get; set; }

    public bool TrolleyPossible { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Location Location { get; set; } = null!;
}
