namespace Jalbeno.Framework.Document
{
    /// <summary>A hatching drawn over a cell's background.</summary>
    public enum Patterns
    {
        None = 0,
        ThinHorizontal = 1,
        LightHorizontal = ThinHorizontal,
        ThinVertical = 2,
        LightVertical = ThinVertical
    }
}
