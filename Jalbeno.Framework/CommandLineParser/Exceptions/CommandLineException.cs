using System;

namespace Jalbeno.Framework.CommandLineParser.Exceptions
{
    /// <summary>
    /// The command line does not fit the arguments: unknown argument, missing value or missing mandatory argument.
    /// </summary>
    public class CommandLineException : Exception
    {
        public CommandLineException(string message)
            : base(message)
        {
        }

        public CommandLineException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
