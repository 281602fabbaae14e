using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The legacy layer's shared state: the connection the loaders use, the master-data cache and the security
    /// context of the current user. The program sets <see cref="aktConnection"/> at start (from ConnectionInfo).
    /// </summary>
    public static class ts_evt
    {
        private static TsDBA s_connection;

        /// <summary>The current connection. Setting it (again) makes table and column names be read anew.</summary>
        public static TsDBA aktConnection
        {
            get => s_connection;
            set
            {
                s_connection = value;
                value?.ClearSchema();
            }
        }

        public static DataCache DataCache { get; } = new DataCache();

        public static ts_Security Security { get; set; } = new ts_Security();

        /// <summary>Empties the master-data cache and the names read from the database.</summary>
        public static void ClearCache()
        {
            DataCache.Clear();
            s_connection?.ClearSchema();
        }
    }
}
