/*
 * Exposes audition field data to field conversion through three string fields and a "FieldType."
 * sub-converter over the data's AuditionFieldType. Both lookups are static, keyed
 * case-insensitively and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Audition;
[UsedImplicitly]
public class AuditionFieldDataConverter : ConverterBase<IAuditionFieldData>
{
    /// <summary>
    /// DateValue yields null when DataValue is not a DateTime; otherwise it formats the value with
    /// "d", the culture's short date pattern.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup
        = new List<IConverterField>
        {
            new DynamicStringConverterField<IAuditionFieldData>("Value",
                                                                string.Empty,
                                                                data => data.DisplayText),

            new DynamicDateTimeConverterField<IAuditionFieldData>("DateValue",
                                                                  string.Empty,
                                                                  data => (data.DataValue as DateTime?), "d"),

            new DynamicStringConverterField<IAuditionFieldData>("mergedValue",
                                                                string.Empty,
                                                                GetMergedValue),
        }.ToDictionary(a => a.Name,
                       a => a,
                       StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Only ts_DataAuditionFieldData instances produce merged text, built with an AuditionConverter
    /// over their own Audition. Any other IAuditionFieldData makes the as-cast null, so the method
    /// returns null.
    /// </summary>
    private static string GetMergedValue(IAuditionFieldData arg)
    {
        return (arg as ts_DataAuditionFieldData)?.GetMergedText(new AuditionConverter(((ts_DataAuditionFieldData)arg).Audition));
    }

    /// <summary>
    /// Matching on the "FieldType." key ignores case, so "fieldtype." finds it too.
    /// </summary>
    private static readonly Dictionary<string, Func<IAuditionFieldData, IConverter>> SubConverterLookup
        = new(StringComparer.OrdinalIgnoreCase)
        {
            ["FieldType."] = GetCategoryConverter,
        };


    public AuditionFieldDataConverter(IAuditionFieldData? data) : base(data)
    {
    }

    public AuditionFieldDataConverter(IList<IAuditionFieldData>? data) : base(data)
    {
    }

    public AuditionFieldDataConverter(IEnumerable<IAuditionFieldData>? data) : base(data)
    {
    }

    /// <summary>
    /// A null data item still yields a converter, one that wraps a null field type.
    /// </summary>
    private static IConverter GetCategoryConverter(IAuditionFieldData? data)
    {
        return new AuditionFieldTypeConverter(data?.AuditionFieldType);
    }


    public override string FieldNamePrefix => "FieldData.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    public override Dictionary<string, Func<IAuditionFieldData, IConverter>> SubConverter => SubConverterLookup;
}
