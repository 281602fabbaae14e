using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Flag tests on the permission option enums (typed overloads, so they win over general enum helpers).</summary>
    public static class FlagExtensions
    {
        /// <summary>True when every bit of the flag is set (a zero flag only matches a zero value).</summary>
        private static bool Has(long value, long flag) => flag == 0 ? value == 0 : (value & flag) == flag;

        private static bool Has<T>(T value, FlagType type, T[] flags) where T : struct, Enum
            => type == FlagType.Any
                ? flags.Any(f => Has(Convert.ToInt64(value), Convert.ToInt64(f)))
                : flags.All(f => Has(Convert.ToInt64(value), Convert.ToInt64(f)));

        public static bool IsFlaggedWith(this CastDataPermissions value, CastDataPermissions flag) => Has((long)value, (long)flag);
        public static bool IsFlaggedWith(this CastDataPermissions value, FlagType type, params CastDataPermissions[] flags) => Has(value, type, flags);
        public static bool IsFlaggedWith(this ActivityDataPermissions value, ActivityDataPermissions flag) => Has((long)value, (long)flag);
        public static bool IsFlaggedWith(this ActivityDataPermissions value, FlagType type, params ActivityDataPermissions[] flags) => Has(value, type, flags);
        public static bool IsFlaggedWith(this ContactDataPermission value, ContactDataPermission flag) => Has((long)value, (long)flag);
        public static bool IsFlaggedWith(this ContactDataPermission value, FlagType type, params ContactDataPermission[] flags) => Has(value, type, flags);
        public static bool IsFlaggedWith(this DienstplanArtenPermission value, DienstplanArtenPermission flag) => Has((long)value, (long)flag);
        public static bool IsFlaggedWith(this Dispo.ActivityChanges value, FlagType type, params Dispo.ActivityChanges[] flags) => Has(value, type, flags);
        /// <summary>A stored options value (an int column) tested against one option.</summary>
        public static bool IsFlaggedWith<T>(this int value, T flag) where T : struct, Enum => Has(value, Convert.ToInt64(flag));

        /// <summary>The single-bit options that are set.</summary>
        public static IEnumerable<ContactDataPermission> GetSelectedEnumValues(this ContactDataPermission value)
            => Enum.GetValues<ContactDataPermission>().Distinct().Where(v => { var n = (long)v; return n != 0 && (n & (n - 1)) == 0 && Has((long)value, n); });
    }
}
