using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Outcome of an operation that yields a value on success.
    /// </summary>
    public class OperationResult<T> : OperationResult
    {
        internal OperationResult(T returnValue, bool success, string message, Exception error, bool canceledByUser = false, bool partially = false)
            : base(success, message, error, canceledByUser, partially)
        {
            ReturnValue = returnValue;
        }

        public T ReturnValue { get; }
    }
}
