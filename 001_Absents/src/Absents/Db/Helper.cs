/*
 * Converts between F# string options and plain strings, and between eStatusStatus and byte.
 */
using Microsoft.FSharp.Core;

namespace Absents.Db
{
    public static class Helper
    {
        /// <summary>
        /// Blank input collapses to null both ways, so Some("  ") gives null and "  " gives None.
        /// </summary>
        public static string toRawString(FSharpOption<string> x) => x == null? null : (string.IsNullOrWhiteSpace(x.Value)? null : x.Value);

        public static FSharpOption<string> fromRawString(string x) => string.IsNullOrWhiteSpace(x) ? null : FSharpOption<string>.Some(x);

        public static byte toByte(Jalbeno.DataTypes.Enums.eStatusStatus x) => (byte)x;

        public static Jalbeno.DataTypes.Enums.eStatusStatus toEnum(byte x) => (Jalbeno.DataTypes.Enums.eStatusStatus)x;
    }
}
