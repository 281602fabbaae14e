// Stand-in for Aspose.Words.DocumentBase (paid library, not served): the owner of a node tree.
namespace Aspose.Words
{
    public abstract class DocumentBase : CompositeNode
    {
        protected DocumentBase() : base(null) { Document = this; }

        public INodeChangingCallback NodeChangingCallback { get; set; }

        public Node ImportNode(Node srcNode, bool isImportChildren) => ImportNode(srcNode, isImportChildren, ImportFormatMode.UseDestinationStyles);

        /// <summary>
        /// The importFormatMode argument is ignored here, while Aspose.Words uses it to settle
        /// styles between the two documents.
        /// </summary>
        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            var clone = srcNode.Clone(isImportChildren);
            clone.Document = this;
            (clone as CompositeNode)?.SetDocument(this);
            return clone;
        }
    }
}
