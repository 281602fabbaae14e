/*
 * Shows a warning info bar, with HTML text, to Dispo module admins until someone marks it solved.
 * Enabled checks three things: a global settings flag, module admin status and a write right in a
 * Dispo-owned Rights group. RunCheck hands out a nested info bar object that uses the same
 * settings key. Clicking its "solved" link stores the flag, which turns Enabled false for everyone
 * afterwards. Its "info" link runs a core command instead.
 */
using System;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Settings;
using Jalbeno.Core.SystemChecks;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Properties;

namespace Jalbeno.Dispo.SystemChecks
{
    public class KbbCheckedBasicCastAfterMigrationCheck : ISystemCheck
    {
        private readonly ISettingsService m_settingsService;
        private readonly ISecurityService m_securityService;
        private readonly ICommandService m_commandService;

        /// <summary>
        /// This is a global settings key, not a per-user one. Enabled reads it, and the info bar's
        /// "solved" link writes it. Being static lets the nested class reach it without a reference
        /// to the outer check.
        /// </summary>
        private static readonly SettingsInfo SolvedFlagSettingsInfo = new SettingsInfo
        {
            Section = "SystemChecks",
            Key = "KbbCheckedBasicCastAfterMigrationCheck",
        };

        public KbbCheckedBasicCastAfterMigrationCheck(ISettingsService settingsService, ISecurityService securityService, ICommandService commandService)
        {
            m_settingsService = settingsService;
            m_securityService = securityService;
            m_commandService = commandService;
        }

        /// <summary>
        /// All three conditions must hold. A flag that was never stored reads as the default false,
        /// so the check starts out enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // flag already set
                if (m_settingsService.GetGlobalSetting<bool>(SolvedFlagSettingsInfo, false)) return false;

                // no admin for module
                if (!m_securityService.IsModuleAdmin(ts_Module.Dispo)) return false;

                // users has no kbb right
                if (!ts_evt.Security.User.UserGroups.Any(g => g.PermissionArea == DataClasses.Security.ts_DataPermission.ts_PermissionArea.Rights && g.HasWriteRight && g.OwnerGroup.Modul == ts_Module.Dispo)) return false;
                
                return true;
            }
        }

        public bool RunCheck(out IInfoBarData infoBarData)
        {
            // A new info bar object is created on every call, and false is returned whatever the
            // state, so all gating lives in Enabled.
            infoBarData = new CheckBasicCastInfo(m_settingsService, m_commandService);
            return false;
        }

        public int OrderIndex { get { return 10; } }

        /// <summary>
        /// This is the info bar itself. It holds only the services it needs to react to its two
        /// links.
        /// </summary>
        private class CheckBasicCastInfo : IInfoBarData
        {
            private readonly ISettingsService m_settingsService;
            private readonly ICommandService m_commandService;

            public CheckBasicCastInfo(ISettingsService settingsService, ICommandService commandService)
            {
                m_settingsService = settingsService;
                m_commandService = commandService;
            }

            public string Text { get { return Resources.CheckBasicCastInfo_Text; } }
            public InfoType Type { get { return InfoType.Warning; } }
            public bool ContainsHtml { get { return true; } }
            /// <summary>
            /// This is the same literal as the settings key of the solved flag.
            /// </summary>
            public string Id { get { return "KbbCheckedBasicCastAfterMigrationCheck"; } }
            public bool HandlesLinkClicks { get { return true; } }
            /// <summary>
            /// Link names are compared ignoring case. Any link other than "solved" or "info" does
            /// nothing.
            /// </summary>
            public void OnLinkClicked(InfoBarLinkClickedEventArgs eventArgs)
            {
                if (string.Equals(eventArgs.Link, "solved", StringComparison.OrdinalIgnoreCase))
                {
                    // The flag is stored before the bar is hidden, so the next Enabled check
                    // already sees it.
                    m_settingsService.SetGlobalSetting(SolvedFlagSettingsInfo, true);
                    eventArgs.Visible = false;
                }
                else if (string.Equals(eventArgs.Link, "info", StringComparison.OrdinalIgnoreCase))
                {
                    // The command is run with a null argument.
                    m_commandService.ExecuteCommand("jalbeno.core.ShowBasicCastMigrationMoreInfoView", null);
                }
            }
            public bool IsImportant { get { return true; } }
            public bool AllowClosing { get { return true; } }
            public bool IsUnique { get { return true; } }
            public bool IsPinned { get { return false; } }
        }
    }
}
