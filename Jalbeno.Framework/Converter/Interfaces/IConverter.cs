using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Reads field values out of a list of data records, one record at a time: MoveNext steps to
    /// the next record, GetValue reads a field of the current record by name. Names with a dotted
    /// prefix are passed to child converters.
    /// </summary>
    public interface IConverter
    {
        string FieldNamePrefix { get; }

        Dictionary<string, IConverterField> Fields { get; }

        IDictionary<string, object> SettingsDictionary { get; set; }

        /// <summary>The current record, or null before the first MoveNext.</summary>
        object CurrentData { get; }

        PreloadSection? DataToPreload { get; }

        ObsoleteAttribute Obsolete { get; set; }

        Importance SuggestionImportance { get; set; }

        /// <summary>Field suggestions list only this converter's key, not its fields.</summary>
        bool SuggestKeyOnly { get; set; }

        /// <summary>Replaces the field tokens of a text template with the current record's values.</summary>
        string EvaluateString(string formatString);

        IEnumerable<string> GetEvaluateStringIterator(string formatString);

        bool GetValue(string fieldName, out string fieldValue, string pattern);

        bool GetValue(string fieldName, out string fieldValue, string pattern, object parameters);

        bool GetImageStream(string fieldName, out Stream imageStream, string pattern, object parameters, IConverterContext converterContext);

        IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0);

        bool MoveNext();

        void Reset();

        Type GetConditionType(string fieldname);

        IConverterField FindField(string fieldName);

        IConverter GetChildConverter(string converterId);

        IDictionary<string, Func<IConverter>> GetChildConverter();
    }
}
