namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    ///     The database settings of the application.
    /// </summary>
    public class DatabaseSettings
    {
        /// <summary>
        ///     Determine that the query log should be updated on appserver side on 'GetData' calls.
        /// </summary>
        public bool UpdateLog { get; set; }
    }
}
