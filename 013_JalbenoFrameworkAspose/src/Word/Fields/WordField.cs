/*
 * Wraps one Word field, identified by its FieldStart node, and reports its type, whether the code
 * treats it as handled, and whether everything between start and end is plain text that RunText
 * can read. GetField is the factory: it picks a subclass from the field type, records nesting
 * depth and source name, and leaves EndNode null. The caller must assign EndNode before Unlinkable
 * or RunText can find the field's end. Depth is the value WordFieldsOrdering compares.
 */
using System;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;

namespace Jalbeno.Framework.Aspose.Word.Fields
{
    public abstract class WordField
    {
        /// <summary>
        /// Set by subclass constructors, such as UnhandledWordField's; FieldType and every
        /// traversal read through it, so it must be set before use.
        /// </summary>
        internal FieldStart m_startNode;
        private FieldEnd m_endNode;
        private int m_depth;
        private WordField m_parentField;
        private string m_sourceDoc;

        protected WordField(){}

        public FieldType FieldType
        {
            get { return m_startNode.FieldType; }
        }

        public FieldEnd EndNode
        {
            get { return m_endNode; }
            set { m_endNode = value; }
        }

        public FieldStart StartNode
        {
            get
            {
                return m_startNode;
            }
        }

        public WordField ParentField
        {
            get { return m_parentField; }
            set { m_parentField = value; }
        }

        public int Depth
        {
            get { return m_depth; }
        }

        /// <summary>
        /// Decided by field type alone, not by subclass: STYLEREF, TOC, NUMPAGES, PAGE and PAGEREF
        /// give false, and every other type gives true, including types wrapped as
        /// UnhandledWordField, such as DATE.
        /// </summary>
        public bool IsHandled
        {
            get
            {
                switch (FieldType)
                {
                    case FieldType.FieldStyleRef:
                    case FieldType.FieldTOC:
                    case FieldType.FieldNumPages:
                    case FieldType.FieldPage:
                    case FieldType.FieldPageRef:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public string SourceFile
        {
            get { return m_sourceDoc; }
        }

        /// <summary>
        /// Indica se il campo comprende solo testo senza specifiche di formattazione
        /// </summary>
        public bool Unlinkable
        {
            get
            {
                // Walks the document in pre-order from StartNode to EndNode. Runs and separators
                // are allowed, a nested INCLUDETEXT is skipped by jumping to its pair from
                // PairNode, and any other node type or nested field gives false. Running off the
                // document throws; if PairNode finds no pair, nextNode becomes null, the loop ends
                // and the result is false.
                Node currNode = (Node)StartNode;

                while (currNode != null)
                {
                    Node nextNode = currNode.NextPreOrder(StartNode.Document);
                    if (nextNode == EndNode)
                        return true;

                    if (nextNode == null)
                        throw new InvalidOperationException("Impossibile trovare il nodo fine per il campo!");

                    switch (nextNode.NodeType)
                    {
                        case NodeType.Run:
                        case NodeType.FieldSeparator:
                            break; //non è nidificabile

                        case NodeType.FieldStart:
                            if (((FieldStart) nextNode).FieldType == FieldType.FieldIncludeText)
                                nextNode = PairNode(nextNode, NodeType.FieldEnd);
                            else
                                return false;
                            break;

                        default:
                            return false;
                    }

                    currNode = nextNode;
                }
                return false;
            }
        }

        /// <summary>
        /// Scans only the following siblings of sourceNode, with a count that rises per FieldStart
        /// and falls per FieldEnd. It returns the first node of the requested type met while the
        /// count is 0, or -1 for FieldEnd, and null when the siblings run out. Example: an
        /// INCLUDETEXT start, a run, its end: the run leaves the count at 0, and the end brings it
        /// to -1 and is returned.
        /// </summary>
        private Node PairNode(Node sourceNode, NodeType type)
        {
            int fieldDepth = 0;

            Node neighbor = sourceNode;
            Node nextNeighbor = null;
            while (neighbor != null)
            {
                nextNeighbor = neighbor.NextSibling;
                if (nextNeighbor == null)
                    return null;

                if (nextNeighbor.NodeType == NodeType.FieldStart)
                    fieldDepth++;
                if (nextNeighbor.NodeType == NodeType.FieldEnd)
                    fieldDepth--;
                if (nextNeighbor.NodeType == type &&
                    (fieldDepth == 0 ||
                     (type == NodeType.FieldEnd && fieldDepth == -1))) // Bookmarks start inside a field, finish outside it!
                    return nextNeighbor;

                neighbor = nextNeighbor;
            }

            return null;

        }

        /// <summary>
        /// Concatenates the text of the Run siblings after StartNode, stopping at EndNode or at the
        /// first FieldSeparator, so only the field code is read. For example, start, "IF ", "x",
        /// separator, "result", end yields "IF x". Throws unless Unlinkable holds.
        /// </summary>
        public string RunText()
        {
            if (!Unlinkable)
                throw new InvalidOperationException("Campo non traducibile in testo (ci sono ancora istruzioni innestate)");

            Node currNode = null;
            currNode = StartNode;
            string current = string.Empty;

            while (currNode != null)
            {
                Node nextNode = currNode.NextSibling;

                if (nextNode == EndNode || nextNode.NodeType == NodeType.FieldSeparator)
                    return current;

                if (nextNode.NodeType == NodeType.Run)
                    current = current + ((Run)nextNode).GetText();

                currNode = nextNode;
            }

            throw new InvalidOperationException("Fine del documento raggiunta.");
        }

        public override string ToString()
        {
            // Yields, for example, "Campo FieldIf" for an IF field.
            return String.Format("Campo {0}", Enum.GetName(typeof (FieldType), ((FieldChar) StartNode).FieldType));
        }

        #region statics
            /// <summary>
            /// FieldFormula fields get WordFieldSUMPRODUCT, and any type not listed gets
            /// UnhandledWordField. m_depth and m_sourceDoc are assigned only here.
            /// </summary>
            public static WordField GetField(FieldStart startNode, int depth, string Source)
            {
                WordField wf = null;
                switch (startNode.FieldType)
                {
                    case FieldType.FieldIf:
                        wf = new WordFieldIF(startNode);
                        break;
                    case FieldType.FieldDocProperty:
                        wf = new WordFieldDOCPROPERTY(startNode);
                        break;
                    case FieldType.FieldIncludeText:
                        wf = new WordFieldINCLUDETEXT(startNode);
                        break;
                    case FieldType.FieldFormula:
                        wf = new WordFieldSUMPRODUCT(startNode);
                        break;
                    case FieldType.FieldTime:
                        wf = new WordFieldTIME(startNode);
                        break;
                    default:
                        wf = new UnhandledWordField(startNode);
                        break;
                }
                wf.m_depth = depth;
                wf.m_sourceDoc = Source;
                wf.m_endNode = null;
                return wf;
            }
        #endregion
    }
}
