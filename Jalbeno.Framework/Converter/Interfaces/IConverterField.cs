using System;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>A named field of a converter, with the type of its settings object.</summary>
    public interface IConverterField
    {
        string Name { get; }

        string Description { get; }

        /// <summary>The type of the settings object (an IConverterFieldSetting), or null.</summary>
        Type SettingsType { get; }

        Type WordSettingsType { get; }

        PreloadSection? DataToPreload { get; }

        ObsoleteAttribute Obsolete { get; set; }

        Importance SuggestionImportance { get; set; }

        /// <summary>Fills a newly created settings object with the field's defaults.</summary>
        void InitializeNewSettings(IConverterFieldSetting settings);
    }
}
