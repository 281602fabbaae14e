/*
 * Offers lookups of user rows: all of them, one by id, one by name through UserFilter, or any
 * caller-built UserFilter. Each lookup runs on the connection it is given.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUser_C : ts_DataBase_C<ts_DataUser>
    {
        public ts_DataUser_C(TsDBA connection) : base(connection) { }
        public ts_DataUser_C(TsDBA connection, int userId) : base(connection, userId) { }
        /// <summary>The user of that name (compared without regard to case).</summary>
        public ts_DataUser_C(TsDBA connection, string userName) : base(connection, new UserFilter { UserName = userName }, null) { }
        public ts_DataUser_C(TsDBA connection, UserFilter filter) : base(connection, filter, null) { }
    }
}
