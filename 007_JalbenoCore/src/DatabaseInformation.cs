using System;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    /// <summary>
    /// Describes the connected database; members that are unknown are reported as "N/A".
    /// </summary>
    public class DatabaseInformation
    {
        private const string NotAvailable = "N/A";
        /// <summary>
        /// Gets the name of the server the connection is related to.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName { get; private set; }

        /// <summary>
        /// Gets the name of the database the connection is related to.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Gets the server version of the connected database.
        /// </summary>
        /// <value>The server version.</value>
        public string ServerVersion { get; private set; }

        /// <summary>
        /// Gets the server edition of the connected database server.
        /// </summary>
        /// <value>The server edition.</value>
        public string ServerEdition { get; private set; }

        /// <summary>
        /// Gets the version of the connected database.
        /// </summary>
        /// <value>The database version.</value>
        public Version DatabaseVersion { get; private set; }

        public Date DatabaseDate { get; private set; }

        public string GetVersionString()
        {
            // A null version shows as "N/A".
            return DatabaseVersion != null ? DatabaseVersion.ToString() : NotAvailable;
        }

        public string GetDateString()
        {
            // A year of 1900 or earlier counts as an unset date and shows as "N/A", e.g. a default
            // value of 01.01.1900.
            return DatabaseDate.Year <= 1900 ? NotAvailable : DatabaseDate.ToShortDateString();
        }
    }
}
