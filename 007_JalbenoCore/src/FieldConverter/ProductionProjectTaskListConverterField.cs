/*
 * Defines a list field named "project" that renders a production's project tasks through
 * ProjectTaskConverter. Without a ProjectTaskConverterFieldSetting carrying TaskTypeNames, the
 * base list field does the work. Otherwise the entries in TaskTypeNames choose the tasks. Any
 * entry containing "root" takes every task. If there is none, GetTemplateTaskTypeIDs and
 * GetTaskTypeIDs fill one shared set of task type IDs, and only tasks whose type is in that set
 * are kept. The kept list is wrapped in a single ProjectTaskConverter and rendered through
 * ConverterTools with the same setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Jalbeno.Core.FieldConverter.Converter.Project;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Ein Projektaufgabenlisten-Field.
    /// </summary>
    /// <seealso cref="DynamicListConverterField{Pro, TC, TC}" />
    public class ProductionProjectTaskListConverterField : DynamicListConverterField<ts_DataProduction, ts_DataProjectTask, ProjectTaskConverter>
    {
        #region Fields

        /// <summary>
        /// This delegate is static and shared by every instance. It is handed to the base class as
        /// the list selector and dereferences the production it gets.
        /// </summary>
        private static readonly Func<ts_DataProduction, IEnumerable<ts_DataProjectTask>> GetListFunction = p => p.ProjectTasks;

        #endregion

        #region DynamicListConverterField<ts_DataProduction,ts_DataProjectTask,ProjectTaskConverter> Members

        /// <summary>
        /// Der erforderliche <see cref="IConverterFieldSetting" />-Typ. Wenn dieses feld
        ///  <see langword="null" /> ist, kann jeder Typ verwendet werden.
        /// </summary>
        /// <returns>
        /// Der Typ.
        /// </returns>
        public override Type SettingsType
        {
            // The getter returns a fixed type, so it can never give null. GetValue applies its own
            // filtering only when the setting is of this type.
            [NotNull]
            get { return typeof(ProjectTaskConverterFieldSetting); }
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionProjectTaskListConverterField" />-Klasse.
        /// </summary>
        public ProductionProjectTaskListConverterField(
        ) : base("project",
                 GetListFunction,
                 (p, c) => new ProjectTaskConverter(c),
                 (b, i) => b.Name.EqualsAnyIC(i)
        ) { }

        /// <summary>
        /// Der value.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        /// <param name="parameter">Der Parameter.</param>
        /// <param name="settingsDictionary"></param>
        /// <returns>
        /// Eine Antwort.
        /// </returns>
        [NotNull]
        public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // The pattern match also fails for a null parameter. A null parameter or null
            // TaskTypeNames leaves the base behaviour in place.
            if (parameter is not ProjectTaskConverterFieldSetting tParameter || tParameter.XmlSettings.TaskTypeNames == null)
                return base.GetValue(data, parameter, settingsDictionary);
            // Both helpers add into this one set, so the filter is the union of template-derived
            // IDs and directly named IDs, with duplicates collapsed.
            var setIDs = new HashSet<int>();
            List<ts_DataProjectTask> list;
            // "root" is matched as a substring anywhere in an entry. It takes precedence over
            // every ID entry in the same list.
            if (tParameter.XmlSettings.TaskTypeNames.Where(n => n.Contains("root")).ToList().Count > 0)
            {
                // This branch takes all tasks unfiltered. data must be non-null here.
                list = data.ProjectTasks.ToList();
                return GetValueFunction(tParameter).Invoke(list);
            }
            // The two calls can run in either order, because both only add to the set.
            GetTemplateTaskTypeIDs(setIDs, tParameter);
            GetTaskTypeIDs(setIDs, tParameter);
            // If neither helper produced an ID, the set is empty and the list is empty rather than
            // null, so the converter still runs with no tasks.
            list = data.ProjectTasks
                       .Where(n => n.ProjectTaskTypeId.In(setIDs))
                       .ToList();
            return GetValueFunction(tParameter).Invoke(list);
        }

        /// <summary>
        /// Gets the template task type ids.
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="settings">Die Settings.</param>
        void GetTemplateTaskTypeIDs(HashSet<int> ids, ProjectTaskConverterFieldSetting settings)
        {
            // The text is matched as a substring; these entries also contain
            // "ProjectTaskTypeId", but GetTaskTypeIDs skips them.
            var templateTaskTypes = (settings.XmlSettings.TaskTypeNames.Where(n => n.Contains("ProjectTaskTypeIdProductionTemplate"))).ToList();

            // Without template entries, nothing is added.
            if (templateTaskTypes.Count <= 0)
                return;
            foreach (var templateTaskType in templateTaskTypes)
            {
                // The template marker already contains "ProjectTaskTypeId" once, so a second
                // occurrence marks the entry as a plain task type ID. Its last number is added as
                // is, not expanded through a template.
                if (Regex.Matches(templateTaskType,
                                  "ProjectTaskTypeId"
                ).Count > 1)
                {
                    // RightToLeft takes the last integer, including a leading minus. For example,
                    // "x_3_17" gives 17. An entry with no digits, or with a value outside int
                    // range, fails TryParse and adds nothing.
                    if (int.TryParse(Regex.Match(templateTaskType, "-?\\d+", RegexOptions.RightToLeft)
                                          .Value, out int id))
                    {
                        ids.Add(id);
                    }
                    // This continue keeps such an entry away from the template lookup below.
                    continue;
                }

                // Here the last number is the primary key of a production template.
                var intString = Regex.Match(templateTaskType, "-?\\d+", RegexOptions.RightToLeft)
                                     .Value;
                if ( !int.TryParse(intString, out int templateID) )
                    continue;

                // The result is used without a null check, so the ID has to name a template that
                // is present in the data cache.
                var template = DataClasses.Global.ts_evt.DataCache.GetDataByPrimaryKey<ts_DataProductionTemplate_C, ts_DataProductionTemplate>(templateID);

                // Every task of the template contributes its type. Types shared across several
                // templates are stored only once.
                foreach (var task in template.AllTasks)
                {
                    ids.Add(task.ProjectTaskTypeId);
                }
            }
        }

        /// <summary>
        /// Gets the task type ids.
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="settings">Die Settings.</param>
        void GetTaskTypeIDs(HashSet<int> ids, ProjectTaskConverterFieldSetting settings)
        {
            // Template entries are excluded even when they also contain a second
            // "ProjectTaskTypeId", because GetTemplateTaskTypeIDs already handles those.
            var tasks = (settings.XmlSettings.TaskTypeNames.Where(n => n.Contains("ProjectTaskTypeId") && !n.Contains("ProjectTaskTypeIdProductionTemplate"))).ToList();

            if (tasks.Count <= 0) return;
            foreach (var taskString in tasks)
            {
                // For example, "ProjectTaskTypeId=-4" yields -4.
                var intString = Regex.Match(taskString, "-?\\d+", RegexOptions.RightToLeft)
                                     .Value;
                // Entries without a parsable int are skipped silently.
                if ( !int.TryParse(intString, out int taskType) )
                    continue;

                ids.Add(taskType);
            }
        }

        /// <summary>
        /// Gets the value function.
        /// </summary>
        /// <param name="settings">Die Einstellungen.</param>
        /// <returns>
        /// Die value function Code
        /// </returns>
        Func<List<ts_DataProjectTask>, string> GetValueFunction(IConverterFieldSetting settings)
        {
            // The setting is captured in the closure. The whole list goes to the list constructor
            // of ProjectTaskConverter, and a null list gives an empty string.
            return list => list == null ? string.Empty : ConverterTools.GetValueViaConverterFieldSetting(settings, new ProjectTaskConverter(list));
        }

        #endregion
    }
}
