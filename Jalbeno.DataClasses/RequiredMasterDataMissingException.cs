using System;

namespace Jalbeno.DataClasses
{
    /// <summary>Master data a function needs (a cast status, a type, ...) is not entered.</summary>
    public class RequiredMasterDataMissingException : Exception
    {
        public RequiredMasterDataMissingException(string message) : base(message) { }
    }
}
