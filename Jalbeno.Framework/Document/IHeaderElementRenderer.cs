/*
 * Adds no members; header rendering is looked up by this type.
 */
namespace Jalbeno.Framework.Document
{
    public interface IHeaderElementRenderer : IElementRenderer
    {
    }
}
