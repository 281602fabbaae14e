/*
 * Maps the StageDetails row of one location. The primary key is LocationId itself, so the row is
 * found and stored by its location, and Location looks that location up in the shared data cache.
 * The other properties read and write their columns through the base Get and Set, in groups: stage
 * type and floor, stage measures, auditorium, then wardrobe, foyer and general notes.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The technical details of a stage and its auditorium; at most one row a location (table StageDetails).</summary>
    [ts_Table("LocationId", "StageDetails", "StageDetail")]
    public class ts_DataStageDetails : ts_DataBase
    {
        /// <summary>
        /// The key column has a setter because the key is a location's id, not an id of the row's
        /// own.
        /// </summary>
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        /// <summary>
        /// Location is read-only; to tie the row to another location, set LocationId.
        /// </summary>
        public ts_DataLocation Location => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId);

        /// <summary>
        /// The four type properties are nullable enums, so an unset type reads as null instead of
        /// the enum's first value.
        /// </summary>
        public StageFlooringType? StageFlooringType { get => Get<StageFlooringType?>("StageFlooringType"); set => Set("StageFlooringType", value); }
        public AuditoriumFlooringType? AuditoriumFlooringType { get => Get<AuditoriumFlooringType?>("AuditoriumFlooringType"); set => Set("AuditoriumFlooringType", value); }
        public AuditoriumFloorFlatnessType? AuditoriumFloorFlatnessType { get => Get<AuditoriumFloorFlatnessType?>("AuditoriumFloorFlatnessType"); set => Set("AuditoriumFloorFlatnessType", value); }
        public StageRoomType? StageRoomType { get => Get<StageRoomType?>("StageRoomType"); set => Set("StageRoomType", value); }
        public bool IsOpenAir { get => Get<bool>("IsOpenAir"); set => Set("IsOpenAir", value); }

        /// <summary>
        /// Each measure is a non-nullable int; among the measures only AuditoriumSeatWidth is
        /// nullable and can keep an unset value apart from a number.
        /// </summary>
        public int PreStageWidth { get => Get<int>("PreStageWidth"); set => Set("PreStageWidth", value); }
        public int PreStageHeight { get => Get<int>("PreStageHeight"); set => Set("PreStageHeight", value); }
        public int PreStageLength { get => Get<int>("PreStageLength"); set => Set("PreStageLength", value); }
        public int StagePortalWidth { get => Get<int>("StagePortalWidth"); set => Set("StagePortalWidth", value); }
        public int StagePortalHeight { get => Get<int>("StagePortalHeight"); set => Set("StagePortalHeight", value); }
        public int StagePortalLength { get => Get<int>("StagePortalLength"); set => Set("StagePortalLength", value); }
        public int StageWidth { get => Get<int>("StageWidth"); set => Set("StageWidth", value); }
        public int StageHeight { get => Get<int>("StageHeight"); set => Set("StageHeight", value); }
        public int StageLength { get => Get<int>("StageLength"); set => Set("StageLength", value); }
        public int StageGroundlevel { get => Get<int>("StageGroundlevel"); set => Set("StageGroundlevel", value); }
        public string StageRestrictions { get => Get<string>("StageRestrictions"); set => Set("StageRestrictions", value); }
        /// <summary>How the stage is reached (StageDetails.StageAccess).</summary>
        public string StageAccessNote { get => Get<string>("StageAccess"); set => Set("StageAccess", value); }
        public string StageNote { get => Get<string>("StageNote"); set => Set("StageNote", value); }
        public string StageElectricalConnection { get => Get<string>("StageElectricalConnection"); set => Set("StageElectricalConnection", value); }
        /// <summary>
        /// This flag only records whether maps exist; the row holds no map data.
        /// </summary>
        public bool StageMapsExist { get => Get<bool>("StageMapsExist"); set => Set("StageMapsExist", value); }
        /// <summary>
        /// These minimum values are stored apart from StageWidth, StageHeight and StageLength; this
        /// class never compares the two sets.
        /// </summary>
        public int MinWidthStage { get => Get<int>("MinWidthStage"); set => Set("MinWidthStage", value); }
        public int MinHeightStage { get => Get<int>("MinHeightStage"); set => Set("MinHeightStage", value); }
        public int MinLengthStage { get => Get<int>("MinLengthStage"); set => Set("MinLengthStage", value); }

        /// <summary>
        /// The auditorium measures mirror the stage ones: three whole-number dimensions, read and
        /// written as stored.
        /// </summary>
        public int AuditoriumWidth { get => Get<int>("AuditoriumWidth"); set => Set("AuditoriumWidth", value); }
        public int AuditoriumHeight { get => Get<int>("AuditoriumHeight"); set => Set("AuditoriumHeight", value); }
        public int AuditoriumLength { get => Get<int>("AuditoriumLength"); set => Set("AuditoriumLength", value); }
        public string AuditoriumRestrictions { get => Get<string>("AuditoriumRestrictions"); set => Set("AuditoriumRestrictions", value); }
        public string AuditoriumDistractions { get => Get<string>("AuditoriumDistractions"); set => Set("AuditoriumDistractions", value); }
        public string AuditoriumNote { get => Get<string>("AuditoriumNote"); set => Set("AuditoriumNote", value); }
        public string AuditoriumLightNote { get => Get<string>("AuditoriumLightNote"); set => Set("AuditoriumLightNote", value); }
        /// <summary>
        /// These three are nullable, so null keeps "not known" apart from false or a number.
        /// </summary>
        public int? AuditoriumSeatWidth { get => Get<int?>("AuditoriumSeatWidth"); set => Set("AuditoriumSeatWidth", value); }
        public bool? AuditoriumLightDimmable { get => Get<bool?>("AuditoriumLightDimmable"); set => Set("AuditoriumLightDimmable", value); }
        public bool? AuditoriumBlackOutPossible { get => Get<bool?>("AuditoriumBlackOutPossible"); set => Set("AuditoriumBlackOutPossible", value); }

        /// <summary>
        /// The wardrobe and foyer flags are non-nullable, so unlike the three above they cannot
        /// record an unknown answer.
        /// </summary>
        public bool WardrobeStageAccess { get => Get<bool>("WardrobeStageAccess"); set => Set("WardrobeStageAccess", value); }
        public bool WardrobeAuditoriumAccess { get => Get<bool>("WardrobeAuditoriumAccess"); set => Set("WardrobeAuditoriumAccess", value); }
        public string WardrobeNote { get => Get<string>("WardrobeNote"); set => Set("WardrobeNote", value); }
        public bool FoyerAvailable { get => Get<bool>("FoyerAvailable"); set => Set("FoyerAvailable", value); }
        public string FoyerNote { get => Get<string>("FoyerNote"); set => Set("FoyerNote", value); }
        public string GeneralNote { get => Get<string>("GeneralNote"); set => Set("GeneralNote", value); }
        public bool CableReelNecessary { get => Get<bool>("CableReelNecessary"); set => Set("CableReelNecessary", value); }
        public bool TrolleyPossible { get => Get<bool>("TrolleyPossible"); set => Set("TrolleyPossible", value); }
    }
}
