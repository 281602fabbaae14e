/*
 * Exposes SeasonsData objects, each holding a contract, a season and a table of formula results,
 * as text fields. BalancePeriodCastFormulaResultConverter offers one field, "formularesult", under
 * the "seasondata." prefix and sends "season." to a SeasonConverter. FormulaResultsConverterField
 * looks up a FormulaResult by the requested item name. It renders the result's carry-forward, one
 * period's value or the total, depending on the parameters. DynamicDictionaryLookupConverterField
 * is a generic field: it maps the item string to a dictionary key, looks the value up and formats
 * it. Every lookup table here uses OrdinalIgnoreCase.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.Converter.Formulas;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Extensions;
using System.Globalization;

namespace Jalbeno.Core.FieldConverter.Converter.Formulas
{
    /// <summary>
    /// Stellt das Ergebnis einer Formelberechnung dar.
    /// </summary>
    public class FormulaResult
    {
        /// <summary>
        /// Ruft den Gesamtwert ab oder legt ihn fest.
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// Ruft den Vortrag ab oder legt ihn fest.
        /// </summary>
        public double Forward { get; set; }
        /// <summary>
        /// Ruft die Werte je Periode ab oder legt sie fest.
        /// </summary>
        public Dictionary<int, double> PeriodValues { get; set; }
    }
    public class BalancePeriodCastFormulaResultConverter : ConverterBase<SeasonsData>
    {
        /// <summary>
        /// Holds one entry, keyed by the field's Name "formularesult" and matched
        /// case-insensitively.
        /// </summary>
        private static Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
              {
                     new FormulaResultsConverterField()
              }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

        private static Dictionary<string, Func<SeasonsData, IConverter>> SubConverterLookup = new Dictionary<string, Func<SeasonsData, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
                  {
                       "season.",
                       GetSeasonConverter
                  }
        };

        /// <summary>
        /// Null data gives a SeasonConverter over no season; a SeasonsData whose Season is null
        /// gives an EmptyConverter.
        /// </summary>
        private static IConverter GetSeasonConverter(SeasonsData data)
        {
            if (data == null)
                return new SeasonConverter((ts_DataSeason)null);
            if (data.Season == null)
                return new EmptyConverter();

            return new SeasonConverter(data.Season);
        }

        public BalancePeriodCastFormulaResultConverter(SeasonsData data) : base(data) { }

        public BalancePeriodCastFormulaResultConverter([CanBeNull] IList<SeasonsData> data) : base(data) { }

        public BalancePeriodCastFormulaResultConverter([CanBeNull] IEnumerable<SeasonsData> data) : base(data) { }

        /// <inheritdoc />
        public override string FieldNamePrefix => "seasondata.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <inheritdoc/>
        public override Dictionary<string, Func<SeasonsData, IConverter>> SubConverter => SubConverterLookup;
    }

    /// <summary>
    /// Fetches a dictionary from the converted object and returns, as text, the entry whose key
    /// itemToKeyFunc derives from the parameter's Item string.
    /// </summary>
    public class DynamicDictionaryLookupConverterField<TConverter, TKey, TValue> : ConverterFieldBase<TConverter>
    {
        private string m_name;
        private readonly string m_description;
        private readonly Func<TConverter, Dictionary<TKey, TValue>> m_valueFunc;
        /// <summary>
        /// Used only when the field parameter supplies no format of its own.
        /// </summary>
        private readonly string m_defaultValueFormat;
        private Func<string, TKey> m_itemToKeyFunc;

        /// <inheritdoc/>
        public DynamicDictionaryLookupConverterField([LocalizationRequired(false)] string name,
                                                Func<TConverter, Dictionary<TKey, TValue>> valueFunc,
                                                Func<string, TKey> itemToKeyFunc,
                                                string defaultValueFormat)
            : this(name, null, valueFunc, itemToKeyFunc, defaultValueFormat)
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="DynamicDictionaryLookupConverterField{TConverter,TKey,TValue}"/> Klasse.
        /// </summary>
        /// <param name="name">Der Name des Feldes.</param>
        /// <param name="description">Die Beschreibung des Feldes.</param>
        /// <param name="valueFunc">Eine Funktion, die eine Dictionary-Objekt anhand eines <typeparamref name="TConverter"/> bereitstellt.</param>
        /// <param name="itemToKeyFunc">Eine Funktion, die aus eienm string einen Dictionary-Key ermittelt.</param>
        /// <param name="defaultValueFormat">Das Standardformat des Feldes.</param>
        public DynamicDictionaryLookupConverterField([LocalizationRequired(false)] string name,
                                                [LocalizationRequired] string description,
                                                Func<TConverter, Dictionary<TKey, TValue>> valueFunc,
                                                Func<string, TKey> itemToKeyFunc,
                                                string defaultValueFormat)
        {
            m_name = name;
            m_description = description;
            m_valueFunc = valueFunc;
            m_defaultValueFormat = defaultValueFormat;
            m_itemToKeyFunc = itemToKeyFunc;
        }

        /// <inheritdoc />
        public override string Name => m_name;

        /// <inheritdoc />
        public override Type SettingsType => null;

        /// <inheritdoc/>
        public override string GetValue(TConverter data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Without FieldConverterParameters there is no item to look up, so the field renders
            // as an empty string.
            var value = parameter as FieldConverterParameters;
            if (value is null)
                return string.Empty;

            var dict = m_valueFunc(data);

            TKey key = m_itemToKeyFunc(value.Item);

            // A key missing from the dictionary gives an empty string, not a default value.
            if (!dict.TryGetValue(key, out TValue val))
                return string.Empty;

            // Values that take no format string, such as strings, are written with plain ToString.
            if (!(val is IFormattable f))
                return val.ToString();

            // A non-empty Format from the parameter overrides the default. For a double 1234.5
            // with no Format and default "N2", the result is "1,234.50" under en-US and "1.234,50"
            // under de-DE.
            var format = string.IsNullOrEmpty(value.Format) ? m_defaultValueFormat : value.Format;

            return f.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <inheritdoc/>
        public override string Description => m_description;
    }

    /// <summary>
    /// Renders one number from a stored FormulaResult, chosen by the parameter's Item and by its
    /// Option and Period parameters. A missing parameter object or result renders as "0".
    /// </summary>
    public class FormulaResultsConverterField : ConverterFieldBase<SeasonsData>
    {
        public override string Name { get; } = "formularesult";

        /// <inheritdoc />
        public override Type SettingsType => null;

        /// <inheritdoc/>
        public override string GetValue(SeasonsData data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var value = parameter as FieldConverterParameters;
            if (value is null)
                return "0";

            // Item names the formula. data and its FormulaResults must not be null here, because
            // both are dereferenced directly.
            FormulaResult result = data.FormulaResults.GetOrDefault(value.Item);
            if (result == null)
                return "0";

            // Option takes precedence: when it matches "Forward", the carry-forward is returned
            // even if a Period is also given.
            if ("Forward".EqualsIC(value.Parameters.GetOrDefault("Option")))
                return result.Forward.ToString();

            string strPeriod;
            int iPeriod = 0;

            // Period is parsed as an integer in the current culture, so "3" returns the
            // PeriodValues entry for key 3. A missing or unparsable Period, such as "Q3", falls
            // through to the total.
            if (value.Parameters.TryGetValue("Period", out strPeriod) && int.TryParse(strPeriod, NumberStyles.Integer, CultureInfo.CurrentCulture, out iPeriod))
                return result.PeriodValues.GetOrDefault(iPeriod).ToString();

            // All three results use double.ToString() without a format, so they follow the current
            // culture: 12.5 becomes "12,5" under de-DE.
            return result.Value.ToString();
        }

        /// <inheritdoc/>
        public override string Description => null;
    }

    /// <summary>
    /// Bundles one contract, one season and the formula results computed for them. FormulaResults
    /// is keyed by the item name that FormulaResultsConverterField receives, and its
    /// case-sensitivity depends on whoever creates the dictionary.
    /// </summary>
    public class SeasonsData
    {
        public DataClasses.Personal.ts_DataContract Contract { get; set; }

        public ts_DataSeason Season { get; set; }

        public Dictionary<string, FormulaResult> FormulaResults { get; set; }
    }
}
