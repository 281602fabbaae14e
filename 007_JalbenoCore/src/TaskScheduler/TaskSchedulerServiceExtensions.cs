/*
 * Adds a ScheduleTask overload that forwards the name, group, task, settings and start to the
 * service, always passing 0 as the final argument.
 */
using System;

#nullable enable

namespace Jalbeno.Core.TaskScheduler
{
    public static class TaskSchedulerServiceExtensions
    {
        public static void ScheduleTask(
            this ITaskSchedulerService service,
            string name,
            string group,
            ITask task,
            object taskSettings,
            DateTime start)
        {
            service.ScheduleTask(name, group, task, taskSettings, start, 0);
        }

    }

}
