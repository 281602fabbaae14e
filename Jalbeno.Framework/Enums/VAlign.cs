namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Vertical alignment of document content. Unset takes the alignment of the parent element (top by default).
    /// </summary>
    public enum VAlign
    {
        Unset = 0,
        Top = 1,
        Center = 2,
        Bottom = 3,
        Middle = Center,
    }
}
