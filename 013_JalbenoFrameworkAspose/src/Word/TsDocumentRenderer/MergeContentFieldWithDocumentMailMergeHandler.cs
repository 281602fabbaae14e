using System;
using Aspose.Words;
using Aspose.Words.MailMerging;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// A IFieldMergingCallback implementation that modifies field values.
    /// </summary>
    public class MergeContentFieldWithDocumentMailMergeHandler : IFieldMergingCallback
    {
        /// <summary>
        /// Its first section's body nodes are copied into the target at each merge of the Content
        /// field.
        /// </summary>
        private readonly Document m_docToImport;

        public MergeContentFieldWithDocumentMailMergeHandler(Document docToImport)
        {
            m_docToImport = docToImport;
        }

        /// <summary>
        /// <see cref="IFieldMergingCallback.FieldMerging"/>.
        /// </summary>
        public void FieldMerging(FieldMergingArgs args)
        {
            // Do not perform special merging for normal fields.
            if (args.FieldName.Equals("Content", StringComparison.OrdinalIgnoreCase))
            {
                // The paragraph containing the field start.
                Paragraph paragraph = args.Field.Start.ParentParagraph;
                CompositeNode parentOfParagraph = paragraph.ParentNode;

                // Keep the insert position index ready to insert nodes from the other document.
                int importNodeIndex = parentOfParagraph.GetChildNodes(NodeType.Any, false).IndexOf(paragraph);

                // We will insert our Paragraph and the text it contains.
                foreach (CompositeNode sectionOrSubDocument in m_docToImport.Sections[0].Body.GetChildNodes(NodeType.Any, false))
                {
                    // ImportNode is needed because nodes from another document cannot be inserted
                    // directly; the copy is deep.
                    Node importNode = args.Document.ImportNode(sectionOrSubDocument, true);

                    // Insert the import node from the document instance.
                    parentOfParagraph.GetChildNodes(NodeType.Any, false).Insert(importNodeIndex, importNode);
                    // Advancing the index keeps the imported nodes in their source order.
                    importNodeIndex++;
                }

                // Remove the field as its not needed any oner, the merged nodes must be placed outside of the field.
                args.Field.Remove();
            }
        }

        /// <summary>
        /// <see cref="IFieldMergingCallback.ImageFieldMerging"/>.
        /// </summary>
        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }
    }
}
