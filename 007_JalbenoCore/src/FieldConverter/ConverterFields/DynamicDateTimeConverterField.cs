using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Stellt ein DynamicDateTimeConverterField mit den methoden zur Verfügung.
    /// Erwartet dabei ein Nullable DateTime als Rückgabe.
    /// </summary>
    /// <typeparam name="T">Das Object für welches gilt.</typeparam>
    public class DynamicDateTimeConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, DateTime?> m_valFunc;
        private readonly string m_name;
        private readonly string m_description;
        private readonly string m_defaultFormat;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Nullable DateTimes.</param>
        public DynamicDateTimeConverterField(
            [LocalizationRequired(false)] string name,
            Func<T, DateTime?> valueFunc) : this(name, string.Empty, valueFunc, "d")
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Nullable DateTimes.</param>
        /// <param name="defaultFormat">Das Default Datum-Format des Feldes</param>
        public DynamicDateTimeConverterField(
            [LocalizationRequired(false)] [NotNull] string name,
            [LocalizationRequired] string description,
            Func<T, DateTime?> valueFunc, [LocalizationRequired(false)] string defaultFormat = "d")
        {
            m_valFunc = valueFunc;
            m_name = name;
            m_description = description;
            m_defaultFormat = defaultFormat;
        }

        #region DynamicConverterField<T>

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public override string Name => m_name;

        /// <summary>
        /// Beschreibung des Feldes
        /// </summary>
        public override string Description => m_description;

        /// <summary>
        /// Gibt den SettingsType des Feldes zurück.
        /// </summary>
        public override Type SettingsType => typeof(DynamicDateTimeConverterFieldSetting);

        /// <summary>
        /// Gibt den SettingsType der von Word unterstützt wird zurück.
        /// </summary>
        public override Type WordSettingsType => SettingsType;

        /// <inheritdoc/>
        public override void InitializeNewSettings(IConverterFieldSetting settings)
        {
            if (settings is DynamicDateTimeConverterFieldSetting dtSettings)
            {
                // New settings start with the field's default format, so a freshly added field
                // shows that format and not an empty one.
                dtSettings.XmlSetting.DateTimeFormat = m_defaultFormat;
            }
        }

        /// <summary>
        /// Ermittelt den gewünschten Value. Bevor der Value ermittelt wird, werden die übergebenen
        /// einstellungen angepast.
        /// </summary>
        /// <param name="data">Daten für welche der Wert ermittelt werden soll</param>
        /// <param name="parameter">interne Einstellungen für das DynamicDateTimeConverterField</param>
        /// <returns>den gewünschten Wert als String</returns>
        /// <param name="settingsDictionary">SettingsDictionary</param>
        public override string GetValue(T data, IConverterFieldSetting parameter,
            IDictionary<string, object> settingsDictionary)
        {
            DateTimePostponementParameters postponeParameters = null;
            DynamicDateTimeConverterFieldSetting setting;
            switch (parameter)
            {
                case DynamicDateTimeConverterFieldSetting dtSettings:
                    setting = dtSettings;
                    // Alte Daten konvertieren:
                    setting.Culture = setting.XmlSetting.Culture;
                    break;
                default:
                    setting = new DynamicDateTimeConverterFieldSetting();
                    if (parameter is FieldConverterParameters fcParams)
                    {
                        // With plain field parameters, a fresh setting is built. The pattern and
                        // culture come from the field code, and an unreadable culture falls back
                        // to the current culture.
                        setting.Pattern = fcParams.Pattern;

                        postponeParameters = DateTimePostponementParameters.ExtractFromFieldParameters(fcParams);
                        var cult = CultureInfo.CurrentCulture;
                        if (fcParams.Parameters.TryGetValue("culture", out var cultValue))
                        {
                            try
                            {
                                cult = new CultureInfo(cultValue);
                            }
                            catch
                            {
                                // nothing
                            }
                        }

                        setting.Culture = cult;
                    }

                    break;
            }

            var innerSetting = setting.XmlSetting;
            var dateOrYear = m_valFunc(data);
            if (dateOrYear == null)
            {
                return string.Empty;
            }

            // Postponement is applied before formatting and only on the field-parameter path;
            // stored settings never set it.
            if (postponeParameters != null)
            {
                dateOrYear = postponeParameters.ApplyToDateTime(dateOrYear.Value);
            }

            // An empty stored format falls back to the constructor default, which is "d" unless
            // one was given.
            var format = string.IsNullOrEmpty(innerSetting.DateTimeFormat)
                ? m_defaultFormat
                : innerSetting.DateTimeFormat;

            // Calendar-week keywords are compared ignoring case and take precedence over .NET
            // format strings.
            if (format.EqualsAnyIC("KW", "CW"))
            {
                var kw = dateOrYear.Value.GetKWfromDate();
                // The year is the calendar-week year, not the date's year, so early January can
                // yield the previous year.
                var yearKw = GetYearByKw(dateOrYear.Value, true);
                return $"{kw} {yearKw}";
            }

            if (format.EqualsAnyIC("KW.", "CW."))
            {
                var kw = dateOrYear.Value.GetKWfromDate();
                var yearKw = GetYearByKw(dateOrYear.Value, true);
                return $"{kw}. {yearKw}";
            }

            if (format.EqualsAnyIC("KWNO", "CWNO"))
            {
                var kw = dateOrYear.Value.GetKWfromDate();
                return $"{kw}";
            }

            if (format.EqualsAnyIC("KWNO2", "CWNO2"))
            {
                var kw = dateOrYear.Value.GetKWfromDate();
                // This pads the week number to two digits, for example 3 becomes "03".
                return $"{kw:00}";
            }

            if (format.EqualsAnyIC("KWYY", "CWYY"))
            {
                return GetYearByKw(dateOrYear.Value, false);
            }

            if (format.EqualsAnyIC("KWYYYY", "CWYYYY"))
            {
                return GetYearByKw(dateOrYear.Value, true);
            }

            // The "mmm" token prints minutes only when they are nonzero. At 14:00, "HH:mmm"
            // becomes "HH" and renders as "14". At 14:05 the token becomes the literal "05".
            if (format.Contains("mmm"))
            {
                if (dateOrYear.Value.Minute == 0)
                {
                    format = format.Replace(":mmm", string.Empty);
                    format = format.Replace(".mmm", string.Empty);
                    format = format.Replace("mmm", string.Empty);
                    if (format.Length == 0)
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    format = format.Replace("mmm", dateOrYear.Value.ToString("mm", setting.Culture));
                }

                // A single remaining character would be read as a standard format, so "%" forces
                // it to be treated as a custom specifier, for example "%H".
                if (format.Length == 1)
                {
                    format = "%" + format;
                }
            }

            return dateOrYear.Value.ToString(format, setting.Culture);
        }

        /// <summary>
        /// Extrahiert den Jahreswert anhand des übergebenen Datums
        /// </summary>
        /// <param name="dateTime">Datum</param>
        /// <param name="longFormat">Bestimmt das Format der rückgabe</param>
        /// <returns>jahreswert</returns>
        private static string GetYearByKw(DateTime dateTime, bool longFormat)
        {
            var resultForYear = new DateTime(dateTime.GetYearFromDateByKW(), 1, 1);
            // The year is formatted with the current culture, since no culture is passed here.
            return resultForYear.ToString(longFormat ? "yyyy" : "yy");
        }
        #endregion
    }
}
