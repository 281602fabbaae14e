/*
 * Asks ts_DataVersion whether the database has the required version. On a mismatch it returns
 * false with an important warning info bar carrying the reason text; otherwise it returns true and
 * null. OrderIndex 0 sorts it ahead of checks with higher indexes.
 */
namespace Jalbeno.Core.SystemChecks;

using Events;
using DataClasses.Connection;
using System;
using Jalbeno.Core.Properties;

public class DatabaseVersionCheck : ISystemCheck
{
    public bool Enabled => true;

    public bool RunCheck(out IInfoBarData? infoBarData)
    {
        if (!ts_DataVersion.CheckRequiredDatabaseVersion(out var mismatchReason))
        {
            var data = new InfoBarData
            {
                Text = mismatchReason,
                Type = InfoType.Warning,
                IsImportant = true
            };

            infoBarData = data;
            return false;
        }

        infoBarData = null;
        return true;
    }

    public int OrderIndex => 0;
}
