/*
 * Filters resources by a list of names, compared in lower case.
 */
using System;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Selects resources by name.</summary>
    public class ResourceFilter : ts_DataFilter
    {
        /// <summary>Resource names separated by ',' or ';' (compared without regard to case).</summary>
        public string Name { get; set; }

        protected internal override void Apply(ts_Query q)
        {
            // A null Name leaves the query unfiltered.
            if (Name == null) return;
            var names = Name.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(n => n.ToLowerInvariant()).ToList();
            // Input of only separators or blanks yields no names and matches nothing; "Hat; coat"
            // becomes the parameters "hat" and "coat".
            if (names.Count == 0) q.Where("FALSE");
            else q.Where($"LOWER({q.C("Name")}) IN ({string.Join(", ", names.Select(n => q.P(n)))})");
        }
    }
}
