/*
 * Carries the result of an operation through static factory methods only, since the constructors
 * are not public. The flags combine as follows: partial success keeps Success true, failure and
 * cancellation set it false, and only cancellation sets CanceledByUser. The generic subclass adds
 * a return value, which is default(T) on failure and on cancel.
 */
using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Outcome of an operation: success, partial success (done, with a message), failure (with message and
    /// exception) or cancelled by the user.
    /// </summary>
    public class OperationResult
    {
        protected OperationResult(bool success, string message, Exception error, bool canceledByUser = false, bool partially = false)
        {
            Success = success;
            Message = message;
            Error = error;
            CanceledByUser = canceledByUser;
            PartiallySuccess = partially;
        }

        public bool Success { get; }
        public bool PartiallySuccess { get; }
        public bool CanceledByUser { get; }
        public string Message { get; }
        public Exception Error { get; }

        public static OperationResult Succeeded() => new OperationResult(true, null, null);
        public static OperationResult<T> Succeeded<T>(T returnValue) => new OperationResult<T>(returnValue, true, null, null);
        /// <summary>
        /// A partial success still counts as Success, so callers that check only Success treat it
        /// as done. PartiallySuccess and Message tell the difference.
        /// </summary>
        public static OperationResult PartiallySucceeded(string message) => new OperationResult(true, message, null, partially: true);
        public static OperationResult PartiallySucceeded(string message, Exception error) => new OperationResult(true, message, error, partially: true);
        public static OperationResult<T> PartiallySucceeded<T>(T returnValue, string message) => new OperationResult<T>(returnValue, true, message, null, partially: true);
        public static OperationResult Failed(string message) => new OperationResult(false, message, null);
        /// <summary>
        /// A null message falls back to the exception's text, and a null error leaves the message
        /// null.
        /// </summary>
        public static OperationResult Failed(string message, Exception error) => new OperationResult(false, message ?? error?.Message, error);
        public static OperationResult Failed(Exception error) => new OperationResult(false, error?.Message, error);
        public static OperationResult<T> Failed<T>(string message) => new OperationResult<T>(default, false, message, null);
        public static OperationResult<T> Failed<T>(string message, Exception error) => new OperationResult<T>(default, false, message ?? error?.Message, error);
        /// <summary>
        /// Success is false here, so callers must check CanceledByUser to tell a cancel from a
        /// failure.
        /// </summary>
        public static OperationResult Canceled() => new OperationResult(false, null, null, canceledByUser: true);
        public static OperationResult<T> Canceled<T>() => new OperationResult<T>(default, false, null, null, canceledByUser: true);

        /// <summary>
        /// Success with no message prints "OK". A failure prints its message, else the error text,
        /// else an empty string.
        /// </summary>
        public override string ToString() => Success ? (Message ?? "OK") : Message ?? Error?.Message ?? string.Empty;
    }
}
