/*
 * Exposes an ActivityDepartmentInformation to field conversion through two fields, Note and
 * ShiftCount, and a "department." sub-converter that wraps its Department in a
 * DepartmentConverter. The lookups are built once in the static constructor and returned by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity;
[UsedImplicitly]
public class ActivityDepartmentInformationConverter : ConverterBase<ActivityDepartmentInformation>
{
    private static readonly Dictionary<string, IConverterField> FieldsLookUp;

    private static readonly Dictionary<string, Func<ActivityDepartmentInformation?, IConverter>> SubConverterLookup;

    static ActivityDepartmentInformationConverter()
    {
        // Field names come from nameof, so renaming those properties renames the fields, and
        // lookup by name ignores case. ShiftCount is formatted with "N1", one decimal place in the
        // current culture: 2.5 gives "2.5" and 1234 gives "1,234.0" under an English culture.
        FieldsLookUp = new IConverterField[]
        {
            new DynamicConverterField<ActivityDepartmentInformation?>(nameof(ActivityDepartmentInformation.Note), Resources.ActivityDepartmentInformationConverter_Note_Description,
                                                                      (data, sett, dict) => data!.Note),

            new DynamicConverterField<ActivityDepartmentInformation?>(nameof(ActivityDepartmentInformation.ShiftCount), "",
                                                                      (data, sett, dict) => data!.GetShiftCount().ToString("N1")),
        }.ToDictionary(f => f.Name, f => f,
                       StringComparer.OrdinalIgnoreCase);

        // This dictionary uses the default comparer, so the "department." key is matched
        // case-sensitively. A null information object yields a DepartmentConverter over a typed
        // null, with the cast picking the single-item constructor.
        SubConverterLookup = new Dictionary<string, Func<ActivityDepartmentInformation?, IConverter>>
        {
            { "department.", data => data == null ? new DepartmentConverter((ts_DataDepartment?)null) : new DepartmentConverter(data.Department) }
        };
    }

    public ActivityDepartmentInformationConverter(ActivityDepartmentInformation? data) : base(data)
    {
    }

    public ActivityDepartmentInformationConverter(IList<ActivityDepartmentInformation>? data) : base(data)
    {
    }

    public ActivityDepartmentInformationConverter(IEnumerable<ActivityDepartmentInformation>? data) : base(data)
    {
    }

    public override string FieldNamePrefix => "DepartmentInformation.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookUp;

    public override Dictionary<string, Func<ActivityDepartmentInformation?, IConverter>> SubConverter => SubConverterLookup;
}
