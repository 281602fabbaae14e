/*
 * Maps a salutation record onto named converter fields read under the "salutation." prefix. One
 * static lookup, built when the type is first used, is shared by every instance, and each entry
 * reads one property of the record through a lambda.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter;

public class SalutationConverter : ConverterBase<ts_DataSalutation>
{
	public SalutationConverter([CanBeNull] ts_DataSalutation data) : base(data)
	{ }

	/// <inheritdoc />
	public override string FieldNamePrefix => "salutation.";

	/// <summary>
	/// Keys are matched case-insensitively, so "IsPerson" is also found as "isperson". Two names
	/// differing only in case would make ToDictionary throw during type initialization. Only sex
	/// and sexLocalized pass resource text as the second argument; the others pass an empty string.
	/// </summary>
	private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
	{
		new DynamicStringConverterField<ts_DataSalutation>("name", String.Empty, ba => ba.Name),
		new DynamicStringConverterField<ts_DataSalutation>("addressSalutation", String.Empty, ba => ba.SalutationInAddress),
		new DynamicStringConverterField<ts_DataSalutation>("sex", Resources.SalutationConverter_SalutationConverter_Sex_Description, ba => ba.Sex),
		new DynamicStringConverterField<ts_DataSalutation>("sexLocalized", Resources.SalutationConverter_SalutationConverter_LocalisedSex_Description, ba => ba.SexLocalized),
		new DynamicStringConverterField<ts_DataSalutation>("suffix", String.Empty, ba => ba.Suffix),
		new DynamicBoolConverterField<ts_DataSalutation>("isMale", String.Empty, ba => ba.IsMale),
		new DynamicBoolConverterField<ts_DataSalutation>("isFemale", String.Empty, ba => ba.IsFemale),
		new DynamicBoolConverterField<ts_DataSalutation>("isCompany", String.Empty, ba => ba.IsCompany),
		new DynamicBoolConverterField<ts_DataSalutation>("IsPerson", String.Empty, ba => ba.IsPerson),
	}.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

	/// <inheritdoc />
	[CanBeNull]
	public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
}
