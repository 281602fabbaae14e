/*
 * Turns a field converter's parsed parameters into a flat options value for list-style fields.
 * ExtractFromFieldConverterParameters copies Item and Format and reads the filter, distinct,
 * count-only and separator switches from the parameter dictionary. It keeps a case-insensitive
 * copy of every parameter and resolves an optional culture name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Aspose;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public struct ListFieldParameter
	{
		/// <summary>
		/// 'Format' param as defined in field converter
		/// </summary>
		[CanBeNull]
		public string DataFormat { get; private set; }

		/// <summary>
		/// 'Item' param as defined in field converter
		/// </summary>
		[CanBeNull]
		public string ItemFilter { get; private set; }

		public bool CountOnly { get; private set; }

		public bool DistinctOutput { get; private set; }

		public string Filter { get; private set; }

		public string Separator { get; private set; }

		/// <summary>
		/// contains all parsed parameters
		/// </summary>
		public IDictionary<string, string> Parameters { get; private set; }

		public CultureInfo Culture { get; private set; }

		public static ListFieldParameter ExtractFromFieldConverterParameters(FieldConverterParameters parameters)
		{
			// The copy ignores key case, so later lookups through Parameters, such as the culture
			// lookup below, match any casing. The flags in the initializer instead read the source
			// dictionary with lowercased keys.
			var dic = new Dictionary<string, string>(parameters.Parameters, StringComparer.OrdinalIgnoreCase);

			// A switch is on only when its value is exactly "1"; any other value or an absent key
			// leaves it false. DistinctOutput also accepts the key "disctinctoutput". Separator
			// falls back to ", ".
			var param = new ListFieldParameter
			{
				ItemFilter = parameters.Item,
				DataFormat = parameters.Format,
				Filter = parameters.Parameters.GetOrDefault(nameof(Filter).ToLower()),
				DistinctOutput = (parameters.Parameters.ContainsKey(nameof(DistinctOutput).ToLower()) && parameters.Parameters[nameof(DistinctOutput).ToLower()] == "1") || (parameters.Parameters.ContainsKey("disctinctoutput") && parameters.Parameters["disctinctoutput"] == "1"),
				CountOnly = parameters.Parameters.ContainsKey(nameof(CountOnly).ToLower()) && parameters.Parameters["countonly"] == "1",
				Separator = parameters.Parameters.GetOrDefault(nameof(Separator).ToLower(), ", "),
				Parameters = dic,
				Culture = CultureInfo.CurrentCulture
			};

			// The CultureInfo constructor throws on a name it cannot resolve. The empty catch then
			// leaves Culture at the current culture.
			if (param.Parameters.TryGetValue(nameof(Culture).ToLower(), out var culture))
				try
				{
					param.Culture = new CultureInfo(culture);
				}
				catch
				{
				}

			return param;
		}
	}
}
