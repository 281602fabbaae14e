/*
 * Converts a cast or possible cast into text fields under the "possiblecast" prefix. Two fields of
 * its own report whether the item is a PossibleCast. Static sub-converters open the item's
 * activity, role and person, and GetCastConverter maps the item to a converter over the underlying
 * ts_DataCast. InternalGetValue wraps the base lookup and upper-cases the values of performance
 * casts when the settings ask for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
	using LookupConverter = Func<ICast, IConverter>;

	public class PossibleCastConverter : ConverterBase<ICast>, IConverter
	{
		#region Field members

		/// <summary>
		/// The null-conditional access lets a null cast still yield converters, each over null
		/// data.
		/// </summary>
		private static readonly Dictionary<string, LookupConverter> m_subconverter =
			new Dictionary<string, LookupConverter>(StringComparer.OrdinalIgnoreCase)
				{
					{ "activity.", a => new ActivityConverter(a?.Activity) },
					{ "role.", a => new RoleConverter(a?.Role) },
					{ "person.", a => new ContactConverter(a?.Person) },
				};

		private static readonly List<LookupConverter> m_directSubConverter = new List<LookupConverter> { GetCastConverter };


		/// <summary>
		/// For a PossibleCast the question-mark field gives "?" and the bool field's test is true.
		/// For any other ICast, such as a ts_DataCast, they give an empty string and a false test.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> m_fieldLookup = new List<IConverterField>
		{
			new DynamicConverterField<ICast>(
				"isPossibleCastQuestionmark", "?",
				(cast, s) => (cast is PossibleCast) ? "?" : "",
				null
			),
			new DynamicBoolConverterField<ICast>(
				"isPossibleCast",
				cast => cast is PossibleCast),
		}.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

		#endregion

		#region C-Tor
		public PossibleCastConverter(IList<ICast> data)
			: base(data)
		{
		}

		public PossibleCastConverter([CanBeNull] ICast data)
			: base(data)
		{
		}

		#endregion

		public override string FieldNamePrefix => "possiblecast";

		public override Dictionary<string, IConverterField> Fields => m_fieldLookup;
		public override Dictionary<string, LookupConverter> SubConverter => m_subconverter;
		protected override List<LookupConverter> DirectSubConverter => m_directSubConverter;

		protected override bool InternalGetValue(ICast data, string fieldName, out string fieldValue, string pattern, object parameters)
		{
			var performanceUpperCase = false;
			// The setting must hold a bool, because the unboxing cast throws InvalidCastException
			// for any other type. A missing key or a missing dictionary leaves upper-casing off.
			if (SettingsDictionary != null && SettingsDictionary.TryGetValue("PerformanceUpperCase", out var val))
				performanceUpperCase = (bool)val;

			// The base result is returned unchanged; only fieldValue is altered afterwards, using
			// the current culture's ToUpper.
			var res = base.InternalGetValue(data, fieldName, out fieldValue, pattern, parameters);

			// Upper-casing applies only when the cast's activity is a performance. Without data,
			// an activity or its type, or without a value, the value is left as it is.
			if (performanceUpperCase && !string.IsNullOrEmpty(fieldValue) && data?.Activity?.ActivityType?.IsPerformance == true)
				fieldValue = fieldValue.ToUpper();

			return res;
		}

		/// <summary>
		/// A null cast gives a CastConverter over null, a ts_DataCast gives one over itself, and a
		/// PossibleCast gives one over its Cast. A PossibleCast without a Cast, and any other
		/// ICast, fall back to an EmptyConverter.
		/// </summary>
		private static IConverter GetCastConverter(ICast iCast)
		{
			if (iCast == null)
				return new CastConverter((ts_DataCast) null);

			if (iCast is ts_DataCast cast)
				return new CastConverter(cast);

			if (iCast is PossibleCast possibleCast)
				if (possibleCast.Cast != null)
					return new CastConverter(possibleCast.Cast);

			return new EmptyConverter(string.Empty);
		}
	}
}
