/*
 * Exposes an audition field type to field conversion through four string fields, code, name, note
 * and groupName, each reading the property of the same name. The lookup is static, keyed
 * case-insensitively and shared by all instances; the class overrides no sub-converter lookup.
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
public class AuditionFieldTypeConverter : ConverterBase<ts_DataAuditionFieldType>
{
    /// <summary>
    /// Because keys are compared without regard to case, "Code", "CODE" and "code" all find the
    /// same field; each field has an empty description.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup
        = new List<IConverterField>
        {
            new DynamicStringConverterField<ts_DataAuditionFieldType>("code",
                                                                      string.Empty,
                                                                      data => data.Code),

            new DynamicStringConverterField<ts_DataAuditionFieldType>("name",
                                                                      string.Empty,
                                                                      data => data.Name),

            new DynamicStringConverterField<ts_DataAuditionFieldType>("note",
                                                                      string.Empty,
                                                                      data => data.Note),

            new DynamicStringConverterField<ts_DataAuditionFieldType>("groupName",
                                                                      string.Empty,
                                                                      data => data.GroupName)
        }.ToDictionary(a => a.Name,
                       a => a,
                       StringComparer.OrdinalIgnoreCase);



    /// <summary>
    /// The single-item, list and sequence constructors all pass their possibly null input straight
    /// to the base class.
    /// </summary>
    public AuditionFieldTypeConverter(ts_DataAuditionFieldType? data) : base(data)
    {
    }

    public AuditionFieldTypeConverter(IList<ts_DataAuditionFieldType>? data) : base(data)
    {
    }

    public AuditionFieldTypeConverter(IEnumerable<ts_DataAuditionFieldType>? data) : base(data)
    {
    }


    public override string FieldNamePrefix => "AuditionFieldType.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
}
