using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>The settings of one use of a converter field (format, list parts, inner settings).</summary>
    public interface IConverterFieldSetting
    {
        /// <summary>The field-specific inner settings object.</summary>
        object Settings { get; set; }

        string Pattern { get; set; }

        /// <summary>The separator between the items of a list field.</summary>
        string Seperator { get; set; }

        List<ConverterFieldContentSetting> ListSettings { get; set; }

        bool IsListSetting { get; }

        bool HasInnerSettings { get; }

        IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0);

        IConverterField FindField(string fieldName);

        /// <summary>Fills in defaults after construction or loading.</summary>
        void Configure();
    }
}
