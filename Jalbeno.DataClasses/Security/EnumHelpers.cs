using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Checks of enum values read from outside (licence files, imports).</summary>
    public static class EnumHelpers
    {
        /// <summary>
        /// True if the value is a named member of its enum (no combinations, no stray numbers). A member named
        /// Unknown is the placeholder for what could not be read, so it does not count as defined.
        /// </summary>
        public static bool IsDefined<T>(T value) where T : struct, Enum
            => Enum.IsDefined(typeof(T), value) && Enum.GetName(typeof(T), value) != "Unknown";
    }
}
