using System;

namespace Jalbeno.Framework.Exceptions
{
    /// <summary>
    /// The current user lacks the right to read or change the data asked for.
    /// </summary>
    public class NoUserRightsException : Exception
    {
        public NoUserRightsException()
            : base("No user rights.")
        {
        }

        public NoUserRightsException(string message)
            : base(message)
        {
        }

        public NoUserRightsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
