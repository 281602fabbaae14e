using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>
    /// A workflow run as far as its events tell: the events in order, and from them the graph with each node's
    /// status. Before a Created event the run has no graph.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class WorkflowState : IEquatable<WorkflowState>, IStructuralEquatable
    {
        internal WorkflowState(FSharpList<WorkflowEngineEvent> processedEvents, FSharpOption<Graph> graph)
        {
            this.processedEvents = processedEvents;
            this.graph = graph;
        }

        /// <summary>The state the given events lead to from <see cref="zero"/>.</summary>
        public WorkflowState(FSharpList<WorkflowEngineEvent> processedEvents)
        {
            var state = processedEvents.Aggregate(zero, workflowEvolve);
            this.processedEvents = processedEvents;
            graph = state.graph;
        }

        public static WorkflowState zero { get; } = new(FSharpList<WorkflowEngineEvent>.Empty, null);

        [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpList<WorkflowEngineEvent> processedEvents { get; }

        /// <summary>The graph with the nodes' current statuses; None before the workflow was created.</summary>
        public FSharpOption<Graph> graph { get; }

        public bool IsCreated => graph != null;

        public FSharpList<Node> Nodes => graph?.Value.nodes ?? FSharpList<Node>.Empty;

        public FSharpOption<Node> TryGetNode(NodeId nodeId) => ListModule.TryFind(FuncConvert.FromFunc((Node n) => n.nodeId.Equals(nodeId)), Nodes);

        /// <summary>The node's status; Pending for a node the run does not know (yet).</summary>
        public WorkflowNodeStatus GetNodeStatus(NodeId nodeId) => TryGetNode(nodeId)?.Value.status ?? WorkflowNodeStatus.Pending;

        internal WorkflowState WithNodes(FSharpList<WorkflowEngineEvent> events, Func<Node, Node> update, FSharpList<Node> added = null, FSharpList<Edge> addedEdges = null)
        {
            var g = graph.Value;
            var nodes = ListModule.Map(FuncConvert.FromFunc(update), g.nodes);
            return new WorkflowState(events, FSharpOption<Graph>.Some(new Graph(
                addedEdges == null ? g.edges : ListModule.Append(g.edges, addedEdges),
                added == null ? nodes : ListModule.Append(nodes, added),
                g.startNodes)));
        }

        /// <summary>The run stopped: every node not yet completed is cancelled. The recorded events stay as they are.</summary>
        public WorkflowState CancelAllPendingNodes() =>
            !IsCreated ? this : WithNodes(processedEvents, n => n.status.IsPending || n.status.IsActive ? n.WithStatus(WorkflowNodeStatus.Cancelled) : n);

        private object[] Fields => new object[] { processedEvents, graph };
        public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
        public override int GetHashCode() => Structural.Hash(Fields);
        public bool Equals(WorkflowState obj) => obj != null && Structural.Equal(Fields, obj.Fields);
        public bool Equals(object obj, IEqualityComparer comp) => obj is WorkflowState s && Structural.Equal(Fields, s.Fields, comp);
        public override bool Equals(object obj) => Equals(obj as WorkflowState);
    }
}
