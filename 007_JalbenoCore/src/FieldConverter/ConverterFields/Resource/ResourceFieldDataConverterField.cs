namespace Jalbeno.Core.FieldConverter.ConverterFields.Resource
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.FieldConverter.Converter;
    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.DataClasses;
    using Jalbeno.Framework.Aspose;
    using Jalbeno.Framework.Converter.Interfaces;

    /// <summary>
    /// Zugehörige Ressourcen
    /// </summary>
    public class ResourceFieldDataConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        ///  Liste aller Ressourcen-Einträge
        /// </summary>
        private readonly Func<T, IEnumerable<IResourceFieldData>> getEntriesFunc;

        /// <summary>
        ///  Liste aller Ressourcen-Einträge
        /// </summary>
        public ResourceFieldDataConverterField(Func<T, IEnumerable<IResourceFieldData>> getEntries)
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
        public override Type SettingsType => typeof(ResourceFieldDataConverterFieldSetting);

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
            // Two setting kinds are accepted: the stored field data setting and parameters parsed
            // from a Word field. Anything else throws.
            if (parameter is ResourceFieldDataConverterFieldSetting s)
            {
                return GetValueViaConverterFieldSetting(data, s, settingsDictionary);
            }

            if (parameter is FieldConverterParameters fcp)
            {
                var resourcefield = getEntriesFunc(data);

                // An item parameter holds type codes split by '|', for example "A|B" keeps entries
                // whose field type code is A or B. An empty item keeps all entries. The string is
                // split again for each entry.
                if (fcp.Item != string.Empty)
                {
                    // A null item is not equal to the empty string, so it reaches this split.
                    resourcefield = resourcefield.Where(n => fcp.Item.Split('|').Contains(n.ResourceFieldType.Code));
                }

                var converter = new ResourceFieldDataConverter(resourcefield);
                return ConverterTools.GetValueViaFieldConverterParameters(fcp, converter);
            }

            throw new ApplicationException("unpassende Einstellung");
        }

        /// <summary>
        /// Gibt spezifische Ressourcenfelder anhand einer Position im Resultset der gesuchten Ausgabe aus
        /// </summary>
        /// <param name="data">Daten.</param>
        /// <param name="setting">Die Einstellungen für den Converter.</param>
        /// <param name="settingsDictionary">Die Liste der Converter Einstellungen, die für den Aufruf gültig sind.</param>
        /// <returns>Value</returns>
        private string GetValueViaConverterFieldSetting(T data, ResourceFieldDataConverterFieldSetting setting, IDictionary<string, object> settingsDictionary)
        {
            var inner = setting.XmlSetting;
            // The settings dictionary is not used on this path. Without inner settings every entry
            // is output.
            IEnumerable<IResourceFieldData> items = this.getEntriesFunc(data);

            // The group filter must match the field type group name exactly, including case. Empty
            // or null means no group filtering.
            if (!string.IsNullOrEmpty(inner?.GroupFilter))
            {
                items = items.Where(ad => ad.ResourceFieldType.GroupName == inner.GroupFilter);
            }

            // Selected field type ids keep only entries of those types; none selected means no
            // type filtering.
            if (inner?.ResourceFieldTypeIds != null && inner.ResourceFieldTypeIds.Count > 0)
            {
                var typeIds = inner.ResourceFieldTypeIds.ToHashSet();
                items = items.Where(ad => typeIds.Contains(ad.ResourceFieldType.ResourceFieldTypeId));
            }

            // Count is taken after the group and type filters, so it counts only the chosen
            // entries.
            if (inner?.OutputFunction == OutputFunction.Count)
            {
                return items.Count().ToString("N0");
            }

            if (inner?.OutputFunction == OutputFunction.First)
            {
                // With no entries First and Last return an empty string before any converter is
                // built.
                if (!items.Any())
                {
                    return string.Empty;
                }
                // Unlike the container field, First and Last here mean the smallest and largest
                // data value, not the source order. For values 3, 1, 2, First gives 1 and Last
                // gives 3.
                items = new[] { items.OrderBy(a => a.DataValue).FirstOrDefault() };
            }

            if (inner?.OutputFunction == OutputFunction.Last)
            {
                if (!items.Any())
                {
                    return string.Empty;
                }

                items = new[] { items.OrderBy(a => a.DataValue).LastOrDefault() };
            }

            // Other output functions pass the filtered entries, in source order, to the converter.
            var converter = new ResourceFieldDataConverter(items);
            return ConverterTools.GetValueViaConverterFieldSetting(setting, converter);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description => Properties.Resources.ResourceFieldDataConverterField_Description;
    }
}
