using System.Collections.Generic;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Preload hints for lists of users: what they name is read on first use anyway.</summary>
    public static class UserListExtensions
    {
        /// <summary>The groups the users belong to.</summary>
        public static void LoadGroups(this IList<ts_DataUser> users) { }
        /// <summary>The persons of the users.</summary>
        public static void LoadPersons(this IList<ts_DataUser> users) { }
        /// <summary>The computers the users logged in from.</summary>
        public static void LoadComputer(this IList<ts_DataUser> users) { }
        /// <summary>The database principals of the users.</summary>
        public static void LoadDatabasePrincipalInfo(this IList<ts_DataUser> users) { }
    }
}
