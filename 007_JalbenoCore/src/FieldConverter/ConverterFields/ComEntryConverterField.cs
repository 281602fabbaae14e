/*
 * Renders a person's communication entries into a letter field as a count, the first or last
 * entry, or a list joined by the field's separator. GetValue takes its settings either as ready
 * ComEntryConverterFieldInnerSettings or from FieldConverterParameters, whose pipe-separated Item
 * names become communication type ids through the cached master data. It then narrows the person's
 * entries by content, type and secrecy. GetEntryValue formats each chosen entry through a
 * ComEntryConverter or puts the placeholder in its place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ComEntryConverterField : ConverterFieldBase<Tuple<ts_DataPerson, DataModel.ZusatzDatenBrief>>
	{
		#region Public Properties

		public override string Name => "ComEntries";

		public override string Description => Properties.Resources.ComEntryConverterField_Description;
		
		public override Type SettingsType => typeof(ComEntryConverterFieldSettings);

		public override Type WordSettingsType => typeof(ComEntryWordConverterFieldSettings);

		#endregion Public Properties

		#region Public Methods

		public override string GetValue(Tuple<ts_DataPerson, DataModel.ZusatzDatenBrief> data, IConverterFieldSetting parameter, IDictionary<string, Object> settingsDictionary)
		{
			if (parameter == null) return string.Empty;

			#region Settings definieren

			var settings = parameter.Settings as ComEntryConverterFieldInnerSettings;

			List<int> typeIds;

			// Settings of another type fall back to FieldConverterParameters; if neither type
			// matches, the field renders empty.
			if (settings == null)
			{
				var parameters = parameter.Settings as FieldConverterParameters;

				if (parameters == null) return string.Empty;

				// An empty Item gives no names, so no type ids and, further down, no type filter;
				// "A|B" gives two names.
				string[] comTypeNames = string.IsNullOrEmpty(parameters.Item)
					? new string[0]
					: parameters.Item.Split('|');

				// Parameter-based fields have no display style of their own, so secret entries are
				// always hidden for them.
				settings = new ComEntryConverterFieldInnerSettings();
				settings.SecretEntriesDisplayStyle = SecretEntriesDisplayStyle.Hide;

				typeIds = ts_evt.DataCache.GetMasterDataList<ts_DataCommunicationType_C, ts_DataCommunicationType>().Where(k => k.Name.EqualsAnyIC(comTypeNames)).Select(k => k.CommunicationTypeId).ToList();

				string filter = parameters.Parameters.GetOrDefault("filter");
				// countonly counts only when its value is exactly "1", and it then outranks any
				// filter value (see GetOutputFunction).
				bool countOnly = parameters.Parameters.ContainsKey("countonly") && parameters.Parameters["countonly"] == "1";

				settings.OutputFunction = GetOutputFunction(filter, countOnly);
			}
			else
			{
				// Null TypeIds become an empty list, which keeps entries of all types.
				typeIds = settings.TypeIds?.ToList() ?? new List<int>(0);
			}

			#endregion Settings definieren

			bool ignoreHideSecretComEntries = false;

			if (settingsDictionary != null)
			{
				// A true value here hides secret entries even when the settings would show them or
				// use a placeholder.
				ignoreHideSecretComEntries = (bool)settingsDictionary.GetOrDefault("HideSecretComEntries", false);
			}

			// Entries whose value and note are both empty are never output or counted.
			var entries = data.Item1.ComEntries.Where(n => !string.IsNullOrEmpty(n.DataValue) || !string.IsNullOrEmpty(n.Note));

			if (typeIds.Count > 0) entries = entries.Where(e => e.PersKTyp.CommunicationTypeId.EqualsAny(typeIds));
			if (ignoreHideSecretComEntries || settings.SecretEntriesDisplayStyle == SecretEntriesDisplayStyle.Hide)
			{
				entries = entries.Where(e => !e.IsSecret);
			}

			// Count reports what is left after every filter. First and Last give an empty string
			// when nothing is left, because GetEntryValue returns empty for null.
			if (settings.OutputFunction == OutputFunction.Count) return entries.Count().ToString();
			if (settings.OutputFunction == OutputFunction.First) return GetEntryValue(entries.FirstOrDefault(), settings, parameter);
			if (settings.OutputFunction == OutputFunction.Last) return GetEntryValue(entries.LastOrDefault(), settings, parameter);

			return entries.JoinToString(parameter.Seperator, e => GetEntryValue(e, settings, parameter));
		}

		#endregion Public Methods

		#region Private Methods

		private string GetEntryValue([CanBeNull] ts_DataKom entry, ComEntryConverterFieldInnerSettings settings, IConverterFieldSetting parameter)
		{
			if (entry == null) return string.Empty;

			// Only secret entries that survived filtering get here, i.e. when the style is not
			// Hide and the dictionary flag is false; other non-hiding styles format secret entries
			// like any other.
			if (entry.IsSecret && settings.SecretEntriesDisplayStyle == SecretEntriesDisplayStyle.Placeholder)
				return settings.Placeholder;

			var comEntryConverter = new ComEntryConverter(entry);

			return ConverterTools.GetValueViaConverterFieldSetting(parameter, comEntryConverter);
		}

		/// <summary>
		/// countonly wins over filter, and any filter other than first or last, null included,
		/// yields List.
		/// </summary>
		private OutputFunction GetOutputFunction(string filter, bool countOnly)
		{
			if (countOnly) return OutputFunction.Count;

			if ("first".EqualsIC(filter)) return OutputFunction.First;
			if ("last".EqualsIC(filter)) return OutputFunction.Last;
			return OutputFunction.List;
		}

		#endregion Private Methods
	}
}
