using System;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Stores the settings objects of converter fields as text and reads them back.</summary>
    public interface IConverterFieldSettingsSerializerService
    {
        /// <summary>The settings of the field read from the text; a new, initialised object when the text is empty.</summary>
        IConverterFieldSetting GetSettingsObject(string settings, IConverterField field);

        /// <summary>
        /// A settings object of the type read from the text; for an empty text a new one, given to
        /// <paramref name="initializeNewSettings"/>.
        /// </summary>
        IConverterFieldSetting GetSettingsObject(string settings, Type settingsType, Action<IConverterFieldSetting> initializeNewSettings);

        string GetSettingsString(object settings, Type settingsType);
    }
}
