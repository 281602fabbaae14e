/*
 * Static display helpers for history entries: resolving a readable creator name, and mapping each
 * entry mode to a localized short label and a fixed background colour.
 */
using System;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.History
{
    public static class HistoryTools
    {
        /// <summary>
        /// Lookup order: the user object, an exact user-name match, the part after the last
        /// backslash, then any user name ending in a backslash plus that part. For example, "x\y"
        /// tries "x\y", then "y", then names ending in "\y". With no match, the raw string is
        /// returned.
        /// </summary>
        public static string GetHistoryUserName(ts_DataUser user, string xhDbUser)
        {
            if (user != null)
            {
                return user.FullUserName;
            }

            var users = ts_evt.DataCache.GetMasterDataList<ts_DataUser_C, ts_DataUser>();

            if (string.IsNullOrEmpty(xhDbUser) is false)
            {

                user = users.FirstOrDefault(u => u.UserName == xhDbUser);
                if (user != null)
                {
                    return user.FullUserName;
                }

                var userName = xhDbUser;
                var index = userName.LastIndexOf("\\", StringComparison.Ordinal);
                // Skipped when there is no backslash or it is the last character. The suffix
                // search then uses the whole string.
                if (index >= 0 && index < userName.Length - 1)
                {
                    userName = userName.Substring(index + 1);
                    user = users.FirstOrDefault(u => u.UserName == userName);
                    if (user != null)
                    {
                        return user.FullUserName;
                    }
                }

                userName = $@"\{userName}";
                user = users.FirstOrDefault(u => u.UserName.EndsWith(userName));

                if (user != null)
                {
                    return user.FullUserName;
                }

                return xhDbUser;
            }

            // Both a missing user and an empty stored name give an empty string.
            return String.Empty;
        }

        public static string GetEntryTypeShortName(XHMode entryType)
        {
            switch (entryType)
            {
                case XHMode.TS_XHMode_del:
                    return Properties.Resources.HistoryTools_GetEntryTypeShortName_Deleted;
                case XHMode.TS_XHMode_mod:
                    return Properties.Resources.HistoryTools_GetEntryTypeShortName_Edited;
                case XHMode.TS_XHMode_new:
                    return Properties.Resources.HistoryTools_GetEntryTypeShortName_New;
                case XHMode.TS_XHMode_man:
                    return Properties.Resources.HistoryTools_GetEntryTypeShortName_Manual;
                default:
                    // Any mode outside the four handled values throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static Color GetEntryTypeBackgroundColor(XHMode entryType)
        {
            switch (entryType)
            {
                case XHMode.TS_XHMode_del:
                    return Color.FromArgb(255, 63, 63);
                case XHMode.TS_XHMode_mod:
                    return Color.FromArgb(255, 255, 39);
                case XHMode.TS_XHMode_new:
                    return Color.FromArgb(57, 205, 57);
                case XHMode.TS_XHMode_man:
                    return Color.FromArgb(100, 200, 255);
                default:
                    // Unlisted modes throw instead of getting a default colour.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
