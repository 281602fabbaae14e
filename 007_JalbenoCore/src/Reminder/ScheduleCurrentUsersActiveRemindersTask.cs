/*
 * Scheduled task that asks IReminderService to schedule the current user's active reminders on a
 * thread-pool thread; it takes no configuration, so Configure does nothing and SettingsType stays
 * null.
 */
using System.Threading.Tasks;
using Jalbeno.Core.Commands;
using Jalbeno.Core.TaskScheduler;

namespace Jalbeno.Core.Reminder;

public class ScheduleCurrentUsersActiveRemindersTask : TaskScheduler.ITask, IConfigurable<object>
{
    private readonly IReminderService m_reminderService;

    public ScheduleCurrentUsersActiveRemindersTask(IReminderService reminderService)
    {
        m_reminderService = reminderService;
    }

    public string SettingsType { get; }

    public Task Execute(ITaskExecutionContext context)
    {
        return Task.Run(() =>
        {
            m_reminderService.ScheduleCurrentUsersActiveReminders();
        });
    }

    public void Configure(object configuration)
    { }
}
