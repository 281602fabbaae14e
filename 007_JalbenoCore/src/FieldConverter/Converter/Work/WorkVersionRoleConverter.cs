/*
 * Describes a work version role as a fixed set of named, formatted fields for the shared converter
 * base: the name and description as text, the count with two decimals, the star-role flag, and the
 * qualifications as a nested list. The field table is static, so every instance shares it and it
 * is built once. For the qualifications list, each role's qualifications are passed to a
 * QualificationConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter.Converter.Work;

public class WorkVersionRoleConverter : ConverterBase<ts_DataWorkVersionRole>
{
    #region Fields and Properties

    /// <summary>
    /// Keys ignore case, so "name" and "Name" find the same field, and two field names that differ
    /// only in case would make ToDictionary throw. For the qualifications list, an empty filter
    /// keeps every qualification; otherwise a qualification is kept only when its ShortName is
    /// non-empty and appears in the filter.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsDictionary = new IConverterField[]
    {
        new DynamicStringConverterField<ts_DataWorkVersionRole>(nameof(ts_DataWorkVersionRole.Name), Resources.WorkVersionRoleConverter_Name, p => p.Name),
        new DynamicStringConverterField<ts_DataWorkVersionRole>(nameof(ts_DataWorkVersionRole.Description), Resources.WorkVersionRoleConverter_Description, p => p.Description),
        new DynamicNumberConverterField<ts_DataWorkVersionRole>(nameof(ts_DataWorkVersionRole.Count), Resources.WorkVersionRoleConverter_Count, p => p.Count, "N2"),
        new DynamicBoolConverterField<ts_DataWorkVersionRole>(nameof(ts_DataWorkVersionRole.IsStarRole), Resources.WorkVersionRoleConverter_IsStarRole, p => p.IsStarRole),
        new DynamicListConverterField<ts_DataWorkVersionRole, ts_DataQualification, QualificationConverter>(nameof(ts_DataWorkVersionRole.Qualifications), Resources.WorkVersionRoleConverter_Qualifications, p => p.Qualifications.Select(n => n.Qualification), GetQualificationConverterFunction, (data, filter) => filter.Length == 0 || (!string.IsNullOrEmpty(data.ShortName) && filter.Contains(data.ShortName))),
    }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

    #endregion

    #region Functions

    /// <summary>
    /// With a role, the qualifications are copied into a list for the nested converter. Without a
    /// role, the converter is built through its single-item constructor with null.
    /// </summary>
    private static IConverter GetQualificationConverterFunction(ts_DataWorkVersionRole data, IEnumerable<ts_DataQualification> qualifications)
    {
        return data != null
            ? new QualificationConverter(qualifications.ToList())
            : (IConverter)new QualificationConverter((ts_DataQualification)null);
    }

    #endregion

    #region Construction

    public WorkVersionRoleConverter(ts_DataWorkVersionRole data) : base(data)
    {
    }

    public WorkVersionRoleConverter(IList<ts_DataWorkVersionRole> data) : base(data)
    {
    }

    public WorkVersionRoleConverter(IEnumerable<ts_DataWorkVersionRole> data) : base(data)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Field names for this converter are looked up under this prefix.
    /// </summary>
    public override string FieldNamePrefix => "roles.";

    public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

    #endregion
}
