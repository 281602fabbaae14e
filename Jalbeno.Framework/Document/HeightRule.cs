namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// How a row's height is used: at least the height, exactly the height, or as high as the
    /// content needs. The other names are aliases used by the Word and Excel renderers.
    /// </summary>
    public enum HeightRule
    {
        AtLeast = 0,
        Auto = AtLeast,
        Automatic = AtLeast,
        Exact = 1,
        ExactlyByValue = Exact,
        Minimum = Exact,
        Contained = 2,
        AtLeastMinHeight = Contained
    }
}
