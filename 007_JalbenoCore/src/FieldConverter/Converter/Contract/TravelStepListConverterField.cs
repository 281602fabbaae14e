/*
 * Builds text output for travel-step lists and defines the settings and converters that output
 * depends on. TravelStepListConverterField.GetValue checks the setting type. A
 * travel-step-specific setting takes the dedicated path, and any other setting is handed to the
 * base class. On the dedicated path, GetListData picks the steps. Those steps are narrowed by step
 * type and booking status, then either counted or sorted and trimmed to the first or last step.
 * The result is finally rendered through a TravelStepConverter by ConverterTools. The remaining
 * converters keep their field and sub-converter tables in static dictionaries that are built once
 * in static constructors and shared by every instance.
 */
namespace Jalbeno.Core.FieldConverter.Converter.Contract
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Jalbeno.Core.FieldConverter.ConverterFields;
    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Core.Localization;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Tools;

    /// <summary>
    /// ConverterField für die Daten einer Liste von ts_DataTravelStep-Objekten.
    /// </summary>
    public class TravelStepListConverterField<T> : DynamicListConverterField<T, ts_DataTravelStep, TravelStepConverter>
    {
        private readonly string m_description;
        /// <summary>
        /// May be null, and it is only applied to steps found in the settings dictionary; steps
        /// from the base list function are never passed through it.
        /// </summary>
        private readonly Func<T, ts_DataTravelStep, bool> m_cacheMatchFunc;

        /// <summary>
        /// Passes a null description, so Description falls back to the resource default.
        /// </summary>
        public TravelStepListConverterField(string name, Func<T, IEnumerable<ts_DataTravelStep>> travelStepsFunc, [CanBeNull] Func<T, ts_DataTravelStep, bool> cacheMatchFunc)
            : this(name, null, travelStepsFunc, cacheMatchFunc)
        {
        }

        /// <summary>
        /// The base receives the list function, a factory that wraps a step sequence in a
        /// TravelStepConverter, and a predicate that matches a step by its step type name against
        /// the given items via EqualsAnyIC.
        /// </summary>
        public TravelStepListConverterField(string name, [CanBeNull][LocalizationRequired] string description, Func<T, IEnumerable<ts_DataTravelStep>> travelStepsFunc, [CanBeNull] Func<T, ts_DataTravelStep, bool> cacheMatchFunc)
            : base(name, travelStepsFunc, (_, steps) => new TravelStepConverter(steps), (ts_DataTravelStep step, string[] items) => step.StepType.Name.EqualsAnyIC(items))
        {
            // Null or empty leaves Description on the resource default.
            m_description = description;
            m_cacheMatchFunc = cacheMatchFunc;
        }

        public override Type SettingsType => typeof(TravelStepListConverterFieldSettings);
        public override string Description => !string.IsNullOrEmpty(m_description) ? m_description : Core.Properties.Resources.TravelStepListConverterField_DefaultDescription;

        /// <summary>
        /// The dedicated path runs only when the outer setting and its inner Settings both have the
        /// travel-step types; any other setting, including null, goes to the base implementation.
        /// </summary>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            if (parameter is TravelStepListConverterFieldSettings && parameter.Settings is TravelStepListConverterFieldInnerSettings)
            {
                return GetValueViaConverterFieldSetting(data, parameter, settingsDictionary);
            }

            return base.GetValue(data, parameter, settingsDictionary);
        }

        /// <summary>
        /// Steps stored under this field's Name in the settings dictionary take precedence over the
        /// list function.
        /// </summary>
        protected override IEnumerable<ts_DataTravelStep> GetListData(T data, IDictionary<string, object> settingsDictionary)
        {
            // Sollte als Filter ein Property (Grouping von SetData-Converter) gesetzt sein, so verwende dieses,
            // da wir darauf vertrauen können, das es korrekt gematched, jedoch nur, wenn eine Cachedefinition existiert.
            var output = settingsDictionary?.GetOrDefault(Name) as IEnumerable<ts_DataTravelStep>;

            // A null dictionary, a missing key, or an entry that is not a step sequence all give
            // null here, so the base list function supplies the data.
            if (output == null)
            {
                output = base.GetListData(data, settingsDictionary);
            }
            else if (m_cacheMatchFunc != null)
            {
                // Deferred filter: m_cacheMatchFunc runs per step with the current data only when
                // the result is enumerated.
                output = output.Where(ts => m_cacheMatchFunc(data, ts));
            }

            return output;
        }

        /// <summary>
        /// Parsing ignores case and also accepts numeric strings, so "2" keeps steps whose status
        /// has value 2. A value that does not parse leaves the sequence unchanged.
        /// </summary>
        protected override IEnumerable<ts_DataTravelStep> ApplyListFilterItem(IEnumerable<ts_DataTravelStep> filteredData, string filterValue)
        {
            if (Enum.TryParse(filterValue, true, out TravelBookingStatus bookingStatus))
                return filteredData.Where(i => i.BookingStatus.Status == bookingStatus);
            return filteredData;
        }

        private string GetValueViaConverterFieldSetting(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // GetValue calls this only after checking this type, so the cast does not fail here.
            var innerSettings = (TravelStepListConverterFieldInnerSettings)parameter.Settings;
            var sources = GetListData(data, settingsDictionary);
            if (sources == null) return string.Empty;

            // A null or empty id list means no step-type filtering.
            if (innerSettings.StepTypeIds != null && innerSettings.StepTypeIds.Count > 0)
            {
                var stepTypeIdsSet = innerSettings.StepTypeIds.ToHashSet();
                sources = sources.Where(_ => stepTypeIdsSet.Contains(_.StepTypeId));
            }

            // Applied after the step-type filter, so a step must pass both filters to remain.
            if (innerSettings.TravelBookingStatus != null && innerSettings.TravelBookingStatus.Count > 0)
            {
                var travelBookingStatusSet = innerSettings.TravelBookingStatus.ToHashSet();
                sources = sources.Where(_ => travelBookingStatusSet.Contains(_.BookingStatus.Status));
            }

            // Counting happens before the empty check, so no matching steps yields "0", not an
            // empty string; for example, 3 remaining steps give "3".
            if (innerSettings.OutputFunction == OutputFunction.Count)
            {
                return sources.Count().ToString("0.#");
            }

            //Nun die Steps sortieren und eine Liste daraus machen
            var steps = sources.OrderBy(_ => _.Travel.Person).ThenBy(ts => ts.StartDate).ThenBy(_ => _.Sort).ToList();
            // The sort above, by person, then start date, then Sort, decides which step First and
            // Last pick.
            if (steps.Count == 0)
            {
                return string.Empty;
            }

            // With sorted steps A, B, C, First keeps only A and Last keeps only C; any other
            // output function renders all three.
            if (innerSettings.OutputFunction == OutputFunction.First)
            {
                steps = new List<ts_DataTravelStep>(0) { steps[0] };
            }

            if (innerSettings.OutputFunction == OutputFunction.Last)
            {
                steps = new List<ts_DataTravelStep>(0) { steps[steps.Count - 1] };
            }

            // The converter wraps the final ordered list, and ConverterTools renders it as the
            // setting describes.
            var stepConverter = new TravelStepConverter(steps);

            return ConverterTools.GetValueViaConverterFieldSetting(parameter, stepConverter);
        }
    }

    /// <summary>
    /// Permutations-settings von TravelStepListConverterField.
    /// </summary>
    [XmlRoot]
    public class TravelStepListConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
    {
        /// <summary>
        /// A fresh instance has empty filters and List output, so it filters nothing and renders
        /// every step.
        /// </summary>
        public TravelStepListConverterFieldInnerSettings()
        {
            TravelBookingStatus = new CollectionWithFunctions<TravelBookingStatus>();
            // Unlike the booking-status collection, the id collection receives two int-to-string
            // delegates.
            StepTypeIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
            OutputFunction = OutputFunction.List;
        }


        /// <summary>
        /// The editor and type converter are given as type-name strings, which the component model
        /// resolves at runtime.
        /// </summary>
        [LocalizedDisplayName("TravelStepsConverterFieldInnerSettings_TravelBookingStatus"), LocalizedCategory("Filter")]
        [System.ComponentModel.Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<TravelBookingStatus>, TS_Framework.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<TravelBookingStatus>, TS_Framework.Forms")]
        public CollectionWithFunctions<TravelBookingStatus> TravelBookingStatus { get; set; }

        [LocalizedDisplayName("TravelStepsConverterFieldInnerSettings_StepTypeIds"), LocalizedCategory("Filter")]
        [System.ComponentModel.Editor("Jalbeno.Core.Forms.UiEditors.TravelStepTypeUIEditor, TelveTix.Forms", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> StepTypeIds { get; set; }

        /// <summary>
        /// Merges the inputs by unioning their step-type ids and booking states, and the HashSets
        /// collapse duplicates. For example, ids {1,2} and {2,3} give {1,2,3}. Only these two
        /// filters are taken over; OutputFunction and everything else keep the defaults of a new
        /// instance. Empty input returns default settings.
        /// </summary>
        public static TravelStepListConverterFieldInnerSettings Accumulate(IEnumerable<TravelStepListConverterFieldInnerSettings> settings)
        {
            var stepTypeIds = new HashSet<int>();
            var travelBookingStates = new HashSet<TravelBookingStatus>();
            foreach (var group in settings)
            {
                stepTypeIds.AddRange(group.StepTypeIds);
                travelBookingStates.AddRange(group.TravelBookingStatus);
            }

            var accu = new TravelStepListConverterFieldInnerSettings();
            accu.StepTypeIds.AddRange(stepTypeIds);
            accu.TravelBookingStatus.AddRange(travelBookingStates);
            return accu;
        }
    }

    public class TravelStepListConverterFieldSettings : ListConverterFieldSettingBase
    {
        /// <summary>
        /// A single shared instance, built over a null step and advanced once with MoveNext in the
        /// static constructor; every settings instance returns this same object from GetConverter.
        /// </summary>
        private static readonly TravelStepConverter Converter;

        static TravelStepListConverterFieldSettings()
        {
            Converter = new TravelStepConverter((ts_DataTravelStep)null);
            Converter.MoveNext();
        }

        public TravelStepListConverterFieldSettings()
        {
            // Makes XmlSettings return non-null for a newly created instance.
            Settings = new TravelStepListConverterFieldInnerSettings();
        }

        /// <summary>
        /// A typed view of Settings. The getter returns null when Settings holds another type, and
        /// the setter stores whatever it is given, null included.
        /// </summary>
        public TravelStepListConverterFieldInnerSettings XmlSettings
        {
            get { return Settings as TravelStepListConverterFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter() => Converter;
    }

    public class TravelStepTypeConverter : ConverterBase<ts_DataTravelStepType>
    {
        private static readonly Dictionary<string, IConverterField> FieldsDictionary;

        static TravelStepTypeConverter()
        {
            // Keys are field names compared ignoring case, so a lookup for "name" finds "Name".
            // ToDictionary throws on duplicate names.
            FieldsDictionary = new IConverterField[]
                               {

                                   new DynamicConverterField<ts_DataTravelStepType>("Name", Core.Properties.Resources.TravelStepTypeConverter_Name_Description, (type, setting) => type.Name),
                                   new DynamicEnumConverterField<ts_DataTravelStepType>("TravelStep", type => type.TravelStep),
                                   new DynamicBoolConverterField<ts_DataTravelStepType>("IsJourney", Core.Properties.Resources.TravelStepTypeConverter_IsJourney_Description, type => type.IsJourney),
                                   new DynamicBoolConverterField<ts_DataTravelStepType>("IsJourneyIsOvernightStay", Core.Properties.Resources.TravelStepTypeConverter_IsJourneyIsOvernightStay_Description, type => type.IsOvernightStay),
                               }
                .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }

        public TravelStepTypeConverter([CanBeNull] ts_DataTravelStepType stepType)
            : base(stepType)
        {
        }

        /// <summary>
        /// Field names for this converter carry this prefix.
        /// </summary>
        public override string FieldNamePrefix => "steptype.";
        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;
    }

    /// <summary>
    /// Wird für den Array-Exporter verwendet, um für das Bonus-Objekt am Objekt alle relevanten Felder in einer eigenen Klasse zu bilden
    /// </summary>
    public class RoleBonusRuleConverter : ConverterBase<ts_DataRoleBonus>
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every instance.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary;
        private static List<Func<ts_DataRoleBonus, IConverter>> m_directSubConverterLookup;
        private static Dictionary<string, Func<ts_DataRoleBonus, IConverter>> SubConverterDictionary;

        /// <summary>
        /// Builds the field table and then the sub-converter tables, so both exist before any
        /// instance is created.
        /// </summary>
        static RoleBonusRuleConverter()
        {
            ConverterFieldDictionary = new IConverterField[]
            {
                new DynamicStringConverterField<ts_DataRoleBonus>("activityTypeFilter", n => TreeViewHelper.GetActivityTypesCaptions(n.FeeRuleSettings.ActivityTypeNames)),
                new DynamicStringConverterField<ts_DataRoleBonus>("contractTypeFilter", n => TreeViewHelper.GetContractTypeCaptionsByName(n.FeeRuleSettings.ContractFieldTypeNames, depth: int.MaxValue)),
                new DynamicNumberConverterField<ts_DataRoleBonus>("fixBonusValue", n => n.BonusValue, "N2"), 
                new DynamicStringConverterField<ts_DataRoleBonus>("description", n => n.Name), 
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            CreateSubConverterFunctions();
        }

        /// <summary>
        /// Picks the converter by case. Null input gives a SalaryLevelConverter over null rules, a
        /// bonus without a salary level gives an EmptyConverter, and otherwise the level is paired
        /// with a period from today to the end of BaseDatePeriod.
        /// </summary>
        private static IConverter GetSalaryLevelConverter([CanBeNull] ts_DataRoleBonus csr)
        {
            if (csr == null)
            {
                return new SalaryLevelConverter((ts_DataContractSalaryRules)null);
            }

            return csr.SalaryLevel == null
                ? (IConverter)new EmptyConverter()
                : new SalaryLevelConverter(Tuple.Create(csr.SalaryLevel, (Zeitraum?)new Zeitraum(DateTime.Today, ts_DateTime.BaseDatePeriod.End)));
        }

        /// <summary>
        /// Three constructors accept a single bonus, a list, or any sequence, and all pass straight
        /// to the base.
        /// </summary>
        public RoleBonusRuleConverter([CanBeNull] ts_DataRoleBonus data)
            : base(data)
        {
        }

        public RoleBonusRuleConverter([CanBeNull] IList<ts_DataRoleBonus> data)
            : base(data)
        {
        }

        public RoleBonusRuleConverter([CanBeNull] IEnumerable<ts_DataRoleBonus> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "roleBonus.";
        public override Dictionary<string, IConverterField> Fields => ConverterFieldDictionary;

        protected override List<Func<ts_DataRoleBonus, IConverter>> DirectSubConverter => m_directSubConverterLookup;
        public override Dictionary<string, Func<ts_DataRoleBonus, IConverter>> SubConverter => SubConverterDictionary;

        private static void CreateSubConverterFunctions()
        {
            // The direct list holds only the bonus converter; the keyed dictionary offers both the
            // bonus and the salary-level converters.
            m_directSubConverterLookup = new List<Func<ts_DataRoleBonus, IConverter>>
                {
                    GetBonusConverter
                };

            // Keys are matched ignoring case.
            SubConverterDictionary = new Dictionary<string, Func<ts_DataRoleBonus, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    { "bonus", GetBonusConverter },
                    { "salaryLevel.", GetSalaryLevelConverter },
                };
        }

        /// <summary>
        /// Null data still yields a BonusConverter, built over a null bonus; otherwise the bonus
        /// attached to the role bonus is wrapped.
        /// </summary>
        private static IConverter GetBonusConverter(ts_DataRoleBonus data)
        {
            if (data == null)
            {
                return new BonusConverter((ts_DataBonus)null);
            }
            return new BonusConverter(data.Bonus);
        }
    }
}
