/*
 * Models the workflow commands as an abstract base with one sealed nested class per case. Callers
 * build them through the static New factories, which return the base type, and tell the cases
 * apart by type test.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What can be asked of a workflow as a whole: create it from a graph, start it at a trigger, or add a node.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WorkflowCommand
    {
        /// <summary>
        /// The internal constructor stops types outside this assembly from deriving new cases.
        /// </summary>
        internal WorkflowCommand()
        {
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static WorkflowCommand NewCreate(Graph item) => new Create(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static WorkflowCommand NewTrigger(NodeId item) => new Trigger(item);

        /// <summary>
        /// The edges are stored as given, and nothing here checks which nodes they join.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static WorkflowCommand NewAddNode(NodeId item1, FSharpList<Edge> item2) => new AddNode(item1, item2);

        [Serializable]
        public sealed class Create : WorkflowCommand
        {
            internal Create(Graph item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public Graph Item { get; }
        }

        [Serializable]
        public sealed class Trigger : WorkflowCommand
        {
            internal Trigger(NodeId item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public NodeId Item { get; }
        }

        /// <summary>A new node, joined to the graph by the given edges.</summary>
        [Serializable]
        public sealed class AddNode : WorkflowCommand
        {
            internal AddNode(NodeId item1, FSharpList<Edge> item2)
            {
                Item1 = item1;
                Item2 = item2;
            }

            /// <summary>
            /// The mapping attributes give the case index first and the field's position in the
            /// case second, so AddNode's node id and edges are fields 0 and 1 of case 2.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)] public NodeId Item1 { get; }
            [CompilationMapping(SourceConstructFlags.Field, 2, 1)] public FSharpList<Edge> Item2 { get; }
        }
    }
}
