/*
 * Page break elements name this type as their renderer to GetRenderer.
 */
namespace Jalbeno.Framework.Document
{
    public interface IPageBrakeElementRenderer : IElementRenderer
    {
    }
}
