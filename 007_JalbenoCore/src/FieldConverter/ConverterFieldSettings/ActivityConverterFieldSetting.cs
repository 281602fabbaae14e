/*
 * Sets up an activity list field. The constructor installs the inner settings and an empty
 * ListSettings, and Configure adds a default entry when that list is empty. GetConverter gives
 * every instance the same static ActivityConverter, which is built once from a default activity
 * and advanced once with MoveNext.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	[XmlRoot]
	public class ActivityConverterFieldSetting : ListConverterFieldSettingBase
	{ /// <summary>
		/// Initializes a new instance of the <see cref="ActivityConverterFieldSetting"/> class.
		/// </summary>
		public ActivityConverterFieldSetting()
		{
			Settings = new ActivityConverterFieldInnerSetting();
			ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
		}

		public override void Configure()
		{
			if (ListSettings == null)
			{
				ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>();
			}

			// Only an empty list gets the default entry, so entries that are already present are
			// never replaced or merged with it.
			if (ListSettings.Count == 0)
			{
				ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting() { Order = 5, OutputFormat = "[Value]", OutputPath = "title" } );
			}
		}

		public ActivityConverterFieldInnerSetting XmlSetting
		{
			// The as cast yields null when Settings holds an object of some other type.
			get => Settings as ActivityConverterFieldInnerSetting;
			set => Settings = value;
		}

		protected override IConverter GetConverter() => m_converter;

		private static readonly ActivityConverter m_converter;
		static ActivityConverterFieldSetting()
		{
			m_converter = new ActivityConverter(default(ts_DataActivity));
			m_converter.MoveNext();
		}
	}
}
