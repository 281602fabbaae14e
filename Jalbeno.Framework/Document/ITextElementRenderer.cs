/*
 * Text elements name this type so GetRenderer returns their renderer.
 */
namespace Jalbeno.Framework.Document
{
    public interface ITextElementRenderer : IElementRenderer
    {
    }
}
