namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.FieldConverter.Converter;
    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Framework.Converter.Interfaces;

    /// <summary>
    /// Zugehörige Ressourcen
    /// </summary>
    public class ResourceContainerContentConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        ///  Liste aller Ressourcen-Einträge
        /// </summary>
        private readonly Func<T, IEnumerable<ts_DataResource>> getEntriesFunc;

        /// <summary>
        ///  Liste aller Ressourcen-Einträge
        /// </summary>
        public ResourceContainerContentConverterField(Func<T, IEnumerable<ts_DataResource>> getEntries)
        {
            this.getEntriesFunc = getEntries;
        }

        /// <summary>
        ///  Name des Parameters im Aspose.Word Dokument.
        /// </summary>
        public override string Name => "Fields";

        /// <summary>
        ///  Gibt alle Converter Settings der Instanz zurück.
        /// </summary>
        public override Type SettingsType => typeof(ResourceContainerContentConverterFieldSetting);

        /// <summary>
        ///  Die Funktion für die Ausgabe der Daten.
        /// </summary>
        /// <param name="data">
        /// Dispositionsdaten.
        /// </param>
        /// <param name="parameter">
        /// Converter Einstellungen.
        /// </param>
        /// <param name="settingsDictionary">
        /// Dictionary aller Einstellungen.
        /// </param>
        /// <returns>
        /// Rückgabewert der Converter Funktion.
        /// </returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Only the container setting type is accepted here; any other setting object,
            // including field converter parameters, ends in the exception below.
            if (parameter is ResourceContainerContentConverterFieldSetting s)
            {
                return this.GetValueViaConverterFieldSetting(data, s, settingsDictionary);
            }

            throw new ApplicationException("unpassende Einstellung");
        }

        /// <summary>
        /// Gibt spezifische Ressourcen anhand einer Position im Resultset der gesuchten Ausgabe aus
        /// </summary>
        /// <param name="o">Daten.</param>
        /// <param name="setting">Die Einstellungen für den Converter.</param>
        /// <param name="settingsDictionary">Die Liste der Converter Einstellungen, die für den Aufruf gültig sind.</param>
        /// <returns>Value</returns>
        private string GetValueViaConverterFieldSetting(T o, ResourceContainerContentConverterFieldSetting setting, IDictionary<string, object> settingsDictionary)
        {
            // The settings dictionary is not used on this path; only the inner list setting and
            // the entry function drive the output. Without inner settings every entry is output.
            var inner = setting.XmlSetting;

            IEnumerable<ts_DataResource> items = this.getEntriesFunc(o);
            // Count ignores formats and separators and returns the plain number of entries,
            // grouped by the current culture, for example 1234 becomes "1,234" with an English
            // culture.
            if (inner?.OutputFunction == OutputFunction.Count)
            {
                return items.Count().ToString("N0");
            }

            if (inner?.OutputFunction == OutputFunction.First)
            {
                // First and Last return an empty string for no entries, so the converter is never
                // built around a null element.
                if (!items.Any())
                {
                    return string.Empty;
                }

                // First and Last keep the order the entry function supplies; nothing is sorted
                // here. The enumerable may be enumerated again by Any and FirstOrDefault.
                items = new[] { items.FirstOrDefault() };
            }

            if (inner?.OutputFunction == OutputFunction.Last)
            {
                if (!items.Any())
                {
                    return string.Empty;
                }

                items = new[] { items.LastOrDefault() };
            }

            // Any other output function passes every entry to the converter, which applies the
            // list settings and separator.
            var converter = new ResourceConverter(items);
            return ConverterTools.GetValueViaConverterFieldSetting(setting, converter);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => Properties.Resources.ResourceContainerContentConverterField_Description;
    }
}
