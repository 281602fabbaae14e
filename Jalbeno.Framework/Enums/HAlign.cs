namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Horizontal alignment of document content. Unset takes the alignment of the parent element.
    /// The lower-case, "ha" and Middle names are older names of the same values.
    /// </summary>
    public enum HAlign
    {
        Unset = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        Justified = 4,
        none = Unset,
        left = Left,
        center = Center,
        right = Right,
        Middle = Center,
        haLeft = Left,
        haCenter = Center,
        haRight = Right,
    }
}
