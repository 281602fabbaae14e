/*
 * Runs the registered system checks on a thread-pool task and publishes an info bar for each check
 * that reports failure. Checks passed to the constructor are used when there is at least one.
 * Otherwise all checks are resolved from the container each time RunChecks is called. RunChecks
 * returns without waiting for the checks.
 */
namespace Jalbeno.Core.SystemChecks;

#region

using Events;
using InversionOfControl;
using Notification;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

public class SystemCheckService : ISystemCheckService
{
    private readonly IList<ISystemCheck> m_systemChecks;
    private readonly IApplicationNotificationService m_applicationNotificationService;

    public SystemCheckService(IEnumerable<ISystemCheck> systemChecks,
        IApplicationNotificationService applicationNotificationService)
    {
        m_systemChecks = systemChecks.ToList();
        m_applicationNotificationService = applicationNotificationService;
    }

    #region ISystemCheckService Members

    public void RunChecks()
    {
        IEnumerable<ISystemCheck> checks;
        if (m_systemChecks.Count > 0)
        {
            checks = m_systemChecks;
        }
        else
        {
            checks = Dependency.ResolveAll<ISystemCheck>();
        }

        // The query is deferred, so Enabled and the ordering are evaluated on the background task.
        // OrderBy is stable, so checks with equal OrderIndex keep their source order.
        checks = checks.Where(c => c.Enabled).OrderBy(c => c.OrderIndex);

        Task.Run(() => RunChecksInternal(checks));
    }

    #endregion

    private void RunChecksInternal(IEnumerable<ISystemCheck> checks)
    {
        foreach (var c in checks)
        {
            if (!c.RunCheck(out var infoBarData))
            {
                m_applicationNotificationService.PublishInfoBarNotification(infoBarData);
            }
        }
    }
}
