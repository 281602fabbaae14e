/*
 * Adds no members; footer rendering is looked up by this type.
 */
namespace Jalbeno.Framework.Document
{
    public interface IFooterElementRenderer : IElementRenderer
    {
    }
}
