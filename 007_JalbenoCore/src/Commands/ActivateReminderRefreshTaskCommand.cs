/*
 * Schedules a repeating background task that refreshes the current user's active reminders, but
 * only when the user's reminder schedule settings turn automatic refresh on and at least one of
 * the user's groups has the TasksAndReminders permission area. Execute runs these checks in order,
 * raises the interval to at least five minutes, and then hands a
 * ScheduleCurrentUsersActiveRemindersTask to the task scheduler. Configure does nothing and
 * CanExecute always returns true, so every gate lives inside Execute.
 */
using System;
using System.Linq;
using Jalbeno.Core.Reminder;
using Jalbeno.Core.Settings;
using Jalbeno.Core.TaskScheduler;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Commands
{
    [UsedImplicitly]
    public class ActivateReminderRefreshTaskCommand : ICommand
    {
        private readonly ITaskSchedulerService m_taskSchedulerService;
        private readonly IReminderService m_reminderService;
        private readonly ISettingsService m_settingsService;

        public ActivateReminderRefreshTaskCommand(ITaskSchedulerService taskSchedulerService,
                                                  IReminderService reminderService,
                                                  ISettingsService settingsService)
        {
            m_taskSchedulerService = taskSchedulerService;
            m_reminderService = reminderService;
            m_settingsService = settingsService;
        }

        #region ICommand Members

        public void Configure(ICommandConfiguration configuration)
        {
            //nothing to do here
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // When no user setting comes back (null), a default ReminderScheduleSettings is used,
            // so the checks below always have an object to read.
            var scheduleSettings = m_settingsService.GetUserSetting<ReminderScheduleSettings>(false) ??
                              new ReminderScheduleSettings();

            if (!scheduleSettings.EnableAutomaticRefresh)
            {
                return;
            }

            var allGroups = ts_evt.Security.User.UserGroups;
            // All returns true for an empty sequence, so a user with no groups at all is treated
            // as having no access and nothing is scheduled.
            bool hasNoAccessToReminders =
                allGroups.All(
                    g => g.PermissionArea != ts_DataPermission.ts_PermissionArea.TasksAndReminders);
            if (hasNoAccessToReminders)
            {
                return;
            }

            int minutes = scheduleSettings.IntervalMinutes;

            // The interval has a floor of five minutes: a setting of 0 or 3 becomes 5, while 10
            // stays 10.
            if (minutes < 5)
                minutes = 5;

            var checkRemindersTask = new ScheduleCurrentUsersActiveRemindersTask(m_reminderService);
           // The task's class name is its identifier and "ServiceTasks" is its group; it gets no
           // task configuration (null), starts now, and takes the clamped minutes as its last
           // argument.
           m_taskSchedulerService.ScheduleTask(checkRemindersTask.GetType().Name, "ServiceTasks", checkRemindersTask, null, DateTime.Now, minutes);
        }
        

        #endregion
    }
}
