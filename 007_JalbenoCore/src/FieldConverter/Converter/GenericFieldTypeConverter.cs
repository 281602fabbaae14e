/*
 * Exposes four string properties of an IFieldType (code, name, note, groupname) as named converter
 * fields under the "FieldType." prefix. Every instance shares one lookup table, and the three
 * constructors pass a single item, a list or a sequence on to the base.
 */
using Jalbeno.DataClasses;

using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
	/// <summary>
	/// Converter for IFieldType
	/// </summary>
	public class GenericFieldTypeConverter : ConverterBase<IFieldType>
	{
		/// <summary>
		/// Keys ignore case, so "Code" and "code" find the same field.
		/// </summary>
		public static Dictionary<string, IConverterField> FieldsLookup { get; }

		static GenericFieldTypeConverter()
		{
			// Built once per type; ToDictionary throws if two fields share a name.
			FieldsLookup = new List<IConverterField>
			{
				new DynamicStringConverterField<IFieldType>("code", "", data => data.Code),
				new DynamicStringConverterField<IFieldType>("name", "", data => data.Name),
				new DynamicStringConverterField<IFieldType>("note", "", data => data.Note),
				new DynamicStringConverterField<IFieldType>("groupname", "", data => data.GroupName),
			}.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
		}

		public GenericFieldTypeConverter([CanBeNullAttribute] IFieldType data) : base(data)
		{
		}

		public GenericFieldTypeConverter([CanBeNullAttribute] IList<IFieldType> data) : base(data)
		{
		}

		public GenericFieldTypeConverter([CanBeNullAttribute] IEnumerable<IFieldType> data) : base(data)
		{
		}

		public override string FieldNamePrefix => "FieldType.";

		public override Dictionary<string, IConverterField> Fields => FieldsLookup;
	}
}
