/*
 * Schedules tasks by name and group, with settings, a start time and an interval in minutes. Tasks
 * can be deleted one at a time or by group, and the scheduler can shut down with or without
 * waiting for running jobs.
 */
using System;

#pragma warning disable CA1711
namespace Jalbeno.Core.TaskScheduler
{
  public interface ITaskSchedulerService
  {
    void ScheduleTask(string name, string group, ITask task, object taskSettings, DateTime start, int intervalMinutes);
    void DeleteTask(string name, string group);
    void DeleteTasks(string groupName);
    void Shutdown(bool waitForJobsToComplete);
  }
}
