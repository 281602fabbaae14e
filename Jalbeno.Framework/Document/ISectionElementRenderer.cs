/*
 * Section elements name this type so GetRenderer returns their renderer.
 */
namespace Jalbeno.Framework.Document
{
    public interface ISectionElementRenderer : IElementRenderer
    {
    }
}
