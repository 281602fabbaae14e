using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Provides a converter for field data.
	/// </summary>
	public class GenericFieldDataConverter : ConverterBase<IFieldData>
	{
		/// <summary>
		/// The lookups are built once and shared by every instance, so field names must stay
		/// unique; ToDictionary throws on duplicates, compared case-insensitively.
		/// </summary>
		static GenericFieldDataConverter()
		{
			FieldsLookup = new List<IConverterField>
					{
						new DynamicStringConverterField<IFieldData>("value_formatted", n => n.TextValue),
						new DynamicStringConverterField<IFieldData>("value", string.Empty, GetValue),
						new DynamicDateTimeConverterField<IFieldData>("DateValue", string.Empty, data => data.DataValue as DateTime?, "d"),
						new DynamicBoolConverterField<IFieldData>("BoolValue", n => n.DataValue as bool?),
						new DynamicStringConverterField<IFieldData>("defaultValue", string.Empty, GetDefaultValue),
						new DynamicStringConverterField<IFieldData>("mergedValue", GetMergedValue)
					}
					.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

			// The "FieldType." prefix routes sub-fields to a converter chosen from the concrete
			// field data type.
			SubConverterLookup = new Dictionary<string, Func<IFieldData, IConverter>>(StringComparer.OrdinalIgnoreCase) { ["FieldType."] = GetFieldTypeConverter };
		}

		/// <summary>
		/// Gets the value as formatted text.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>A string containing the value.</returns>
		private static string GetValue(IFieldData data)
		{
			// Only text fields flagged for merging are resolved against their owning record. Every
			// other field returns its display text.
			if (data.FieldType.FieldSettings is TextFieldSettings { MergeData: true })
			{
				return data.GetMergedText(GetBaseConverter(data));
			}

			return data.DisplayText;
		}

		/// <summary>
		/// Gets the value as merged text.
		/// </summary>
		/// <param name="arg">The data.</param>
		/// <returns>A string containing the value.</returns>
		private static string GetMergedValue(IFieldData arg)
		{
			// Unlike GetValue, this merges any text field whatever its MergeData flag, and returns
			// empty for non-text fields.
			if (arg.FieldType.FieldSettings is TextFieldSettings)
			{
				IConverter baseConverter = GetBaseConverter(arg);
				return arg.GetMergedText(baseConverter);
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets the base converter for a given field data.
		/// </summary>
		/// <param name="fieldData">The field data.</param>
		/// <returns>A new instance of a converter implementing <see cref="ConverterBase{T}"/>.</returns>
		public static IConverter GetBaseConverter(IFieldData fieldData)
		{
			// Only the listed field data types have a base converter. Any other type, including
			// null, throws, so adding a new field data class requires a case here.
			return fieldData switch
			{
				ts_DataPersonFieldData personData => new ContactConverter(personData.Person),
				ts_DataTravelStepFieldData travelStepFieldData => new TravelStepConverter(travelStepFieldData.TravelStep),
				ts_DataActivityProductionFieldData activityProductionFieldData => new ActivityConverter(activityProductionFieldData.Activity),
				ts_DataAuditionFieldData auditionData => new AuditionConverter(auditionData.Audition),
				ts_DataContractField contractField => new ContractConverter(contractField.Contract),
				ts_DataProductionFieldData productionFieldData => new ProductionConverter(productionFieldData.Production),
				ts_DataResourceFieldData dataResourceFieldData => new ResourceConverter(dataResourceFieldData.Resource),
				ts_DataResourceObjectFieldData dataResourceObjectFieldData => new ResourceObjectConverter(dataResourceObjectFieldData.Resource),
				_ => throw new ArgumentOutOfRangeException(nameof(fieldData))
			};
		}

		/// <summary>
		/// Gets the default text.
		/// </summary>
		/// <param name="arg">The field data.</param>
		/// <returns>A <see cref="string"/> containing the default text.</returns>
		private static string GetDefaultValue(IFieldData arg)
		{
			if (arg.FieldType.FieldSettings is TextFieldSettings settings)
			{
				return settings.DefaultText;
			}

			return string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericFieldDataConverter"/> class.
		/// </summary>
		/// <param name="data">The data to convert.</param>
		public GenericFieldDataConverter([CanBeNull] IFieldData data)
			: base(data)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericFieldDataConverter"/> class.
		/// </summary>
		/// <param name="data">The data to convert.</param>
		public GenericFieldDataConverter([CanBeNull] IList<IFieldData> data)
			: base(data)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericFieldDataConverter"/> class.
		/// </summary>
		/// <param name="data">The data to convert.</param>
		public GenericFieldDataConverter([CanBeNull] IEnumerable<IFieldData> data)
			: base(data)
		{
		}

		/// <summary>
		/// Gets the field type converter for the FieldType fields.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>The converter for the FieldType field sub-fields.</returns>
		private static IConverter GetFieldTypeConverter([CanBeNull] IFieldData data)
		{
			// The specific field-data interfaces are checked before the generic fallback. Null
			// data reaches the fallback with a null field type.
			if (data is IAuditionFieldData auditionFieldData)
			{
				return new AuditionFieldTypeConverter(auditionFieldData.AuditionFieldType);
			}

			if (data is IProductionFieldData productionFieldData)
			{
				return new ProductionFieldTypeConverter(productionFieldData.ProductionFieldType);
			}

			if (data is IResourceFieldData resourceFieldData)
			{
				return new ResourceFieldTypeConverter(resourceFieldData.ResourceFieldType);
			}

			return new GenericFieldTypeConverter(data?.FieldType);
		}

		/// <inheritdoc />
		public override string FieldNamePrefix => "Fields";

		/// <inheritdoc />
		public override Dictionary<string, IConverterField> Fields => FieldsLookup;

		private static Dictionary<string, IConverterField> FieldsLookup { get; }

		/// <inheritdoc />
		public override Dictionary<string, Func<IFieldData, IConverter>> SubConverter => SubConverterLookup;

		/// <summary>
		/// Gets the converters.
		/// </summary>
		public static Dictionary<string, Func<IFieldData, IConverter>> SubConverterLookup { get; set; }
	}
}
