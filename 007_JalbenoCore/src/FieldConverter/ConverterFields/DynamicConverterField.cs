using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Called with a function to get the value
    /// </summary>
    /// <typeparam name="T">Object</typeparam>
    public class DynamicConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Every constructor funnels into this three-argument form. The shorter delegate overloads
        /// wrap their function and ignore the settings dictionary.
        /// </summary>
        private readonly Func<T, IConverterFieldSetting, IDictionary<string, object>, string> m_valueFunc;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func für den Wert</param>
        /// <param name="settingsType">Settings Type</param>
        public DynamicConverterField(
            [Localizable(false)] string name,
            [Localizable(true)] string description,
            Func<T, IConverterFieldSetting, IDictionary<string, object>, string> valueFunc,
            [CanBeNull] Type settingsType = null)
        {
            Name = name;
            Description = description;
            // A null settings type is allowed and means the field offers no settings.
            SettingsType = settingsType;
            m_valueFunc = valueFunc;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="description">Beschreibung des Feldes</param>
        /// <param name="valueFunc">Func für den Wert</param>
        /// <param name="settingsType">Settings Type</param>
        public DynamicConverterField(
            [Localizable(false)] string name,
            [Localizable(true)] string description,
            Func<T, IConverterFieldSetting, string> valueFunc,
            Type settingsType = null) : this(name, description, (data, para, settDict) =>
            valueFunc.Invoke(data, para), settingsType)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func für den Wert</param>
        /// <param name="settingsType">SettingsType für dieses Feld</param>
        public DynamicConverterField([Localizable(false)] string name,
            Func<T, IConverterFieldSetting, string> valueFunc,
            [CanBeNull] Type settingsType) : this(name, string.Empty, valueFunc, settingsType)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Feldes</param>
        /// <param name="valueFunc">Func für den Wert</param>
        public DynamicConverterField([Localizable(false)] string name,
            Func<T, IConverterFieldSetting, string> valueFunc) : this(name, string.Empty, valueFunc)
        {
        }

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public override string Name { get; }

        /// <summary>
        /// Beschreibung des Feldes
        /// </summary>
        public override string Description { get; }


        /// <summary>
        /// Settings Type
        /// </summary>
        [CanBeNull]
        public override Type SettingsType { get; }

        /// <summary>
        /// Gibt den Wert anhand des übergebenen Objekts(SolutionDocument, Condition, usw.) und der
        /// übergebenen Einstellungen zurück.
        /// </summary>		
        /// <param name="data">Objekt</param>
        /// <param name="parameter">Die Einstellungen als FieldConverterParameters</param>
        /// <param name="settingsDictionary">settingsDictionary</param>
        public override string GetValue(T data, IConverterFieldSetting parameter,
            IDictionary<string, object> settingsDictionary) => m_valueFunc(data, parameter, settingsDictionary);
    }
}
