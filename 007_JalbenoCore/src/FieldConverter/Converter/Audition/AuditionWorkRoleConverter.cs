/*
 * Exposes an audition work-role link to field conversion. Four fields read its category, its first
 * composer's full name, its note and its rating. Three sub-converters reach the linked role,
 * audition and work version through their own converters. The lookups are static and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Audition;
/// <summary>
/// Converter for <see cref="ts_DataAudition_WorkRoles"/>
/// </summary>
[UsedImplicitly]
public class AuditionWorkRoleConverter : ConverterBase<ts_DataAudition_WorkRoles>
{
    /// <summary>
    /// Unlike the field lookup, this dictionary uses the default comparer, so the "role.",
    /// "audition." and "workVersion." keys match case-sensitively.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataAudition_WorkRoles, IConverter>> SubConverterDic
        = new()
        {
            { "role.", GetWorkRoleConverter },
            { "audition.", GetAuditionsConverter },
            { "workVersion.", GetWorkVersionConverter }
        };

    /// <summary>
    /// Rating is cast to double? for the number field and shown with "N2"; for example, 4 becomes
    /// "4.00" in an English culture. ComposerName goes through FirstComposer, and Category goes
    /// through the enum field type.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsDictionary
        = new IConverterField[]
        {
            new DynamicEnumConverterField<ts_DataAudition_WorkRoles>("Category",
                                                                     string.Empty,
                                                                     workRole => workRole.Category),
            new DynamicStringConverterField<ts_DataAudition_WorkRoles>("ComposerName",
                                                                       string.Empty,
                                                                       workRole => workRole.FirstComposer.Fullname),
            new DynamicStringConverterField<ts_DataAudition_WorkRoles>("Note",
                                                                       string.Empty,
                                                                       workRole => workRole.Note),
            new DynamicNumberConverterField<ts_DataAudition_WorkRoles>("Rating",
                                                                       string.Empty,
                                                                       workRole => (double?)workRole.Rating, "N2"),
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

    private static IConverter GetWorkRoleConverter(ts_DataAudition_WorkRoles? workRole)
    {
        // Each sub-converter factory answers null input with a converter over a typed null, the
        // cast selecting the single-item constructor, instead of reading properties of the link.
        if (workRole == null)
        {
            return new global::Jalbeno.Core.FieldConverter.Converter.Work.WorkVersionRoleConverter((ts_DataWorkVersionRole?)null);
        }

        return new global::Jalbeno.Core.FieldConverter.Converter.Work.WorkVersionRoleConverter(workRole.WorkRole);
    }

    private static IConverter GetWorkVersionConverter(ts_DataAudition_WorkRoles? arg)
    {
        if (arg == default) return new WorkVersionConverter((ts_DataWorkVersion?)null);

        return new WorkVersionConverter(arg.Work);
    }

    private static IConverter GetAuditionsConverter(ts_DataAudition_WorkRoles? arg)
    {
        if (arg == default) return new AuditionConverter((ts_DataAudition?)null);

        return new AuditionConverter(arg.Audition);
    }

    /// <summary>
    /// The three constructors accept one link, a list or a sequence, each possibly null, and pass
    /// it to the base class unchanged.
    /// </summary>
    public AuditionWorkRoleConverter(ts_DataAudition_WorkRoles? data) : base(data) { }
    public AuditionWorkRoleConverter(IList<ts_DataAudition_WorkRoles>? data) : base(data) { }
    public AuditionWorkRoleConverter(IEnumerable<ts_DataAudition_WorkRoles>? data) : base(data) { }

    public override string FieldNamePrefix => "auditionrole.";
    public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

    public override Dictionary<string, Func<ts_DataAudition_WorkRoles, IConverter>> SubConverter
        => SubConverterDic;
}
