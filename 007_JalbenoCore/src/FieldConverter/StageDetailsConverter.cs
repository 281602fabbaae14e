/*
 * Describes stage detail records (ts_DataStageDetails) as a fixed table of named converter fields.
 * Each entry pairs a field name with a localized description from the resources and a lambda that
 * reads one property of a record; the entry's class (enum, bool, number or string) sets the kind
 * of value it handles. The static constructor builds the table once, and every instance returns
 * that same dictionary object from Fields. The three constructors only hand a single record, a
 * list or a sequence to the base class, and FieldNamePrefix supplies "stagedetails." next to the
 * field names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <inheritdoc cref="IConverter{T}" />
    public class StageDetailsConverter : ConverterBase<ts_DataStageDetails>
    {
        /// <summary>
        /// The field lookup.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fieldsLookup;

        /// <summary>
        /// Initializes static members of the <see cref="StageDetailsConverter"/> class.
        /// </summary>
        static StageDetailsConverter()
        {
            // The table is keyed by each field's Name with StringComparer.OrdinalIgnoreCase, so a
            // lookup of "stagewidth" or "STAGEWIDTH" finds the "StageWidth" entry. ToDictionary
            // throws if two names differ only in case, and a throw inside a static constructor
            // leaves the whole class unusable, so a new name must be unique ignoring case. The key
            // is the string given here, not the property read: "MinStageWidth" reads MinWidthStage
            // and "StageGroundLevel" reads StageGroundlevel. Number fields pass "N0", which as a
            // standard .NET format string means no decimals with group separators, so 12500 shows
            // as "12,500" under an English culture.
            m_fieldsLookup = (new List<IConverterField>() {
                new DynamicEnumConverterField<ts_DataStageDetails>("StageFlooringType", Properties.Resources.StageDetailsConverter_StageDetailsConverter_StageFlooringTypeDescription, stage => stage.StageFlooringType),
                new DynamicEnumConverterField<ts_DataStageDetails>("StageRoomType", Properties.Resources.StageDetailsConverter_StageRoomTypeDescription, stage => stage.StageRoomType),
                new DynamicBoolConverterField<ts_DataStageDetails>("IsOpenAir", Properties.Resources.StageDetailsConverter_IsOpenAirDescription, stage => stage.IsOpenAir),
                new DynamicNumberConverterField<ts_DataStageDetails>("StageWidth",Properties.Resources.StageDetailsConverter_StageWidthDescription, stage => stage.StageWidth, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StageHeight", Properties.Resources.StageDetailsConverter_StageHeightDescription, stage => stage.StageHeight, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StageLength", Properties.Resources.StageDetailsConverter_StageLengthDescription, stage => stage.StageLength, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("MinStageWidth", Properties.Resources.StageDetailsConverter_StageMinWidthDescription, stage => stage.MinWidthStage, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("MinStageHeight", Properties.Resources.StageDetailsConverter_StageMinHeightDescription, stage => stage.MinHeightStage, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("MinStageLength", Properties.Resources.StageDetailsConverter_StageMinLengthDescription, stage => stage.MinLengthStage, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StageGroundLevel", Properties.Resources.StageDetailsConverter_StageGroundlevelDescription, stage => stage.StageGroundlevel, "N0"),
                new DynamicStringConverterField<ts_DataStageDetails>("StageRestrictions", Properties.Resources.StageDetailsConverter_StageRestrictionDescription, stage => stage.StageRestrictions),
                new DynamicStringConverterField<ts_DataStageDetails>("StageNote", Properties.Resources.StageDetailsConverter_StageNoteDescription, stage => stage.StageNote),
                new DynamicStringConverterField<ts_DataStageDetails>("StageElectricalConnection", Properties.Resources.StageDetailsConverter_StageElectricalConnectionDescription, stage => stage.StageElectricalConnection),
                new DynamicBoolConverterField<ts_DataStageDetails>("StageMapsExist", Properties.Resources.StageDetailsConverter_StagePlansExistsDescription, stage => stage.StageMapsExist),
                new DynamicStringConverterField<ts_DataStageDetails>("GeneralNote", Properties.Resources.StageDetailsConverter_StageGeneralNoteDescription, stage => stage.GeneralNote),
                new DynamicBoolConverterField<ts_DataStageDetails>("CableReelNecessary", Properties.Resources.StageDetailsConverter_StageCableReelNecessaryDescription, stage => stage.CableReelNecessary),
                new DynamicBoolConverterField<ts_DataStageDetails>("TrolleyPossible", Properties.Resources.StageDetailsConverter_StageTrolleyAccessDescription, stage => stage.TrolleyPossible),
                new DynamicNumberConverterField<ts_DataStageDetails>("PreStageWidth",Properties.Resources.StageDetailsConverter_PreStageWidthDescription, stage => stage.PreStageWidth, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("PreStageHeight", Properties.Resources.StageDetailsConverter_PreStageHeightDescription, stage => stage.PreStageHeight, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("PreStageLength", Properties.Resources.StageDetailsConverter_PreStageLengthDescription, stage => stage.PreStageLength, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StagePortalWidth",Properties.Resources.StageDetailsConverter_StagePortalWidthDescription, stage => stage.StagePortalWidth, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StagePortalHeight", Properties.Resources.StageDetailsConverter_StagePortalHeigthtDescription, stage => stage.StagePortalHeight, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("StagePortalLength", Properties.Resources.StageDetailsConverter_StagePortalLengthDescription, stage => stage.StagePortalLength, "N0"),
                new DynamicStringConverterField<ts_DataStageDetails>("StageAccessNote", Properties.Resources.StageDetailsConverter_StagePortalNoteDescription, stage => stage.StageAccessNote),
                new DynamicEnumConverterField<ts_DataStageDetails>("AuditoriumFlooringType", Properties.Resources.StageDetailsConverter_AuditoriumFloorTypeDescription, stage => stage.AuditoriumFlooringType),
                new DynamicEnumConverterField<ts_DataStageDetails>("AuditoriumFloorFlatnessType", Properties.Resources.StageDetailsConverter_AuditoriumFloorLevelTypeDescription, stage => stage.AuditoriumFloorFlatnessType),
                new DynamicNumberConverterField<ts_DataStageDetails>("AuditoriumHeight",Properties.Resources.StageDetailsConverter_AuditoriumHeightDescription, stage => stage.AuditoriumHeight, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("AuditoriumLength", Properties.Resources.StageDetailsConverter_AuditoriumLengthDescription, stage => stage.AuditoriumLength, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("AuditoriumWidth", Properties.Resources.StageDetailsConverter_AuditoriumWidthDescription, stage => stage.AuditoriumWidth, "N0"),
                new DynamicNumberConverterField<ts_DataStageDetails>("AuditoriumSeatWidth", Properties.Resources.StageDetailsConverter_AuditoriumSeatWidthDescription, stage => stage.AuditoriumSeatWidth, "N0"),
                new DynamicStringConverterField<ts_DataStageDetails>("AuditoriumRestrictions", Properties.Resources.StageDetailsConverter_AuditoriumRestrictionsDescription, stage => stage.AuditoriumRestrictions),
                new DynamicStringConverterField<ts_DataStageDetails>("AuditoriumDistractions", Properties.Resources.StageDetailsConverter_AuditoriumDistractionsDescription, stage => stage.AuditoriumDistractions),
                new DynamicStringConverterField<ts_DataStageDetails>("AuditoriumNote", Properties.Resources.StageDetailsConverter_AuditoriumNoteDescription, stage => stage.AuditoriumNote),
                new DynamicStringConverterField<ts_DataStageDetails>("AuditoriumLightNote", Properties.Resources.StageDetailsConverter_AuditoriumLightNoteDescription, stage => stage.AuditoriumLightNote),
                new DynamicBoolConverterField<ts_DataStageDetails>("AuditoriumLightDimmable", Properties.Resources.StageDetailsConverter_AuditoriumLightDimmableDescription, stage => stage.AuditoriumLightDimmable),
                new DynamicBoolConverterField<ts_DataStageDetails>("AuditoriumBlackOutPossible", Properties.Resources.StageDetailsConverter_AuditoriumBlackoutPossibleDescription, stage => stage.AuditoriumBlackOutPossible),
                new DynamicBoolConverterField<ts_DataStageDetails>("WardrobeStageAccess", Properties.Resources.StageDetailsConverter_WardrobeStageAccessDescription, stage => stage.WardrobeStageAccess),
                new DynamicBoolConverterField<ts_DataStageDetails>("WardrobeAuditoriumAccess", Properties.Resources.StageDetailsConverter_WardrobeAuditoriumAccessDescription, stage => stage.WardrobeAuditoriumAccess),
                new DynamicStringConverterField<ts_DataStageDetails>("WardrobeNote", Properties.Resources.StageDetailsConverter_WardrobeNoteDescription, stage => stage.WardrobeNote),
                new DynamicBoolConverterField<ts_DataStageDetails>("FoyerAvailable", Properties.Resources.StageDetailsConverter_FoyerExistsDescription, stage => stage.FoyerAvailable),
                new DynamicStringConverterField<ts_DataStageDetails>("FoyerNote", Properties.Resources.StageDetailsConverter_FoyerNoteDescription, stage => stage.FoyerNote),
            }).ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <inheritdoc cref="IConverter{T}.IConverter(T)" />
        public StageDetailsConverter([CanBeNull] ts_DataStageDetails data)
            : base(data)
        {
        }

        /// <inheritdoc cref="IConverter{T}.IConverter(IList{T})" />
        public StageDetailsConverter([CanBeNull] IList<ts_DataStageDetails> data)
            : base(data)
        {
        }

        /// <inheritdoc cref="IConverter{T}.IConverter(IEnumerable{T})" />
        public StageDetailsConverter([CanBeNull] IEnumerable<ts_DataStageDetails> data)
            : base(data)
        {
        }

        /// <inheritdoc cref="IConverter{T}.FieldNamePrefix" />
        public override string FieldNamePrefix { get => "stagedetails."; }

        /// <inheritdoc cref="IConverter{T}.Fields" />
        public override Dictionary<string, IConverterField> Fields { get => m_fieldsLookup; }
    }
}
