/*
 * Builds an information-bar hint for users who have a current export whose class name begins with
 * "Jalbeno flex". Enabled decides whether the hint applies: it reads a per-user hide flag and
 * scans the configured plan exports. RunCheck then hands over a nested info object. That object
 * shares the same settings key, so a click on its "hide" link stores the flag, and Enabled turns
 * false on later checks.
 */
using System;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Events;
using Jalbeno.Core.Settings;
using Jalbeno.Core.SystemChecks;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Export.Properties;

namespace Jalbeno.Export
{
    public class UsingFlexExportCheck : ISystemCheck
    {
        /// <summary>
        /// Per-user setting that records the hide choice. The nested info class writes it, and
        /// Enabled reads it with a default of false.
        /// </summary>
        private static readonly SettingsInfo HideFlagSettingsInfo =
            new SettingsInfo { Section = "SystemChecks", Key = "UsingFlexExportCheck" };

        private readonly ICommandService m_commandService;
        private readonly ISettingsService m_settingsService;

        public UsingFlexExportCheck(ISettingsService settingsService, ICommandService commandService)
        {
            m_settingsService = settingsService;
            m_commandService = commandService;
        }

        public bool Enabled
        {
            get
            {
                // The hint shows only while the user has not hidden it and at least one configured
                // export whose class starts with "Jalbeno flex" (case-insensitive) has a period
                // covering today.
                return !m_settingsService.GetUserSetting(HideFlagSettingsInfo, false) &&
                       new ts_DataPlanExport_C(ts_evt.aktConnection).Any(e => e.ExportClass.StartsWith("Jalbeno flex", StringComparison.OrdinalIgnoreCase) && e.ExportPeriod.ContainsDate(DateTime.Today, false));
            }
        }

        /// <summary>
        /// Runs only the hint's construction: the returned value is always false, and infoBarData
        /// is always a new info object bound to the same services.
        /// </summary>
        public bool RunCheck(out IInfoBarData infoBarData)
        {
            // The services are passed on because link handling needs to write the hide flag and
            // run commands.
            infoBarData = new UsingFlexExportInfo(m_settingsService, m_commandService);
            return false;
        }

        
        public int OrderIndex { get; }

        #region Nested type: UsingFlexExportInfo

        private class UsingFlexExportInfo : IInfoBarData
        {
            private readonly ICommandService m_commandService;
            private readonly ISettingsService m_settingsService;

            public UsingFlexExportInfo(ISettingsService settingsService, ICommandService commandService)
            {
                m_settingsService = settingsService;
                m_commandService = commandService;
            }

            #region IInfoBarData Members

            /// <summary>
            /// Resource text shown as HTML (ContainsHtml is true). The link names handled in
            /// OnLinkClicked are expected to come from its links.
            /// </summary>
            public string Text
            {
                get { return Resources.UsingFlexExportInfo_Text; }
            }

            public InfoType Type
            {
                get { return InfoType.Information; }
            }

            public bool ContainsHtml
            {
                get { return true; }
            }

            /// <summary>
            /// Fixed identifier of this hint, used together with IsUnique.
            /// </summary>
            public string Id
            {
                get { return "UsingFlexExportInfo"; }
            }

            public bool HandlesLinkClicks
            {
                get { return true; }
            }

            /// <summary>
            /// Link names are matched case-insensitively, and any link other than "hide" or "info"
            /// is ignored.
            /// </summary>
            public void OnLinkClicked(InfoBarLinkClickedEventArgs eventArgs)
            {
                if (String.Equals(eventArgs.Link, "hide", StringComparison.OrdinalIgnoreCase))
                {
                    // Saving the flag before hiding the bar keeps the hint away in later sessions
                    // as well, because Enabled then returns false.
                    m_settingsService.SetUserSetting(HideFlagSettingsInfo, true);
                    eventArgs.Visible = false;
                }
                else if (String.Equals(eventArgs.Link, "info", StringComparison.OrdinalIgnoreCase))
                {
                    // Opens the about dialog by command id with no parameter.
                    m_commandService.ExecuteCommand("jalbeno.core.showaboutdialog", null);
                }
            }

            public bool IsImportant
            {
                get { return true; }
            }

            public bool AllowClosing
            {
                get { return true; }
            }

            public bool IsUnique
            {
                get { return true; }
            }

            public bool IsPinned
            {
                get { return false; }
            }

            #endregion
        }

        #endregion
    }
}
