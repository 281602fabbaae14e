using System;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.XMLSchemata;

namespace Jalbeno.Core.FieldConverter.Tools {
    /// <summary>Stores converter field settings as XML text and reads them back.</summary>
    public class ConverterFieldSettingsSerializer : IConverterFieldSettingsSerializerService {
        private readonly XmlSerializerService m_xmlSerializerService;

        public ConverterFieldSettingsSerializer(XmlSerializerService xmlSerializerService) {
            m_xmlSerializerService = xmlSerializerService ?? throw new ArgumentNullException(nameof(xmlSerializerService));
        }

        /// <summary>Null when the field has no settings type.</summary>
        public IConverterFieldSetting GetSettingsObject(string settings, IConverterField field) {
            return field?.SettingsType == null ? null : GetSettingsObject(settings, field.SettingsType, field.InitializeNewSettings);
        }

        /// <summary>
        /// Text that is empty or is no XML of <paramref name="settingsType"/> gives a new settings object with the
        /// field's defaults; either way Configure fills in what is still missing.
        /// </summary>
        public IConverterFieldSetting GetSettingsObject(string settings, Type settingsType, Action<IConverterFieldSetting> initializeNewSettings) {
            if (settingsType == null) return null;
            IConverterFieldSetting result = null;
            if (!string.IsNullOrWhiteSpace(settings)) {
                try {
                    result = m_xmlSerializerService.Deserialize(settings, settingsType) as IConverterFieldSetting;
                } catch (InvalidOperationException) {
                    result = null;
                }
            }
            if (result == null) {
                if (settingsType.IsAbstract || settingsType.GetConstructor(Type.EmptyTypes) == null) return null;
                result = Activator.CreateInstance(settingsType) as IConverterFieldSetting;
                if (result == null) return null;
                initializeNewSettings?.Invoke(result);
            }
            result.Configure();
            return result;
        }

        public string GetSettingsString(object settings, Type settingsType) {
            return settings == null ? string.Empty : m_xmlSerializerService.Serialize(settings, settingsType ?? settings.GetType());
        }
    }
}
