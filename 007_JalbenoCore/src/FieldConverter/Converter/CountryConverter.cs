/*
 * Exposes countries under the lower-case prefix "country." for one country or a list. It maps the
 * code, local name, English name and two-letter code to text fields.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class CountryConverter : ConverterBase<ts_DataCountry>
{
  public CountryConverter([CanBeNull] ts_DataCountry country)
    : base(country)
  {
  }

  public CountryConverter(IList<ts_DataCountry> ts_DataCountries)
    : base(ts_DataCountries)
  {
  }

  /// <inheritdoc />
  public override string FieldNamePrefix => "country.";

  /// <inheritdoc />
  public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

  /// <summary>
  /// Field names are camel-cased, but the dictionary ignores case, so "TwoLetterCode" resolves as
  /// well. These fields are created without a description argument.
  /// </summary>
  private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
  {
    new DynamicConverterField<ts_DataCountry>("code", (country, s) => country.Code),
    new DynamicConverterField<ts_DataCountry>("name", (country, s) => country.Name),
    new DynamicConverterField<ts_DataCountry>("englishName", (country, s) => country.Name_En),
    new DynamicConverterField<ts_DataCountry>("twoLetterCode", (country, s) => country.TwoLetterCode)
  }.ToDictionary(a => a.Name, System.StringComparer.OrdinalIgnoreCase);
}
