using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>Gives the renderers of one target format, all writing into the same target document.</summary>
    public interface IRendererFactory
    {
        /// <summary>The renderer for a renderer interface type, as named by <see cref="IElement.Renderer"/>.</summary>
        IElementRenderer GetRenderer(Type rendererType);

        /// <summary>Applies the document's margins, orientation and paper size.</summary>
        void PageSetup(TsDocument doc);

        bool SupportTemplates { get; }

        bool IsTemplateExtensionCorrect(string templateFileName);

        bool SupportsRemoveEmptyParagraphs { get; }

        void RemoveEmptyParagraphs();
    }
}
