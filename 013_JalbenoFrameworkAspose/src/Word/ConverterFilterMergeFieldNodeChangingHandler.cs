/*
 * Removes a table row during mail merge when text inserted into it carries the %RowRemove% marker
 * that ConverterFilterMergeFieldHandler writes for a failed filter. Only the inserted-node
 * notification acts; the other three notifications are empty.
 */
using Aspose.Words;
using Aspose.Words.Tables;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Handler managing <see cref="Word.ConverterFilterMergeFieldHandler">ConverterFilterMergeFieldHandler</see>.
    /// </summary>
    /// <seealso cref="Word.ConverterFilterMergeFieldHandler">ConverterFilterMergeFieldHandler</seealso>
    public class ConverterFilterMergeFieldNodeChangingHandler : INodeChangingCallback
    {
        #region INodeChangingCallback Members

        void INodeChangingCallback.NodeInserted(NodeChangingArgs args)
        {
            Node curNode = args.Node;

            if (curNode.NodeType == NodeType.Run)
            {
                Run node = (Run)curNode;
                if (node.Range.Text.Contains("%RowRemove%"))
                {
                    // A marker outside a table has no Row ancestor and stays in the text; a row is
                    // removed only when it still belongs to a table.
                    Row nodeRow = (Row)node.GetAncestor(NodeType.Row);
                    if (nodeRow != null)
                    {
                        if (nodeRow.ParentTable != null)
                        {
                            //examine row and remove if contains Remove command
                            nodeRow.Remove();
                        }
                    }
                }
            }

        }

        void INodeChangingCallback.NodeInserting(NodeChangingArgs args)
        {

        }


        void INodeChangingCallback.NodeRemoved(NodeChangingArgs args)
        {

        }

        void INodeChangingCallback.NodeRemoving(NodeChangingArgs args)
        {

        }


        #endregion
    }
}
