/*
 * Answers questions about a graph's edges by scanning its node and edge lists afresh on each call,
 * with nothing cached, so a call costs about nodes times edges. Results keep the order of
 * graph.Nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>Questions about the nodes of a graph along its edges.</summary>
    public static class IGraph
    {
        /// <summary>
        /// A node appears once even when several parallel edges lead from it to id, because each
        /// node is tested only once.
        /// </summary>
        public static FSharpList<T> getPredecessors<T>(IGraph<T> graph, NodeId id) where T : INode =>
            ListModule.OfSeq(graph.Nodes.Where(n => graph.Edges.Any(e => e.edgeTo.Equals(id) && e.edgeFrom.Equals(n.NodeId))));

        public static FSharpList<T> successors<T>(IGraph<T> graph, NodeId id) where T : INode =>
            ListModule.OfSeq(graph.Nodes.Where(n => graph.Edges.Any(e => e.edgeFrom.Equals(id) && e.edgeTo.Equals(n.NodeId))));

        public static bool isReachableFromTriggers<T>(IGraph<T> graph, NodeId id) where T : INode
        {
            var reached = new HashSet<NodeId>();
            var pending = new Stack<NodeId>(graph.Triggers);
            while (pending.Count > 0)
            {
                var next = pending.Pop();
                // A node already reached is skipped, so a cycle such as A to B to A ends after B's
                // successor A is popped a second time.
                if (!reached.Add(next)) continue;
                foreach (var e in graph.Edges.Where(e => e.edgeFrom.Equals(next))) pending.Push(e.edgeTo);
            }
            return reached.Contains(id);
        }
    }
}
