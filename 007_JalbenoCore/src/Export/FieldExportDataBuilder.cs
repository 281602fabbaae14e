/*
 * Turns a list of field configurations into CSV columns. Each configuration's Caption becomes a
 * header, and its field, found by Id through the factory, supplies the value. Each value is
 * formatted with a culture that carries the configured separators, then optionally converted
 * (spaces, diacritics, case) and fitted to a fixed length. Cultures are cached per separator pair
 * for the life of the builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Export
{
    public class FieldExportDataBuilder<T> : CsvDataBuilder<T>
    {
        private readonly IExportFieldFactory<T> m_fieldFactory;
        private readonly IEnumerable<FieldConfiguration> m_fieldConfigurations;

        /// <summary>
        /// Created on the first cache miss, and keyed by the decimal and group separator pair.
        /// </summary>
        private Dictionary<Tuple<char, char>, CultureInfo> m_cultureCache;

        public FieldExportDataBuilder(IExportFieldFactory<T> fieldFactory,
                                      IEnumerable<FieldConfiguration> fieldConfigurations)
        {
            m_fieldFactory = fieldFactory;
            m_fieldConfigurations = fieldConfigurations;
        }

        protected override Tuple<string, System.Func<T, object>>[] InitializeFunctions()
        {
            // Each field is looked up once, when the functions are built, not once per record. The
            // lambdas capture the field and its configuration.
            return m_fieldConfigurations.Select(fieldConfiguration => new { fieldConfiguration, field = m_fieldFactory.GetField(fieldConfiguration.FieldId) })
                    .Select(a => new Tuple<string, System.Func<T, object>>(a.fieldConfiguration.Caption, data => GetFieldValue(data, a.field, a.fieldConfiguration)))
                    .ToArray();
        }

        private object GetFieldValue(T data, IExportField<T> field, FieldConfiguration configuration)
        {
            CultureInfo culture = GetCustomCulture(configuration.DecimalSeparator, configuration.GroupSeparator);

            string value = field.GetValue(data, configuration.Format, culture);

            // Conversion runs before fixed-length handling, so padding characters are never
            // stripped or recased, and the length applies to the converted text.
            if (configuration.Conversion != StringConversion.None)
            {
                value = ApplyConversion(value, configuration.Conversion, culture);
            }

            if (configuration.FixedLength > 0)
            {
                value = ApplyFixedLengthConfiguration(value, configuration);
            }

            return value;
        }

        private string ApplyConversion(string value, StringConversion conversion, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // The steps run in this order. If both case flags are set, ToUpper wins.
            if (conversion.HasFlag(StringConversion.StripSpaces))
            {
                value = value.Replace(" ", string.Empty);
            }
            if (conversion.HasFlag(StringConversion.RemoveDiacritics))
            {
                value = value.RemoveDiacritics();
            }
            if (conversion.HasFlag(StringConversion.ToUpper))
            {
                value = value.ToUpper(culture);
            }
            else if (conversion.HasFlag(StringConversion.ToLower))
            {
                value = value.ToLower(culture);
            }
            return value;
        }

        private CultureInfo GetCustomCulture(char decimalSeparator, char groupSeparator)
        {
            // Tuple compares by value, so equal separator pairs hit the same cache entry.
            var separatorTuple = Tuple.Create(decimalSeparator, groupSeparator);
            // A cached culture was built from the current culture at first use, so later changes
            // to the thread's culture do not reach that separator pair.
            CultureInfo culture = GetCachedCulture(separatorTuple);
            if (culture == null)
            {
                culture = CreateCustomCulture(decimalSeparator, groupSeparator);
                AddCachedCulture(separatorTuple, culture);
            }
            return culture;
        }

        private CultureInfo CreateCustomCulture(char decimalSeparator, char groupSeparator)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The current culture is reused as is when all four separators already match.
            if (culture.NumberFormat.NumberDecimalSeparator == decimalSeparator.ToString() &&
                culture.NumberFormat.NumberGroupSeparator == groupSeparator.ToString() &&
                culture.NumberFormat.CurrencyDecimalSeparator == decimalSeparator.ToString() &&
                culture.NumberFormat.CurrencyGroupSeparator == groupSeparator.ToString())
            {
                return culture;
            }
            // Clone gives a writable copy, so the change does not touch the current culture, which
            // may be read-only. Example: with decimal ',' and group '.' on a culture that uses '.'
            // and ',', 1234.5 formatted as N2 becomes "1.234,50".
            culture = (CultureInfo)culture.Clone();
            // '\0' leaves that separator as the current culture has it.
            if (decimalSeparator != '\0')
            {
                culture.NumberFormat.NumberDecimalSeparator = decimalSeparator.ToString();
                culture.NumberFormat.CurrencyDecimalSeparator = decimalSeparator.ToString();
            }
            if (groupSeparator != '\0')
            {
                culture.NumberFormat.NumberGroupSeparator = groupSeparator.ToString();
                culture.NumberFormat.CurrencyGroupSeparator = groupSeparator.ToString();
            }
            return culture;
        }

        private void AddCachedCulture(Tuple<char, char> separatorTuple, CultureInfo culture)
        {
            if (m_cultureCache == null)
            {
                m_cultureCache = new Dictionary<Tuple<char, char>, CultureInfo>();
            }
            m_cultureCache.Add(separatorTuple, culture);
        }

        private CultureInfo GetCachedCulture(Tuple<char, char> separatorTuple)
        {
            if (m_cultureCache == null)
            {
                return null;
            }
            CultureInfo result;
            if (m_cultureCache.TryGetValue(separatorTuple, out result))
            {
                return result;
            }
            return null;
        }

        private string ApplyFixedLengthConfiguration(string value, FieldConfiguration configuration)
        {
            if (string.IsNullOrEmpty(value))
            {
                // An empty or null value becomes FixedLength padding characters. For example,
                // length 3 with '0' gives "000".
                return new string(configuration.PaddingCharacter, configuration.FixedLength);
            }
            if (value.Length < configuration.FixedLength)
            {
                // Left alignment pads on the right, and every other Alignment pads on the left.
                // With FixedLength 5 and padding '0', "42" becomes "42000" or "00042".
                if (configuration.Alignment == Alignment.Left)
                {
                    return value.PadRight(configuration.FixedLength, configuration.PaddingCharacter);
                }

                return value.PadLeft(configuration.FixedLength, configuration.PaddingCharacter);
            }
            // Values of FixedLength or longer go through Left with that length.
            return value.Left(configuration.FixedLength);
        }
    }
}
