/*
 * Extends the dynamic list converter field for activity jobs with a settings path of its own. When
 * both the setting and its inner settings are the technical-task types, GetValue filters the jobs
 * by department. It then renders them as a list, as the first or last job only, or as a count. Any
 * other setting falls back to the base list behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.Tools;

using Jalbeno.Framework.Annotations;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class TechnicalTaskListConverterField<T> : DynamicListConverterField<T,
        ActivityJob,
        TechnicalTaskConverter> where T : class
    {
        public TechnicalTaskListConverterField([NotNull] string name,
                                               [NotNull] Func<T, IEnumerable<ActivityJob>> getListFunction,
                                               [NotNull] Func<T, IEnumerable<ActivityJob>, IConverter>
                                                       getConverterFunction,
                                               [NotNull] Func<ActivityJob, string[], bool> equalsItemFunction)
                : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        public TechnicalTaskListConverterField([NotNull] string name,
                                               [CanBeNull] string description,
                                               [NotNull] Func<T, IEnumerable<ActivityJob>> getListFunction,
                                               [NotNull] Func<T, IEnumerable<ActivityJob>, IConverter>
                                                       getConverterFunction,
                                               [NotNull] Func<ActivityJob, string[], bool> equalsItemFunction)
                : base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        public override string GetValue(T data, IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            // Both type checks are needed because the private method casts Settings to the inner
            // type without checking it.
            if (parameter is TechnicalTaskListConverterFieldSettings &&
                parameter.Settings is TechnicalTaskListConverterFieldInnerSettings)
            {
                return this.GetValueViaConverterFieldSetting(data,
                                                             parameter,
                                                             settingsDictionary);
            }

            return base.GetValue(data, parameter, settingsDictionary);
        }

        private string GetValueViaConverterFieldSetting(T data,
                                                        IConverterFieldSetting parameter,
                                                        IDictionary<string, object> settingsDictionary)
        {
            var settings = (TechnicalTaskListConverterFieldInnerSettings)parameter.Settings;

            IEnumerable<ActivityJob> jobs = this.GetListData(data, settingsDictionary);
            // A null job list from GetListData gives an empty string, whatever the output
            // function.
            if (jobs is null)
            {
                return string.Empty;
            }

            // A null or empty department list means no filtering. Otherwise a job is kept when any
            // work area of its role type has one of the listed department ids. Example: ids {3, 7}
            // keep a job whose work areas are in departments 7 and 9, and drop one whose work
            // areas are in 2 and 9.
            if (settings.DepartmentIds != null && settings.DepartmentIds.Count > 0)
            {
                HashSet<int> stepTypeIdsSet = settings.DepartmentIds.ToHashSet();
                // Where is deferred, so the department test runs only when a branch below
                // enumerates jobs. Count and Last walk the whole filtered sequence.
                jobs = jobs.Where(ts => stepTypeIdsSet.Intersect(ts.RoleType.WorkAreas.Select(n => n.DepartmentId)).Any());
            }

            switch (settings.OutputFunction)
            {
                // Any value outside List, First, Last and Count throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
                case OutputFunction.List:
                {
                    var converter = new TechnicalTaskConverter(jobs);
                    return ConverterTools.GetValueViaConverterFieldSetting(parameter,
                                                                           converter);
                }
                // First and Last cut the sequence to one job and reuse the List formatting. An
                // empty sequence returns an empty string instead.
                case OutputFunction.First:
                {
                    var job = jobs.FirstOrDefault();
                    if (job is null)
                    {
                        return string.Empty;
                    }

                    jobs = new[] { job };
                    // goto case reruns the List branch on the one-element array, so a single job
                    // is formatted exactly like a one-item list.
                    goto case OutputFunction.List;
                }
                case OutputFunction.Last:
                {
                    var job = jobs.LastOrDefault();
                    if (job is null)
                    {
                        return string.Empty;
                    }

                    jobs = new[] { job };
                    goto case OutputFunction.List;
                }
                case OutputFunction.Count:
                {
                    // N0 uses the current culture's group separator and no decimals; for example,
                    // 1234 becomes "1,234" in English cultures.
                    return jobs.Count().ToString("N0");
                }
            }
        }

        public override Type SettingsType => typeof(TechnicalTaskListConverterFieldSettings);
    }
}
