/*
 * Turns project task types into three fields: name, description and milestone flag. Its "type."
 * prefix matches the key ProjectTaskConverter uses to reach a task's type. It overrides no
 * SubConverter, so a type exposes no further related records. Its field table is built once as a
 * static dictionary and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Project;

public class ProjectTaskTypeConverter : ConverterBase<ts_DataProjectTaskType>
{
    #region Fields

    /// <summary>
    /// Field names match ignoring case; ToDictionary throws on a duplicate name.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicStringConverterField<ts_DataProjectTaskType>(
                "name",
                Resources.ProjectTaskTypeConverter_Name,
                ptt => ptt.Name
            ),
            new DynamicStringConverterField<ts_DataProjectTaskType>(
                "description",
                Resources.ProjectTaskTypeConverter_Description,
                ptt => ptt.Description
            ),
            new DynamicBoolConverterField<ts_DataProjectTaskType>(
                "ismilestone",
                Resources.ProjectTaskTypeConverter_IsMileStone,
                ptt => ptt.IsMileStone
            )
        }
        .ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    #endregion

    #region Constructors

    public ProjectTaskTypeConverter([CanBeNull] ts_DataProjectTaskType data) : base(data) { }

    public ProjectTaskTypeConverter([CanBeNull] IList<ts_DataProjectTaskType> data) : base(data) { }

    public ProjectTaskTypeConverter([CanBeNull] IEnumerable<ts_DataProjectTaskType> data) : base(data) { }

    #endregion

    #region Overrides of ConverterBase

    /// <summary>
    /// Matches the "type." key under which ProjectTaskConverter exposes this converter.
    /// </summary>
    public override string FieldNamePrefix
    {
        get { return "type."; }
    }

    /// <summary>
    /// Returns the shared static table directly, with no per-instance copy, unlike
    /// ProjectTaskConverter.Fields.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields
    {
        get { return FieldsLookup; }
    }

    #endregion
}
