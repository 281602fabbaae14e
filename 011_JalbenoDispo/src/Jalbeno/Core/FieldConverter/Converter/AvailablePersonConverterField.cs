/*
 * Provides a list field on MasterPlanActivityModel that renders its available persons through
 * AvailablePersonConverter. The persons can be narrowed to those with no overlapping cast and no
 * status in two ways. One is an OnlyCompleteAvailable key in the custom filter parameters, handled
 * by the event subscribed in the constructor. The other is the OnlyCompleteAvailable flag in
 * AvailablePersonConverterFieldSettings, handled in GetValue. Any other settings type goes to the
 * base GetValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

using static Jalbeno.Dispo.Plan.MasterPlanActivityModel;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class AvailablePersonConverterField : DynamicListConverterField<MasterPlanActivityModel, AvailablePerson, AvailablePersonConverter>
    {
        private readonly Func<MasterPlanActivityModel, IEnumerable<AvailablePerson>> m_getListFunction;

        /// <summary>
        /// The item filter given to the base accepts every person, so narrowing happens only
        /// through Filter. The list function is kept because GetValueConverterFieldSettings calls
        /// it directly.
        /// </summary>
        public AvailablePersonConverterField([NotNull] string name, [NotNull] Func<MasterPlanActivityModel, IEnumerable<AvailablePerson>> getListFunction, [NotNull] Func<MasterPlanActivityModel, IEnumerable<AvailablePerson>, IConverter> getConverterFunction) 
        : base(name, getListFunction, getConverterFunction, (person, strings) => true )
        {
            m_getListFunction = getListFunction;
            ProcessCustomFilterParameters += OnProcessCustomFilterParameters;
        }

        public override string   Description => "Sich nicht komplett mit Abwesenheiten und Besetzungen überschneidende Personen. Maskenzeiten werden berücksichtigt";
        [NotNull] public override Type SettingsType => typeof(AvailablePersonConverterFieldSettings);
        
        /// <summary>
        /// Replaces args.ListData with the filtered sequence. A null list stays null.
        /// </summary>
        private void OnProcessCustomFilterParameters(ProcessCustomFilterParametersEventArgs args)
        {
            var onlyCompleteAvailable = GetFilter(args.Parameters);
            args.ListData = Filter(args.ListData, onlyCompleteAvailable);
        }

        public override string GetValue(MasterPlanActivityModel data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            if (parameter is AvailablePersonConverterFieldSettings twSettings)
            {
                return GetValueConverterFieldSettings(data, twSettings, settingsDictionary);
            }
            return base.GetValue(data, parameter, settingsDictionary);
        }
        
        /// <summary>
        /// Only the presence of the OnlyCompleteAvailable key counts; its value is never read.
        /// </summary>
        private bool GetFilter(Framework.Aspose.FieldConverterParameters parameters) => parameters.Parameters.ContainsKey("OnlyCompleteAvailable");
        
        /// <summary>
        /// The steps run in this order: fetch the list, apply the complete-availability filter,
        /// then FilterListDataByOutputFunction. If that call returns null, its string result is the
        /// final value and the per-item rendering is skipped.
        /// </summary>
        private string GetValueConverterFieldSettings(MasterPlanActivityModel data, AvailablePersonConverterFieldSettings settings, [CanBeNull] IDictionary<string, object> settingsDictionary)
        {
            var availablePersons = m_getListFunction.Invoke(data);
            availablePersons = Filter(availablePersons, settings.XmlSettings.OnlyCompleteAvailable);
            availablePersons = FilterListDataByOutputFunction(settings.XmlSettings, availablePersons, out var stringValue);
            if (availablePersons == null)
            {
                return stringValue;
            }
            return GetValueViaConverterFieldSetting(data, settings, settingsDictionary, availablePersons);
        }
        
        /// <summary>
        /// Keeps only persons whose OverlappingCasts.Count plus PersStatus.Count is 0; for example,
        /// a person with one status and no casts is dropped. When completeAvailable is false, the
        /// input is returned unchanged.
        /// </summary>
        [CanBeNull]
        private static IEnumerable<AvailablePerson> Filter([CanBeNull] IEnumerable<AvailablePerson> availablePersons, bool completeAvailable)
        {
            if (completeAvailable)
            {
                return availablePersons?.Where(n => n.OverlappingCasts.Count + n.PersStatus.Count == 0);
            }
            return availablePersons;
        }
    }
}
