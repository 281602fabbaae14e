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
    }
}
