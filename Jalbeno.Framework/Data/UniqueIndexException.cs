using System;

namespace Jalbeno.Framework.Data
{
    /// <summary>
    /// Saving would give a second row with the same value of a unique index.
    /// </summary>
    public class UniqueIndexException : Exception
    {
        public UniqueIndexException(string message)
            : base(message)
        {
        }

        public UniqueIndexException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public UniqueIndexException(string message, string indexName, Exception innerException = null)
            : base(message, innerException)
        {
            IndexName = indexName;
        }

        /// <summary>The name of the violated index, null if unknown.</summary>
        public string IndexName { get; }
    }
}
