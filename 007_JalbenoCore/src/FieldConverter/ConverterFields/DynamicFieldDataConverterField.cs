using System.Drawing.Design;
using System.Linq;

using Jalbeno.Core.Localization;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Converterfield form a given Property or Function returning 
	/// an IEnumerable&lt;IFieldData&gt;
	/// </summary>
	/// <typeparam name="T">Type of Class to use</typeparam>
	public class DynamicFieldDataConverterField<T> : ConverterFieldBase<T>
	{
		private readonly Func<T, IEnumerable<IFieldData>> m_listFunc;
		private readonly string m_name;
		private readonly string m_description;
		private Func<IFieldData, string[], bool> m_equalsFunc;

		/// <summary>
		/// With Type, that has a member, IEnumerable&lt;IFieldData&gt;
		/// </summary>
		/// <param name="listFunc">access method, should return IEnumerable&lt;IFieldData&gt;</param>
		public DynamicFieldDataConverterField(Func<T, IEnumerable<IFieldData>> listFunc)
		{
			m_name = "Fields";
			m_listFunc = listFunc;
			m_equalsFunc = EqualsFunc;
			m_description = "";
		}

		/// <summary>
		/// support function for m_equalsFunc
		/// </summary>
		/// <param name="arg1">field data</param>
		/// <param name="arg2">list of codes</param>
		/// <returns></returns>
		private bool EqualsFunc(IFieldData arg1, string[] arg2)
		{
			// An empty code list matches every entry; codes compare case-insensitively, so "abc"
			// matches a field of code "ABC".
			return arg2.Length == 0 || arg2.Contains(arg1.FieldType.Code, StringComparer.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// support function for m_converterFunc - transforms given arg to an Converter
		/// </summary>
		/// <param name="arg">class</param>
		/// <param name="parameter">support parameters</param>
		/// <returns></returns>
		private IConverter GetConverterFunc(T arg, [CanBeNullAttribute] string[] parameter)
		{
			if (arg == null)
			{
				// A null record still yields a converter, so templates get an empty value instead
				// of a failure.
				return new GenericFieldDataConverter((IFieldData)null);
			}

			// Codes are split from "A|B" into {"A","B"}; each entry is kept when the equals
			// function accepts it against that array.
			var list = m_listFunc.Invoke(arg).
				Where(n => m_equalsFunc.Invoke(n, parameter)).ToList();

			// The converter type is chosen from the first filtered entry only; the rest are cast
			// to the same interface, so a mixed list would fail the cast when enumerated.
			if (list.FirstOrDefault() is IAuditionFieldData)
			{
				return new Converter.Audition.AuditionFieldDataConverter(list.Cast<IAuditionFieldData>());
			}

			if (list.FirstOrDefault() is IProductionFieldData)
			{
				return new Converter.Production.ProductionFieldDataConverter(list.Cast<IProductionFieldData>());
			}

            // Reached for an empty filtered list as well as for entries of neither specialised
            // kind.
            return new GenericFieldDataConverter(list);
		}

		/// <summary>
		/// With Type, that has a member, IEnumerable&lt;IFieldData&gt;,
		/// Name and Description
		/// </summary>
		/// <param name="name"></param>
		/// <param name="listFunc"></param>
		/// <param name="equalsFunc"></param>
		public DynamicFieldDataConverterField(string name, Func<T, IEnumerable<IFieldData>> listFunc, Func<IFieldData, string[], bool> equalsFunc)
		{
			m_name = name;
			m_listFunc = listFunc;
			m_equalsFunc = equalsFunc;
			m_description = "";
		}

		public override string Name => m_name;

		public override string Description => m_description;

		/// <summary>
		/// get Type of Setting
		/// </summary>
		public override Type SettingsType => typeof(GenericFieldDataConverterFieldSettings);

		public override Type WordSettingsType => typeof(FieldConverterParameters);

		/// <summary>
		/// Get Value, with support of inner settings
		/// </summary>
		/// <param name="data">Class to use</param>
		/// <param name="parameter"></param>
		/// <param name="settingsDictionary"></param>
		/// <returns>result</returns>
		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			var listFieldData = m_listFunc.Invoke(data);
			var stringSpanFilterParameters = Array.Empty<string>();
			if (parameter is GenericFieldDataConverterFieldSettings fieldSettings)
			{
                // The Item setting holds codes joined by '|'; a null Item leaves the filter empty.
                stringSpanFilterParameters = fieldSettings.XmlSettings.Item?.Split('|') ?? Array.Empty<string>();
				var conv = GetConverterFunc(data, stringSpanFilterParameters);

				return ConverterTools.GetValueViaConverterFieldSetting(parameter, conv);
			}
			else if (parameter is FieldConverterParameters fieldConverterParameters)
			{
				if (fieldConverterParameters.Parameters.TryGetValue("Item", out var strParam))
				{
					stringSpanFilterParameters = strParam.Split('|');
				}

				// Without a Format, an Item parameter returns the single matching entry's text
				// directly, bypassing the converter.
				if (string.IsNullOrEmpty(fieldConverterParameters.Format))
				{
					if (fieldConverterParameters.Parameters.TryGetValue("Item", out strParam))
					{
						// The Item value is used whole here, not split on '|', so "A|B" matches
						// only a code literally equal to "A|B".
						return GetItemValue(listFieldData, strParam);
					}
				}
					
				var conv = GetConverterFunc(data, stringSpanFilterParameters);
				return ConverterTools.GetValueViaFieldConverterParameters(fieldConverterParameters, conv);
			}

            // Any other setting type is passed with an empty filter, so every entry is kept.
            var converter= GetConverterFunc(data, stringSpanFilterParameters);
            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

		private static string GetItemValue(IEnumerable<IFieldData> listDatas, string item)
		{
			// Only the first entry with a matching code is used; later duplicates are ignored.
			var result = listDatas.FirstOrDefault(n => n.FieldType.Code.Equals(item, StringComparison.InvariantCultureIgnoreCase));

			if (result == null)
			{
				return string.Empty;
			}

			// XmlMerger fields need the merged text built through a base converter rather than the
			// stored display text.
			if (result.FieldType.DataType is FieldDataType.XmlMerger)
			{
				return result.GetMergedText(GenericFieldDataConverter.GetBaseConverter(result));
			}
			return result.DisplayText;
		}
	}

	public class GenericFieldDataConverterFieldSettings : ConverterFieldSettingBase
	{
        private readonly IConverter m_conv;

        public GenericFieldDataConverterFieldSettings()
		{
			this.XmlSettings = new GenericFieldDataConverterFieldInnerSettings();
            // Created with no data; used only to list the field names and descriptions a template
            // can offer.
            m_conv = new GenericFieldDataConverter((IFieldData)null);
		}

		public override bool IsListSetting => true;

        public GenericFieldDataConverterFieldInnerSettings XmlSettings
		{
			get => this.Settings as GenericFieldDataConverterFieldInnerSettings;
			[UsedImplicitly]
			set => this.Settings = value;
		}

        /// <summary>
        /// Get Dictionary with support of outerSettings
        /// </summary>
        /// <param name="options"> Option with less inner settings</param>
        /// <param name="currentDepth"> save current depth</param>
        /// <returns></returns>
        public override IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0)
        {
            return m_conv.GetFieldNamesAndDescriptions(options, currentDepth);
        }
    }

	public class GenericFieldDataConverterFieldInnerSettings
	{
		[LocalizedDisplayName("Code")]
		[LocalizedCategory("Filter")]
		public string Item { get; set; }
	}
}
