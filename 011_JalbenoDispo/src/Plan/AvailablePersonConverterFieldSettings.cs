/*
 * Settings for the available-person list field. They hold its inner settings and a default output
 * layout: each person's search name followed by the overlap description in parentheses.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Plan
{
	public class AvailablePersonConverterFieldSettings : ListConverterFieldSettingBase
	{
		private static readonly AvailablePersonConverter m_converter;
	
		static AvailablePersonConverterFieldSettings()
		{
			// Created once for the type with no data and advanced one step, then returned by every
			// instance's GetConverter.
			m_converter = new AvailablePersonConverter((MasterPlanActivityModel.AvailablePerson)null);
			m_converter.MoveNext();
		}

		public AvailablePersonConverterFieldSettings()
		{
			Settings = new AvailablePersonConverterFieldInnerSettings {OutputFunction = OutputFunction.First};
		}

		public AvailablePersonConverterFieldInnerSettings XmlSettings
		{
			// Returns null when Settings holds an object of another type.
			get { return Settings as AvailablePersonConverterFieldInnerSettings; }
			set { Settings = value; }
		}

		protected override IConverter GetConverter()
		{
			return m_converter;
		}

		public override void Configure()
		{
			if (ListSettings == null) ListSettings = new List<ConverterFieldContentSetting>();
			// Defaults are added only when the list has no entries, so a saved layout is not
			// replaced. "person.searchName" is resolved through the converter's "person."
			// sub-converter.
			if (ListSettings.Count == 0)
			{
				ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "person.searchName" });
				ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = " ([Value])", OutputPath = "overlappingDescription" });
			}
		}
	}
}
