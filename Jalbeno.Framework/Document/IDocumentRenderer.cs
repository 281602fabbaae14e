namespace Jalbeno.Framework.Document
{
    /// <summary>Renders a whole <see cref="TsDocument"/> (given to Render) into its template.</summary>
    public interface IDocumentRenderer : IElementRenderer
    {
        void Render();
    }
}
