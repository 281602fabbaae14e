using System;

namespace Jalbeno.Framework.Extensions
{
    /// <summary>
    /// Which values JoinToString leaves out or how it writes them. Several names stand for the same flag.
    /// </summary>
    [Flags]
    public enum JoinToStringOptions
    {
        None = 0,
        Default = None,
        DefaultOptions = None,
        AllowEmptyValues = None,

        SkipNull = 1,
        SkipNullEntries = SkipNull,
        OmmitNulls = SkipNull,

        SkipEmpty = 2,
        SkipEmptyEntries = SkipEmpty,
        RemoveEmpty = SkipEmpty,

        /// <summary>Values of white space only.</summary>
        SkipWhiteSpace = 4,
        SkipWhitespaceEntries = SkipWhiteSpace,

        /// <summary>Each value once, in the order of its first appearance.</summary>
        Distinct = 8,
        MakeDistinct = Distinct,
        RemoveDuplicates = Distinct,
        RemoveDublicates = Distinct,

        /// <summary>Each value in double quotes.</summary>
        Quotes = 16,

        /// <summary>The whitespace codes in values (\n, \t, ...) become the characters (ts_String.DecodeWhitespaceCodes).</summary>
        DecodeWhitespaceCodes = 32,

        /// <summary>A null value is written as an empty text.</summary>
        UnknownToEmpty = 64,

        /// <summary>Every value must be an integer (lists of ids for queries); otherwise an ArgumentException is thrown.</summary>
        ValidateValuesAsIntegerArray = 128,

        SkipEmptyAndNull = SkipNull | SkipEmpty,
        SkipNullOrEmpty = SkipNull | SkipEmpty,
        SkipNullOrEmptyEntries = SkipNull | SkipEmpty,
        FilterNullEmptyWhitespace = SkipNull | SkipEmpty | SkipWhiteSpace,
        All = SkipNull | SkipEmpty | SkipWhiteSpace,
    }
}
