namespace Jalbeno.Framework.Document
{
    /// <summary>Renders one kind of document element into a target document.</summary>
    public interface IElementRenderer
    {
        void Render(IElement element);
    }
}
