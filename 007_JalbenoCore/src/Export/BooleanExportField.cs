using System;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Baseclass for dynamic fields containing a boolean
    /// </summary>
    /// <typeparam name="TData">The type of data record</typeparam>
    public abstract class BooleanExportField<TData> : DynamicExportField<TData, int>
    {
        /// <summary>
        /// The bool result is exported as 1 for true and 0 for false, so the format string applies
        /// to an integer.
        /// </summary>
        protected BooleanExportField(Func<TData, bool> function)
            : base(data => Convert.ToInt32(function(data)))
        {
        }
    }
}
