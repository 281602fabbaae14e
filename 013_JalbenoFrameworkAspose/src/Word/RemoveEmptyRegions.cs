using System.Text;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using System;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// This DocumentVisitor removes any fields between FieldStart and FieldEnd nodes that
    /// denote the given start and end strings defining the region.
    /// </summary>
    public class RemoveEmptyRegions : DocumentVisitor
    {
        /// <summary>
        /// Creates a new instance of the visitor that removes an empty
        /// mail merge region indicated with "tablestart" and "tableend" 
        /// (without the quotes).
        /// </summary>
        public RemoveEmptyRegions()
            : this(false)
        {
        }

        /// <summary>
        /// Creates a new instance of the visitor that removes an empty 
        /// mail merge region indicated with "tablestart" and "tableend" 
        /// (without the quotes).
        /// </summary>
        /// <param name="removeContainer">
        /// If set to true, the table row or the whole table containing the empty 
        /// region is removed. The default value is false.
        /// </param>
        public RemoveEmptyRegions(bool removeContainer)
        {
            mRemoveParentContainer = removeContainer;
        }

        /// <summary>
        /// Dispatched when the visitor enters a FieldStart node. 
        /// Checks if the field is the one of the merge region and marks the 
        /// field start as the beginning of the region.
        /// </summary>
        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart.FieldType == FieldType.FieldMergeField)
            {
                string fieldName = GetFieldCode(fieldStart);
                // Every merge field start is pushed so the matching end can pop its name; this
                // needs starts and ends to be balanced.
                mFieldStack.Push(fieldName);
                // Check if the field is one of the region marker types
                if (fieldName.ToLower().Contains(StartRegionText))
                {
                    // The cell is remembered only for the outermost region, and only when it sits
                    // in a table.
                    if (IsAtOuterRegion() && IsInsideTable(fieldStart))
                    {
                        //remember the cell that holds the start of the outer region
                        mStartCell =(Cell) fieldStart.GetAncestor(NodeType.Cell);
                    }

                    // Depth goes up after the check above, so the outer start marker itself stays
                    // until its end is handled.
                    mRegionDepth++;
                }
            }

            // If we are already inside a region, delete each node encountered
            if (IsInsideRegion())
                fieldStart.Remove();

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Dispatched when the visitor enters a FieldEnd node.
        /// Checks if the field is the end of the region and following this, decides whether to remove the whole row or 
        /// table.
        /// </summary>
        public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
        {
            if (fieldEnd.FieldType == FieldType.FieldMergeField)
            {
                string fieldName = (string)mFieldStack.Pop();
                // Check if the field is one of the region marker types
                if (fieldName.ToLower().Contains(EndRegionText))
                {
                    // Decreasing here means a depth of zero now marks the end of the outermost
                    // region.
                    mRegionDepth--;

                    if (IsAtOuterRegion())
                    {
                        //the end of the region reached. Now decide what to delete
                        if (IsInsideTable(fieldEnd))
                        {
                            if (mRemoveParentContainer)
                            {
                                // Start and end in the same cell remove only that row; different
                                // cells remove the whole table.
                                if (mStartCell.Equals(fieldEnd.GetAncestor(NodeType.Cell)))
                                {
                                    //Remove row only if start and end of fields are in same cell.
                                    mStartCell.ParentRow.Remove();
                                }
                                else
                                {
                                    //Remove table if start field and end field belongs to different cells
                                    mStartCell.ParentRow.ParentTable.Remove();
                                }
                            }
                        }

                        //remove the paragraph that contains the end of the region
                        fieldEnd.ParentParagraph.Remove();                        
                    }
                }

                // If we are already inside a region, delete each node encountered
                if (IsInsideRegion())
                    fieldEnd.Remove();
                
            }
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Dispatched when the visitor enters a FieldSeparator node. 
        /// Deletes the node if it is within the region.
        /// </summary>
        public override VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator)
        {
            if (IsInsideRegion())
                fieldSeparator.Remove();

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Dispatched when the visitor leaves a Paragraph node. 
        /// Deletes the node if it is within the region.
        /// </summary>
        public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
        {
            if (IsInsideRegion())
                paragraph.Remove();

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Dispatched when the visitor enters a Run node. 
        /// Deletes the node if it is within the region.
        /// </summary>
        public override VisitorAction VisitRun(Run run)
        {
            if (IsInsideRegion())
                run.Remove();

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableStart(Table table)
        {
            if (IsInsideRegion())
            {
                table.Remove();
            }

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Extracts field code string from the field.
        /// </summary>
        private string GetFieldCode(FieldStart fieldStart)
        {
            StringBuilder builder = new StringBuilder();
            // Iterate though all nodes after the FieldStart up to the FieldSeparator node
            // and retrieve text of the nodes.
            for (Node curNode = fieldStart;
                 curNode != null && curNode.NodeType != NodeType.FieldSeparator &&
                 curNode.NodeType != NodeType.FieldEnd; curNode = curNode.NextPreOrder(curNode.Document))
            {
                if (curNode.NodeType == NodeType.Run)
                    builder.Append(curNode.GetText());
            }

            return builder.ToString();
        }
        
        private bool IsInsideTable(Node node)
        {
            return node.GetAncestor(NodeType.Table) != null;
        }

        /// <summary>
        /// Returns true if current state is inside region (i.e. we already encountered start of the region, but not reached the end yet).
        /// </summary>
        private bool IsInsideRegion()
        {
            return mRegionDepth > 0;
        }

        private bool IsAtOuterRegion()
        {
            return mRegionDepth == 0;
        }

        // The field of the merge region start mark.
        private const string StartRegionText = "tablestart";
        // The field name of the merge region end mark.
        private const string EndRegionText = "tableend";
        private Cell mStartCell;
        /// <summary>
        /// Names of the merge fields that are open, matching the nesting of the field starts.
        /// </summary>
        System.Collections.Stack mFieldStack = new System.Collections.Stack();
        private bool mRemoveParentContainer;
        private int mRegionDepth;
    }
}
