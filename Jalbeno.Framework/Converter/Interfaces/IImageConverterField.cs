namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>A converter field that gives an image instead of text.</summary>
    public interface IImageConverterField : IConverterField
    {
    }
}
