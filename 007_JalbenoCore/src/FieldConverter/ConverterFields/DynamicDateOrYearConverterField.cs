using System;
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Stellt ein DynamicDateOrYearConverterField mit den methoden zur Verfügung.
    /// Erwartet dabei ein DateOrYear Objekt als Rückgabe.
    /// </summary>
    /// <typeparam name="T">das Objekt für welches gilt</typeparam>
    public class DynamicDateOrYearConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, DateOrYear> m_valFunc;
        private readonly string m_name;
        private readonly string m_description;
        /// <summary>
        /// The default format is handed to the inner date field; it is never applied to year
        /// values.
        /// </summary>
        private string m_defaultDateFormat;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines DateOrYears</param>
        [UsedImplicitly]
        public DynamicDateOrYearConverterField([LocalizationRequired(false)] string name,
            Func<T, DateOrYear> valueFunc) : this(name, string.Empty, valueFunc, "d")
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines DateOrYears</param>
        /// <param name="defaultDateFormat">Das Default Datum-Format des Feldes</param>
        public DynamicDateOrYearConverterField([LocalizationRequired(false)] [NotNull] string name,
            [LocalizationRequired] string description, Func<T, DateOrYear> valueFunc,
            [LocalizationRequired(false)] string defaultDateFormat = "d")
        {
            m_valFunc = valueFunc;
            m_name = name;
            m_description = description;
            m_defaultDateFormat = defaultDateFormat;
        }

        #region DynamicConverterField<T>

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public override string Name => m_name;

        /// <summary>
        /// Both branches receive the same date settings, including year values, which the number
        /// field formats instead.
        /// </summary>
        public override Type SettingsType => typeof(DynamicDateTimeConverterFieldSetting);

        /// <summary>
        /// Ermittelt je nach übergebenen Objekt einen unterschiedlichen Wert. Ist dieser ein Datum, wird das
        /// DynamicDateTimeConverterField verwendet ansonsten das DynamicNumberConverterField.
        /// </summary>
        /// <param name="data">Daten für welche der Wert ermittelt werden soll</param>
        /// <param name="parameter">interne Einstellungen für das DynamicConverterField</param>
        /// <param name="settingsDictionary">Settings Dictionary</param>
        /// <returns>String mit dem Wert</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var dateOrYear = m_valFunc(data);
            if (dateOrYear == null)
            {
                return string.Empty;
            }

            // A value that is neither year nor date leaves this null, and the method returns an
            // empty string.
            IConverterField<DateOrYear> converterField = null;
            if (dateOrYear.IsYear)
            {
                // The fixed "0" pattern prints the year as a plain integer, for example 2024.
                converterField = new DynamicNumberConverterField<DateOrYear>(string.Empty,
                    dateOrYear => dateOrYear.Year, "0");
            }
            else if (dateOrYear.IsDate)
            {
                converterField = new DynamicDateTimeConverterField<DateOrYear>(string.Empty, string.Empty,
                    dateOrYear => dateOrYear.Date, m_defaultDateFormat);
            }

            return converterField == null ? string.Empty : converterField.GetValue(dateOrYear, parameter, settingsDictionary);
        }

        /// <summary>
        /// Beschreibung des Feldes.
        /// </summary>
        public override string Description => m_description;
        #endregion


    }
}
