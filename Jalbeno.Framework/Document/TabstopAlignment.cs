/*
 * Tab stop alignments; the capitalised names alias the lower-case values, and decimals has no
 * alias.
 */
namespace Jalbeno.Framework.Document
{
    public enum TabstopAlignment
    {
        left = 0,
        center = 1,
        right = 2,
        decimals = 3,
        Left = left,
        Center = center,
        Right = right
    }
}
