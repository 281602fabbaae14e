using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Stellt ein DynamicColorConvertField mit den methoden zur Verfügung.
    /// Erwartet dabei einen Nullable Color als Rückgabe.
    /// </summary>
    /// <typeparam name="T">Das Objekt für welches gilt.</typeparam>
    public class DynamicColorConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, Color?> m_valueFunc;


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Nullable Colors.</param>
        public DynamicColorConverterField(
            [LocalizationRequired(false)] string name,
            Func<T, Color?> valueFunc) : this(name, string.Empty, valueFunc)
        {
        }

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func mit zurückgabewert eines Nullable Colors</param>
        public DynamicColorConverterField(
            [LocalizationRequired(false)] string name,
            [LocalizationRequired] string description,
            Func<T, Color?> valueFunc)
        {
            Name = name;
            Description = description;
            m_valueFunc = valueFunc;
        }

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public sealed override string Name { get; }



        /// <summary>
        /// Settingstype des Feldes
        /// </summary>
        public override Type SettingsType => null;

        /// <summary>
        /// Erstellt anhand des Übergebenen T (=data) den Value
        /// </summary>
        /// <param name="data">Daten für welche der Wert ermittelt werden soll</param>
        /// <param name="parameter">interne Einstellungen für das DynamicColorConverterField</param>
        /// <param name="settingsDictionary">SettingsDictionary </param>
        /// <returns>Liefert die Farbe im HTML-Format.</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter,
            IDictionary<string, object> settingsDictionary)
        {
            // A null colour gives an empty string rather than a placeholder.
            var colorResult = m_valueFunc(data);

            // Only RGB is written and alpha is dropped, so a colour with R=255, G=128, B=0 becomes
            // "#FF8000".
            return colorResult == null
                ? string.Empty
                : "#"
                  + colorResult.Value.R.ToString("X2")
                  + colorResult.Value.G.ToString("X2")
                  + colorResult.Value.B.ToString("X2");
        }

        /// <summary>
        /// Beschreibung des Feldes
        /// </summary>
        public override string Description { get; }
    }
}
