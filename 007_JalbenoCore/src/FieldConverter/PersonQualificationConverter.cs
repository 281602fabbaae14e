/*
 * Exposes a person's qualification assignment to field conversion: dates, description, note,
 * priority and qualification name. "date" is kept as an obsolete alias of "dateOfQualification". A
 * "qualification." sub-converter hands the linked qualification on to QualificationConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
	public class PersonQualificationConverter : ConverterBase<ts_DataQualification_Person>
	{
		/// <summary>
		/// "date" and "dateOfQualification" read the same property, and the Obsolete marker flags
		/// the older name. Priority is formatted with the invariant culture so its text does not
		/// change with the thread culture. "name" reads Qualification.Name with no null check,
		/// unlike the sub-converter.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldLookup =
		   new List<IConverterField>
			{
				new DynamicDateTimeConverterField<ts_DataQualification_Person>("date", data => data.DateOfQualification){Obsolete = new ObsoleteAttribute("use dateOfQualification")},

				new DynamicDateTimeConverterField<ts_DataQualification_Person>("dateOfQualification", data => data.DateOfQualification),

				new DynamicDateTimeConverterField<ts_DataQualification_Person>("validUntil", data => data.ValidUntil),

				new DynamicConverterField<ts_DataQualification_Person>("description", (data, setting) => data.Description),

				new DynamicConverterField<ts_DataQualification_Person>("note", (data, setting) => data.Note),

				new DynamicConverterField<ts_DataQualification_Person>("priority", (data, setting) => data.Priority.ToString(System.Globalization.CultureInfo.InvariantCulture)),

				new DynamicConverterField<ts_DataQualification_Person>("name", (data, setting) => data.Qualification.Name),
			}.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

		private static Dictionary<string, Func<ts_DataQualification_Person, IConverter>> SubConverterLookup =
			new Dictionary<string, Func<ts_DataQualification_Person, IConverter>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "qualification.", GetQualificationConverter},
			};

		/// <summary>
		/// For a null record, the cast selects the QualificationConverter constructor that takes
		/// one ts_DataQualification. A record with no qualification gets an EmptyConverter.
		/// </summary>
		private static IConverter GetQualificationConverter(ts_DataQualification_Person data)
		{
			if (data == null)
				return new QualificationConverter((ts_DataQualification)null);

			return data.Qualification == null ? (IConverter)new EmptyConverter() : new QualificationConverter(data.Qualification);

		}

		public PersonQualificationConverter(ts_DataQualification_Person data)
			: base(data)
		{
		}

		public PersonQualificationConverter(IList<ts_DataQualification_Person> data)
			: base(data)
		{
		}

		/// <summary>
		/// An array argument binds to this exact-type overload instead of the IList one.
		/// </summary>
		public PersonQualificationConverter(ts_DataQualification_Person[] data)
			: base(data)
		{
		}

		public override string FieldNamePrefix => "personqualification.";
		public override Dictionary<string, IConverterField> Fields => FieldLookup;

		/// <summary>
		/// Resolved through the static prefix table above, which every instance shares.
		/// </summary>
		public override Dictionary<string, Func<ts_DataQualification_Person, IConverter>> SubConverter => SubConverterLookup;
	}
}
