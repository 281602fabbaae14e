using System;

namespace Jalbeno.Framework
{
    public static class ExceptionExtensions
    {
        /// <summary>Keeps a value for the error report in the exception's Data under <paramref name="key"/>; a later value replaces an earlier one.</summary>
        public static void AddAdditionalData(this Exception exception, string key, object value)
        {
            if (exception == null || key == null)
                return;
            exception.Data[key] = value;
        }
    }
}
