/*
 * Renders one contract field, picked by its type code, as text for the document field "Details".
 * GetValue takes either its own settings object or raw field converter parameters, which it turns
 * into settings, and reads the type code from the inner Item setting. If the contract has a field
 * with that code, ConverterTools formats it. If it has none, the contract type's field definitions
 * decide the fallback: a Boolean type yields the formatted value false, and any other case yields
 * an empty string.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Aspose;
    using Jalbeno.Framework.Converter.Interfaces;

    public class ContractFieldConverterField : ConverterFieldBase<ContractConverterModel>
    {
        /// <summary>
        /// Pro Converter/Field Id sollte es hier einen Converter geben.
        /// Field Id, Converter
        /// </summary>
        private static readonly DynamicNumberConverterField<int> IntegerField = new(string.Empty, i => i, "0");

        private static readonly DynamicNumberConverterField<double> DoubleField = new(string.Empty, d => d, "N2");
        /// <summary>
        /// Bool field with an empty name and an identity selector; only the fallback path uses it,
        /// to render false for a Boolean type with no stored value.
        /// </summary>
        private static readonly DynamicBoolConverterField<bool> BoolField = new(string.Empty, d => d);

        private static readonly DynamicDateTimeConverterField<DateTime> DateTimeField = new(string.Empty, d => d);

        /// <summary>
        /// Name des Parameters im Aspose.Word Dokument.
        /// </summary>
        public override string Name => "Details";



        /// <summary>
        /// Die Word-Converter Einstellung
        /// </summary>
        public override Type WordSettingsType => typeof(ContractFieldWordConverterFieldSettings);

        /// <summary>
        /// Gibt alle Converter Settings der Instanz zurück.
        /// </summary>
        public override Type SettingsType => typeof(ContractFieldConverterFieldSettings);

        /// <summary>
        /// Die Funktion für die Ausgabe der Daten.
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
        public override string GetValue(ContractConverterModel data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var setting = parameter as ContractFieldConverterFieldSettings;
            // Raw field converter parameters are turned into settings by reading their separator
            // and their "Item" entry.
            if (parameter is FieldConverterParameters fcp)
            {
                setting = new ContractFieldConverterFieldSettings(fcp);
            }
            // Any other kind of setting gives an empty result instead of an exception.
            if (setting == null)
            {
                return string.Empty;
            }

            // Without a type code there is nothing to look up.
            if (string.IsNullOrEmpty(setting.XmlSettings.Item))
            {
                return string.Empty;
            }

            // The first contract field whose type code equals Item, ignoring case, is used. For
            // example, Item "abc" matches code "ABC", and any later field with the same code is
            // ignored.
            var field = data.Data.ContractFields.FirstOrDefault(cf => string.Equals(cf.ContractFieldType.Code, setting.XmlSettings.Item, StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                // The contract holds no value for this type, so the contract type decides what to
                // show.
                return GetDefaultFieldTypeValue(data.Data, parameter, settingsDictionary, setting);
            }

            // The original parameter is passed here, not the settings built from it, together with
            // the settings dictionary.
            return ConverterTools.GetFieldValue(parameter, settingsDictionary, field.AsFieldData());
        }

        private static string GetDefaultFieldTypeValue(ts_DataContract data, IConverterFieldSetting parameter, [CanBeNull] IDictionary<string, object> settingsDictionary, ContractFieldConverterFieldSettings setting)
        {
            // Looks the code up among the field types defined for the contract type, using
            // ordinal, case-sensitive equality.
            var dummyType = data.ContractType.ContractFieldTypes.FirstOrDefault(cf => cf.ContractFieldType.Code == setting.XmlSettings.Item)?.ContractFieldType;

            // Only Boolean field types get a fallback: the missing value is shown as false,
            // formatted with the caller's parameter.
            if (dummyType != null && dummyType.DataType == DataClasses.FieldDataType.Boolean)
            {
                return BoolField.GetValue(false, parameter, settingsDictionary);
            }

            // Unknown and non-Boolean field types yield empty text.
            return string.Empty;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description { get { return Properties.Resources.ContractFieldConverterField_Description; } }
    }
}
