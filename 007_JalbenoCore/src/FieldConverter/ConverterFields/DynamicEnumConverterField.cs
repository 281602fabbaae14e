/*
 * Renders an enum value, taken from a delegate for an object of type T, as text in a format chosen
 * by key. The static table s_formatValueFunctions maps keys case-insensitively to functions:
 * "localized" uses the enum's TypeConverter with a culture, "name" and "value" map to the G and D
 * enum formats, and g, d, f and x pass the key straight to Enum.ToString. GetValue takes an
 * EnumValueParameter from DynamicEnumConverterFieldSettings or builds one from
 * FieldConverterParameters. It then replaces a missing or unknown format with the field default
 * and fills a missing culture from the settings dictionary before invoking the format function.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Stellt ein DynamicEnumConverterField mit den methoden zur Verfügung.
    /// Erwartet dabei ein Enum als Rückgabe.
    /// </summary>
    /// <typeparam name="T">Das Objekt für welches gilt.</typeparam>
    public class DynamicEnumConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Returns a boxed enum; a null result makes GetValue return an empty string.
        /// </summary>
        private readonly Func<T, Enum> m_valFunc;
        private readonly string m_name;
        private readonly string m_description;
        /// <summary>
        /// After construction this always holds a key of s_formatValueFunctions, because the
        /// constructor replaces null, empty or unknown formats with "localized".
        /// </summary>
        [CanBeNull]
        private readonly string m_defaultFormat;

        /// <summary>
        /// The format argument is ignored here; a null culture falls back to the current culture.
        /// </summary>
        private static string GetLocalizedValue(Enum enumValue, string format, [CanBeNull] CultureInfo culture)
        {
            return TypeDescriptor.GetConverter(enumValue)
                .ConvertToString(null, culture ?? CultureInfo.CurrentCulture, enumValue);
        }

        /// <summary>
        /// The culture is ignored. Example: for an int-backed enum value 5, the format "x" gives
        /// "00000005".
        /// </summary>
        private static string GetFormattedValue(Enum enumValue, string format, [CanBeNull] CultureInfo culture)
        {
            return enumValue.ToString(format);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Enums</param>
        /// <param name="defaultFormat">Default-Format</param>
        public DynamicEnumConverterField([Localizable(false)] string name, Func<T, Enum> valueFunc, string defaultFormat = null)
            : this(name, string.Empty, valueFunc, defaultFormat)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Enums</param>
        /// <param name="defaultFormat">Default-Format</param>
        public DynamicEnumConverterField([Localizable(false)] string name, [Localizable(true)] string description, Func<T, Enum> valueFunc, string defaultFormat = null)
        {
            m_valFunc = valueFunc;
            m_name = name;
            m_description = description;
            // Thanks to the ignore-case table, "Name" is accepted as is, while "abc" becomes
            // "localized".
            m_defaultFormat = IsValidFormat(defaultFormat) ? defaultFormat : "localized";
        }

        #region DynamicConverterField<T>

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public override string Name => m_name;

        [CanBeNull]
        public override Type SettingsType => typeof(DynamicEnumConverterFieldSettings);

        /// <summary>
        /// Seeds a freshly created settings object with this field's default format.
        /// </summary>
        public override void InitializeNewSettings(IConverterFieldSetting settings)
        {
            if (settings is DynamicEnumConverterFieldSettings enumSettings)
            {
                enumSettings.XmlSetting.Format = m_defaultFormat;
            }
        }

        /// <summary>
        /// Ermittelt den gewünschten Value. 
        /// </summary>
        /// <param name="data">Daten für welche der Wert ermittelt werden soll</param>
        /// <param name="parameter">interne Einstellungen für das DynamicEnumConverterField</param>
        /// <returns>den gewünschten Wert als String</returns>
        /// <param name="settingsDictionary">SettingsDictionary</param>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            Enum enumVal = m_valFunc(data);
            if (enumVal == null)
            {
                return string.Empty;
            }

            EnumValueParameter enumValueParameter;
            switch (parameter)
            {
                case DynamicEnumConverterFieldSettings fieldSetting:
                    // This is the settings' own object, so ConfigureParameterDefaults later writes
                    // the defaults into that stored instance.
                    enumValueParameter = fieldSetting.XmlSetting;
                    break;

                default:
                    // Any parameter that is not FieldConverterParameters, or is null, becomes null
                    // here and yields a fresh parameter.
                    enumValueParameter = ExtractParameterFromFieldConverterParameters(parameter as FieldConverterParameters);
                    break;
            }

            // Must run before FormatEnumValue, because the dictionary indexer throws for an
            // unknown key; afterwards Format is always a valid key.
            ConfigureParameterDefaults(enumValueParameter, settingsDictionary);

            return FormatEnumValue(enumVal, enumValueParameter.Format, enumValueParameter.Culture);
        }

        /// <summary>
        /// The empty check is needed because ContainsKey throws on a null key.
        /// </summary>
        private static bool IsValidFormat([CanBeNull] string format) => !string.IsNullOrEmpty(format) && s_formatValueFunctions.ContainsKey(format);

        private static string FormatEnumValue(Enum value, string format, [CanBeNull] System.Globalization.CultureInfo culture) => s_formatValueFunctions[format].Invoke(value, format, culture);

        private void ConfigureParameterDefaults(EnumValueParameter enumValueParameter, IDictionary<string, object> settingsDictionary)
        {
            // Example: a stored Format of "foo" is overwritten with m_defaultFormat.
            if (!IsValidFormat(enumValueParameter.Format))
            {
                enumValueParameter.Format = m_defaultFormat;
            }

            // The dictionary culture is used only when no culture name is set. An unparseable name
            // leaves Culture null, which the localized function treats as the current culture.
            if (string.IsNullOrEmpty(enumValueParameter.CultureName) &&
                settingsDictionary != null &&
                settingsDictionary.TryGetValue("DefaultEnumFormatCultureName", out object cultureNameObj) &&
                cultureNameObj != null) //if its not set by the user
            {
                enumValueParameter.CultureName = cultureNameObj.ToString();
            }
        }

        private EnumValueParameter ExtractParameterFromFieldConverterParameters([CanBeNull] FieldConverterParameters parameter)
        {
            // Starts with null Format and Culture, which ConfigureParameterDefaults fills later.
            EnumValueParameter enumValueParameter = new EnumValueParameter();
            if (parameter == null)
            {
                return enumValueParameter;
            }

            // The pattern is taken as a format key; an invalid one is replaced by the default
            // later.
            if (!string.IsNullOrEmpty(parameter.Pattern))
            {
                enumValueParameter.Format = parameter.Pattern;
            }

            if (parameter.Parameters.TryGetValue("culture", out string cultureName))
            {
                enumValueParameter.CultureName = cultureName;
            }

            return enumValueParameter;
        }

        /// <summary>
        /// Beschreibung des Feldes
        /// </summary>
        public override string Description => m_description;
        #endregion

        /// <summary>
        /// Because the comparer ignores case, "G" and "g" both resolve, and the key itself is
        /// passed on as the Enum format string.
        /// </summary>
        private static Dictionary<string, Func<Enum, string, CultureInfo, string>> s_formatValueFunctions =
            new Dictionary<string, Func<Enum, string, CultureInfo, string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["localized"] = GetLocalizedValue,
                ["name"] = (e, f, c) => GetFormattedValue(e, "G", c),
                ["value"] = (e, f, c) => GetFormattedValue(e, "D", c),
                ["g"] = GetFormattedValue,
                ["d"] = GetFormattedValue,
                ["f"] = GetFormattedValue,
                ["x"] = GetFormattedValue
            };
    }
}
