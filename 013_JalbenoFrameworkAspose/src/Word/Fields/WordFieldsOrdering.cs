using System.Collections.Generic;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    /// <summary>
    /// Confronta due istanze di <see cref="WordField"/> e le ordina per <see cref="WordField.Depth">Profondità</see>
    /// </summary>
    public class WordFieldsOrdering : Comparer<WordField>
    {
        public override int Compare(WordField x, WordField y)
        {
            // Lower depth sorts first; subtraction is safe for ordinary depth values far from int
            // limits.
            return x.Depth - y.Depth;
        }
    }
}
