namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Character that fills the space before a tab stop.
    /// </summary>
    public enum FillCharacter
    {
        NoCharacter = 0,
        None = NoCharacter,
        Whitespace = 1,
        Dots = 2,
        Hyphen = 3,
        Underline = 4,
    }
}
