/*
 * Turns project task records into named output fields: the task's own values, plus related records
 * reached through prefixed sub-converters. The static field table is built once and matches names
 * case-insensitively. Fields copies that table into a per-instance cache and adds the member list
 * field. SubConverter builds a new dictionary on every read, adding a period entry to the static
 * location, production, type and parent-task factories. Each factory copes with a null task, and
 * with missing optional ids, by returning a converter over a null record or an EmptyConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using static Jalbeno.DataClasses.Global.ts_evt;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Project;

public class ProjectTaskConverter : ConverterBase<ts_DataProjectTask>
{
    #region Fields

    /// <summary>
    /// Per-instance cache for Fields; it stays null until the first read, and afterwards the same
    /// dictionary is returned every time.
    /// </summary>
    private Dictionary<string, IConverterField> m_fieldsLookup;

    /// <summary>
    /// Shared across all instances and matched by name ignoring case; ToDictionary throws if two
    /// fields share a name. "N2" and "d" are standard .NET number and short-date format strings.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicStringConverterField<ts_DataProjectTask>(
                "name",
                Resources.ProjectTaskConverter_Name,
                proj => proj.Name
            ),
            new DynamicStringConverterField<ts_DataProjectTask>(
                "note",
                Resources.ProjectTaskConverter_Note,
                proj => proj.Note
            ),
            new DynamicNumberConverterField<ts_DataProjectTask>(
                "requiredworkinghours",
                Resources.ProjectTaskConverter_RequiredWorkingHours,
                proj => proj.RequiredWorkingHours,
                "N2"
            ),
            new DynamicNumberConverterField<ts_DataProjectTask>(
                "progress",
                Resources.ProjectTaskConverter_Progress,
                proj => proj.Progress,
                "N2"
            ),
            new DynamicBoolConverterField<ts_DataProjectTask>(
                "iscanceled",
                Resources.ProjectTaskConverter_IsCanceled,
                proj => proj.IsCanceled
            ),
            new DynamicDateTimeConverterField<ts_DataProjectTask>(
                "startdate",
                Resources.ProjectTaskConverter_StartDateTime,
                proj => proj.StartDateTime,
                "d"
            ),
            new DynamicDateTimeConverterField<ts_DataProjectTask>(
                "enddate",
                Resources.ProjectTaskConverter_EndDateTime,
                proj => proj.EndDateTime,
                "d"
            ),
            new DynamicNumberConverterField<ts_DataProjectTask>(
                "parentprojecttaskid",
                Resources.ProjectTaskConverter_ParentProjectTaskId,
                proj => proj.ParentProjectTaskId,
                "N2"
            ),
        }
        .ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Every key ends in a dot and every factory sets SuggestKeyOnly on the converter it returns.
    /// The dictionary ignores case, so "Location." finds the same entry as "location.".
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataProjectTask, IConverter>> SubConverterLookup =
        new(StringComparer.OrdinalIgnoreCase)
        {
            {
                "location.", p =>
                {
                    IConverter converter = GetLocationConverter(p);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
            {
                "production.", p =>
                {
                    IConverter converter = GetProductionConverter(p);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
            {
                "type.", p =>
                {
                    IConverter converter = GetProjectTaskTypeConverter(p);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
            {
                "parentprojecttask.", p =>
                {
                    IConverter converter = GetParentProjectTask(p);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
        };

    /// <summary>
    /// Returns a converter over a null record, not an EmptyConverter, both for a null task and for
    /// a task without a parent id; otherwise the parent is fetched from DataCache by its id. The
    /// returned ProjectTaskConverter has its own "parentprojecttask." entry, so parents can be
    /// chained.
    /// </summary>
    private static IConverter GetParentProjectTask(ts_DataProjectTask projectTask)
    {
        if (projectTask == null)
        {
            return new ProjectTaskConverter((ts_DataProjectTask)null);
        }

        if (!projectTask.ParentProjectTaskId.HasValue)
        {
            return new ProjectTaskConverter((ts_DataProjectTask)null);
        }

        return new ProjectTaskConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataProjectTask_C, ts_DataProjectTask>(projectTask.ParentProjectTaskId.Value));
    }

    private static IConverter GetProjectTaskTypeConverter(ts_DataProjectTask projectTask)
    {
        if (projectTask == null)
        {
            return new ProjectTaskTypeConverter((ts_DataProjectTaskType)null);
        }

        // ProjectTaskTypeId is passed without a HasValue check, unlike LocationId and
        // ParentProjectTaskId.
        return new ProjectTaskTypeConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataProjectTaskType_C, ts_DataProjectTaskType>(projectTask.ProjectTaskTypeId));
    }

    private static IConverter GetProductionConverter(ts_DataProjectTask projectTask)
    {
        if (projectTask == null)
        {
            return new ProductionConverter((ts_DataProduction)null);
        }

        return new ProductionConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataProduction_C, ts_DataProduction>(projectTask.ProductionId));
    }

    /// <summary>
    /// Locations are wrapped in a StageConverter. A null task gives a StageConverter over null,
    /// while a task with no LocationId gives an EmptyConverter instead.
    /// </summary>
    private static IConverter GetLocationConverter(ts_DataProjectTask projectTask)
    {
        if (projectTask == null)
        {
            return new StageConverter((ts_DataLocation)null);
        }

        var locationId = projectTask.LocationId;

        if (!locationId.HasValue)
        {
            return new EmptyConverter();
        }

        return new StageConverter(ts_evt.DataCache.GetDataByPrimaryKey<ts_DataLocation_C, ts_DataLocation>(locationId.Value));
    }
    #endregion

    #region Constructors

    public ProjectTaskConverter([CanBeNull] ts_DataProjectTask data) : base(data) { }

    public ProjectTaskConverter([CanBeNull] IList<ts_DataProjectTask> data) : base(data) { }

    public ProjectTaskConverter([CanBeNull] IEnumerable<ts_DataProjectTask> data) : base(data) { }

    #endregion

    #region Overrides of ConverterBase

    /// <summary>
    /// Prefix under which this converter's field names are grouped, e.g. "projecttask.name".
    /// </summary>
    public override string FieldNamePrefix
    {
        get { return "projecttask."; }
    }

    /// <summary>
    /// Lazily built: the first read fills m_fieldsLookup, and later reads return the same instance.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields
    {
        get
        {
            if (m_fieldsLookup != null)
            {
                return m_fieldsLookup;
            }

            // Uses the same case-insensitive comparer as FieldsLookup, so lookups behave the same
            // after copying.
            m_fieldsLookup = new Dictionary<string, IConverterField>(StringComparer.OrdinalIgnoreCase);

            foreach (KeyValuePair<string, IConverterField> keyValuePair in FieldsLookup)
            {
                m_fieldsLookup.Add(keyValuePair.Key, keyValuePair.Value);
            }

            // The member list field is added per instance, keyed by its own Name. Add throws if
            // that name already exists in FieldsLookup.
            var @field = new ProjectTaskMemberListConverterFields();
            m_fieldsLookup.Add(@field.Name, @field);

            return m_fieldsLookup;
        }
    }

    /// <summary>
    /// A null task yields a PeriodConverter over default(Zeitraum); otherwise the task's Period is
    /// converted with DateTimePeriod().
    /// </summary>
    private IConverter GetPeriodConverter([CanBeNull] ts_DataProjectTask project)
    {
        if (project == null)
        {
            return new PeriodConverter(default(Zeitraum));
        }

        return new PeriodConverter(project.Period.DateTimePeriod());
    }

    /// <summary>
    /// Not cached: each read allocates a fresh dictionary. "period." is added here rather than in
    /// the static table because GetPeriodConverter is an instance method, which a static
    /// initializer cannot reference.
    /// </summary>
    public override Dictionary<string, Func<ts_DataProjectTask, IConverter>> SubConverter
    {
        get
        {
            var subConverters = new Dictionary<string, Func<ts_DataProjectTask, IConverter>>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, Func<ts_DataProjectTask, IConverter>> keyValuePair in SubConverterLookup)
            {
                subConverters.Add(keyValuePair.Key, keyValuePair.Value);
            }

            // "period." is absent from SubConverterLookup, so this Add does not collide; adding
            // the same key to the static table would make it throw.
            subConverters.Add(
                "period.", p =>
                {
                    IConverter converter = GetPeriodConverter(p);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            );
            return subConverters;
        }
    }

    #endregion
}
