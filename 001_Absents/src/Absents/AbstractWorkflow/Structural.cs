/*
 * Each helper walks field arrays index by index and hands each element, or each pair, to the F#
 * generic primitives, falling back to F#'s own comparers when none is passed.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>F# structural comparison, equality and hashing over a value's fields, for the records and unions written in C#.</summary>
internal static class Structural
{
    /// <summary>
    /// Lexicographic: the first unequal field decides, so fields {1, 5} against {1, 7} give a
    /// negative result. The array b must be at least as long as a.
    /// </summary>
    public static int Compare(object[] a, object[] b, IComparer comp = null)
    {
        comp ??= LanguagePrimitives.GenericComparer;
        for (var i = 0; i < a.Length; i++)
        {
            var c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }

    public static bool Equal(object[] a, object[] b, IEqualityComparer comp = null)
    {
        comp ??= LanguagePrimitives.GenericEqualityComparer;
        for (var i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }

    public static int Hash(object[] a, IEqualityComparer comp = null)
    {
        comp ??= LanguagePrimitives.GenericEqualityComparer;
        var h = 0;
        // Each step mixes the field's hash with h shifted both ways and a fixed constant; an empty
        // array hashes to 0.
        foreach (var x in a) h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, x) + ((h << 6) + (h >> 2)));
        return h;
    }
}
