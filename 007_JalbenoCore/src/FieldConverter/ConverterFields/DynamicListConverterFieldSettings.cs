/*
 * Settings for a list converter field. On construction it builds a converter for the item type by
 * reflection, passing null as its data, and returns it through GetConverter. The inner settings
 * hold the output style and the '|'-separated item filter that the field applies before
 * converting.
 */
using System.Drawing.Design;
using System.Reflection;
using System.Xml.Serialization;

using Jalbeno.Core.Localization;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter.Interfaces;


namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Settings for <see cref="DynamicListConverterField{TData,TConverterListData, TConverter}"/>
	/// </summary>
	/// <typeparam name="TConverter">Type of Converter, needed for the Field itself</typeparam>
	/// <typeparam name="TData">Type of Converte-Data, needed for the Field</typeparam>
	public class DynamicListConverterFieldSettings<TConverter, TData> : ListConverterFieldSettingBase where TConverter : IConverter<TData> where TData : class
	{
		
		private readonly IConverter m_converter;

		public DynamicListConverterFieldSettings()
		{
			// Looks for a public constructor taking exactly one TData; if there is none,
			// m_converter stays null and GetConverter returns null.
			var constructor = typeof(TConverter).GetConstructor(new[] { typeof(TData) });
			if (constructor != null)
			{
				// The converter is created with a null argument in place of list data.
				var obj = constructor.Invoke(new object[] {null});
				if (obj != null)
				{
					m_converter = (IConverter)obj;
					m_converter.MoveNext();
				}
			}
			XmlSettings = new DynamicListConverterFieldInnerSettings();
		}

		public DynamicListConverterFieldInnerSettings XmlSettings
		{
			// Returns null if Settings holds an object of another type.
			get => this.Settings as DynamicListConverterFieldInnerSettings;
			set => this.Settings = value;
		}

		protected override IConverter GetConverter()
		{
			return m_converter;
		}

		public override bool HasInnerSettings => true;

	}

	public class DynamicListConverterFieldInnerSettings
	{
		/// <summary>
		/// Serialized as the XML element "OutputStyle"; Count, First and Last change what the field
		/// returns.
		/// </summary>
		[LocalizedDisplayName("OutputStyle")]
		[LocalizedCategory("DataDisplay")]
		[XmlElement("OutputStyle")]
		public OutputFunction OutputFunction { get; set; }
		public string ItemFilter { get; set; }

	}
}
