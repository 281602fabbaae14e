/*
 * Defines a list field on a master-plan activity that writes out its available persons through
 * AvailablePersonConverter. It can keep only the persons with no overlapping casts and no status
 * entries. That narrowing runs on two paths: the OnProcessCustomFilterParameters handler, driven
 * by a filter parameter named "OnlyCompleteAvailable", and GetValue, which reads the same choice
 * from AvailablePersonConverterFieldSettings. Both paths call the same static Filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Plan
{
	public class AvailablePersonConverterField : DynamicListConverterField<MasterPlanActivityModel, MasterPlanActivityModel.AvailablePerson, AvailablePersonConverter>
	{
		private readonly Func<MasterPlanActivityModel, IEnumerable<MasterPlanActivityModel.AvailablePerson>> m_getListFunction;

		public AvailablePersonConverterField([NotNull] string name,
			[NotNull] Func<MasterPlanActivityModel, IEnumerable<MasterPlanActivityModel.AvailablePerson>> getListFunction,
			[NotNull] Func<MasterPlanActivityModel, IEnumerable<MasterPlanActivityModel.AvailablePerson>, IConverter> getConverterFunction) 
			: base(name, getListFunction, getConverterFunction, (person, strings) => true)
		{
			// Kept so the settings path can fetch the list itself instead of going through the
			// base class.
			m_getListFunction = getListFunction;
			ProcessCustomFilterParameters += OnProcessCustomFilterParameters;
		}

		public override string Description
		{
			get { return "Sich nicht komplett mit Abwesenheiten und Besetzungen überschneidende Personen. Maskenzeiten werden berücksichtigt"; }
		}

		[NotNull]
		public override Type SettingsType
		{
			get { return typeof(AvailablePersonConverterFieldSettings); }
		}

		private void OnProcessCustomFilterParameters(ProcessCustomFilterParametersEventArgs args)
		{
			bool onlyCompleteAvailable = GetFilter(args.Parameters);
			args.ListData = Filter(args.ListData, onlyCompleteAvailable);
		}

		public override string GetValue(MasterPlanActivityModel data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			var avSettings = parameter as AvailablePersonConverterFieldSettings;
			if (avSettings != null) return GetValueConverterFieldSettings(data, avSettings, settingsDictionary);
			return base.GetValue(data, parameter, settingsDictionary);
		}

		private bool GetFilter(FieldConverterParameters parameters)
		{
			// Only the key's presence counts and its value is ignored, so even a false value turns
			// the filter on.
			return parameters.Parameters.ContainsKey("OnlyCompleteAvailable");
		}

		private string GetValueConverterFieldSettings(MasterPlanActivityModel data, AvailablePersonConverterFieldSettings settings, [CanBeNull] IDictionary<string, object> settingsDictionary)
		{
			var avPers = m_getListFunction.Invoke(data);
			avPers = Filter(avPers, settings.XmlSettings.OnlyCompleteAvailable);
			string output;
			// A null result means the output function has already produced the final text in
			// output, which is returned as is.
			avPers = FilterListDataByOutputFunction(settings.XmlSettings, avPers, out output);
			if (avPers == null) return output;
			return GetValueViaConverterFieldSetting(data, settings, settingsDictionary, avPers);
		}

		private static IEnumerable<MasterPlanActivityModel.AvailablePerson> Filter([CanBeNull] IEnumerable<MasterPlanActivityModel.AvailablePerson> availablePersons, bool completeAvailable)
		{
			if (completeAvailable)
			{
				// With the flag on, a null list stays null; with the flag off, the input passes
				// through untouched, null included. The Where is lazy, so the counts are read only
				// when the result is enumerated.
				if (availablePersons == null) return null;
				return availablePersons.Where(n => n.OverlappingCasts.Count + n.PersStatus.Count == 0);
			}
			return availablePersons;
		}
	}
}
