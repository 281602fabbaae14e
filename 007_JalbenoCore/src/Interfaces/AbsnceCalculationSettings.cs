/*
 * Holds the absence planning rules kept as XML settings, each of which names a main and an
 * optional status type by integer id and resolves them to cached status records whenever they are
 * read. Enum and nullable values are written to XML through integer backing properties, and the
 * resolved objects are excluded with XmlIgnore. The late, early and day accessors sort the two
 * resolved status types by their default start and end times, and each accessor checks the main
 * status before the optional one. The property-grid attributes supply localized names,
 * descriptions, categories and converters for editing.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;

using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

using Jalbeno.Core.Localization;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// The constructor gives a new instance an empty parameter collection, so it can be bound or
    /// filled without a null check.
    /// </summary>
    [SettingsInfo("PersStatus", "AbsencePlaningParameter")]
    [XmlRoot]
    public class AbsenceCalculationSettings
    {
        public AbsenceCalculationSettings()
        {
            PlaningParameters = new ObservableCollection<AbsencePlaningParameter>();
        }
        [LocalizedDisplayName("AbsenceCalculationSettings_PlaningParameters_DisplayName")]
        public ObservableCollection<AbsencePlaningParameter> PlaningParameters { get; set; }
    }

    [XmlRoot]
    public class AbsencePlaningParameter
    {
        /// <summary>
        /// When deserializing, these defaults stay in place for any element missing from the XML,
        /// so a stored rule without a mode keeps Minimum.
        /// </summary>
        public AbsencePlaningParameter()
        {
            PlaningMode = TsPlaningMode.Minimum;
            PeriodParameter = new PeriodParameter();
        }

        [LocalizedDisplayName("AbsencePlaningParameter_Priority_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_Priority_Description")]
        public int Priority { get; set; }

        [XmlElement("StatusTyp")]
        [LocalizedDisplayName("AbsencePlaningParameter_StatusTyp_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_StatusTyp_Description")]
        [LocalizedCategory("Status")]
        [TypeConverter("Jalbeno.Core.Forms.UiEditors.StatusTypTypeConverter, TelveTix.Forms")]
        public int StatusTypId { get; set; }

        [XmlElement("OptionalStatusTyp")]
        [LocalizedDisplayName("AbsencePlaningParameter_OptionalStatusTyp_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_OptionalStatusTyp_Description")]
        [LocalizedCategory("Status")]
        [TypeConverter("Jalbeno.Core.Forms.UiEditors.StatusTypTypeConverter, TelveTix.Forms")]
        public int OptionalStatusTypId { get; set; }

        /// <summary>
        /// Zero means no status. Ids above 3000 are used as the cache key as they are, and smaller
        /// ids get 3000 added: for example, 12 looks up key 3012, and 3012 also looks up 3012.
        /// Every read repeats the cache lookup.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        [Browsable(false)]
        public ts_DataAZTypen StatusTyp
        {
            get
            {
                if (StatusTypId == 0)
                {
                    return null;
                }

                if (StatusTypId > 3000)
                {
                    return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(StatusTypId);
                }
                return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(StatusTypId + 3000);
            }
            set
            {
                // The setter stores the record's ShiftTypeId rather than the key used by the
                // getter, and stores 0 for null.
                StatusTypId = value == null ? 0 : value.ShiftTypeId;
            }
        }

        /// <summary>
        /// This follows the same zero and 3000-offset lookup rule as StatusTyp, applied to
        /// OptionalStatusTypId.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [CanBeNull]
        public ts_DataAZTypen OptionalStatusTyp
        {
            get
            {
                if (OptionalStatusTypId == 0)
                {
                    return null;
                }

                if (OptionalStatusTypId > 3000)
                {
                    return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(OptionalStatusTypId);
                }
                return ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAZTypen_C, ts_DataAZTypen>(OptionalStatusTypId + 3000);
            }
            set
            {
                OptionalStatusTypId = value?.ShiftTypeId ?? 0;
            }
        }

        /// <summary>
        /// Returns the first of main or optional status whose default start hour is 14 or later.
        /// For example, a 14:00 start qualifies and a 13:59 start does not.
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        public ts_DataAZTypen LateStatusType
        {
            get
            {
                if (IsLate(StatusTyp))
                {
                    return StatusTyp;
                }

                if (IsLate(OptionalStatusTyp))
                {
                    return OptionalStatusTyp;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the first of main or optional status whose default end hour is at most 14. Only
        /// the hour is compared, so an end of 14:59 still counts and 15:00 does not.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        public ts_DataAZTypen EarlyStatusTyp
        {
            get
            {
                if (IsEarly(StatusTyp))
                {
                    return StatusTyp;
                }

                if (IsEarly(OptionalStatusTyp))
                {
                    return OptionalStatusTyp;
                }

                return null;
            }

        }
        /// <summary>
        /// Returns the first of main or optional status that has neither a default start nor a
        /// default end time.
        /// </summary>
        [Browsable(false)]
        public ts_DataAZTypen DayStatusTyp
        {
            get
            {
                if (IsDay(StatusTyp))
                {
                    return StatusTyp;
                }

                if (IsDay(OptionalStatusTyp))
                {
                    return OptionalStatusTyp;
                }

                return null;
            }
        }

        /// <summary>
        /// A status with only one of the two default times is not a day status. It is classed as
        /// late or early instead, if its hour qualifies.
        /// </summary>
        private bool IsDay(ts_DataAZTypen statusTyp)
        {
            if (statusTyp == null)
            {
                return false;
            }

            if (!statusTyp.StartTimeDefault1.HasValue && !statusTyp.EndTimeDefault1.HasValue)
            {
                return true;
            }

            return false;
        }

        private bool IsLate([CanBeNull] ts_DataAZTypen status)
        {
            if (status != null)
            {
                if (status.StartTimeDefault1.HasValue)
                {
                    if(status.StartTimeDefault1.Value.Hours >= 14)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        private bool IsEarly([CanBeNull] ts_DataAZTypen status)
        {
            if (status != null)
            {
                if (status.EndTimeDefault1.HasValue)
                {
                    if (status.EndTimeDefault1.Value.Hours <= 14)
                    {
                        return true;
                    }
                }

            }
            return false;
        }



        /// <summary>
        /// The enum is kept out of XML and stored through PlaningModeValue, so the file holds the
        /// plain integer.
        /// </summary>
        [XmlIgnore]
        [LocalizedDisplayName("AbsencePlaningParameter_PlaningMode_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_PlaningMode_Description")]
        [LocalizedCategory("Planing")]
        public TsPlaningMode PlaningMode
        {
            get
            {
                return (TsPlaningMode)PlaningModeValue;
            }
            set
            {
                PlaningModeValue = (int)value;
            }
        }

        [XmlElement("PlaningMode")]
        [Browsable(false)]
        public int PlaningModeValue { get; set; }


        [LocalizedDisplayName("AbsencePlaningParameter_PeriodParameter_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_PeriodParameter_Description")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PeriodParameter PeriodParameter { get; set; }

        [LocalizedDisplayName("AbsencePlaningParameter_DayCount_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_DayCount_Description")]
        [LocalizedCategory("Planing")]
        public float DayCount { get; set; }

        /// <summary>
        /// Half days are allowed exactly when the optional status id resolves to a cached record.
        /// </summary>
        [Browsable(false)]
        public bool AllowHalfDays => OptionalStatusTyp != null;

        [LocalizedDisplayName("AbsencePlaningParameter_UseBasicCast_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_UseBasicCast_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("Planing")]
        public bool UseBasicCast { get; set; }

        [LocalizedDisplayName("AbsencePlaningParameter_PlanAfterPremiere_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_PlanAfterPremiere_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("Planing")]
        public bool PlanAfterPremiere { get; set; }

        /// <summary>
        /// A stored value of 0 is read as no status filter, and assigning null writes 0.
        /// </summary>
        [XmlIgnore]
        [LocalizedDisplayName("AbsencePlaningParameter_StatusStatus_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_StatusStatus_Description")]
        [LocalizedCategory("Status")]
        public eStatusStatus? StatusStatus
        {
            get
            {
                // The int is narrowed to byte before the enum cast, so only its low eight bits
                // count. For example, 258 reads the same as 2.
                return StatusStatusValue == 0 ? null : (eStatusStatus?)(byte)StatusStatusValue;
            }
            set
            {
                StatusStatusValue = value == null ? 0 : (int)value;
            }
        }

        [XmlElement("StatusStatus")]
        [Browsable(false)]
        public int StatusStatusValue { get; set; }

        [LocalizedDisplayName("AbsencePlaningParameter_ExtendPeriodToWholeWeeks_DisplayName")]
        [LocalizedDescription("AbsencePlaningParameter_ExtendPeriodToWholeWeeks_Description")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedCategory("Planing")]
        public bool ExtendPeriodToWholeWeeks { get; set; }

        /// <summary>
        /// Shows the fixed label and, when a main status resolves, passes its print name and the
        /// separator ": " to the Add string extension.
        /// </summary>
        public override string ToString()
        {
            string output = "Planungseinstellungen";
            if (StatusTyp != null)
            {
                output = output.Add(StatusTyp.PrintName, ": ");
            }

            return output;
        }
    }
}
