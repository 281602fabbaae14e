/*
 * Splits a WorkCreatorJob flag value into its single set bits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Tests bits 0 to 30 in ascending order; for example, 5 yields the flags 1 then 4, and None
    /// yields nothing.
    /// </summary>
    public static class WorkCreatorJobExtensions
    {
        /// <summary>The single flags set in the value.</summary>
        public static IEnumerable<WorkCreatorJob> GetSelectedEnumValues(this WorkCreatorJob value)
            => Enumerable.Range(0, 31).Select(i => (WorkCreatorJob)(1 << i)).Where(f => (value & f) != 0);
    }
}
