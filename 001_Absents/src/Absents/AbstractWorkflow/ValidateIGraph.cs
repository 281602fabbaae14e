using System.Collections.Generic;
using System.Linq;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>
    /// The reasons the graph cannot run, none when it is sound: it needs a trigger, unique node ids, edges between
    /// its own nodes, no cycle, and every node reachable from a trigger.
    /// </summary>
    public static IEnumerable<GraphValidationError> validateIGraph<T>(IGraph<T> graph) where T : INode
    {
        var ids = graph.Nodes.Select(n => n.NodeId).ToList();
        var known = new HashSet<NodeId>(ids);
        if (graph.Triggers.IsEmpty) yield return GraphValidationError.NoTrigger;
        foreach (var duplicate in ids.GroupBy(id => id).Where(g => g.Count() > 1)) yield return GraphValidationError.NewDuplicateNodeId(duplicate.Key);
        foreach (var edge in graph.Edges)
        {
            if (!known.Contains(edge.edgeFrom)) yield return GraphValidationError.NewEdgeToUnknownNode(edge.edgeFrom);
            if (!known.Contains(edge.edgeTo)) yield return GraphValidationError.NewEdgeToUnknownNode(edge.edgeTo);
        }
        var successors = graph.Edges.ToLookup(e => e.edgeFrom, e => e.edgeTo);

        // Depth-first from every node: a node met again while still on the path closes a cycle.
        var state = new Dictionary<NodeId, bool>(); // false: on the current path, true: done
        var cycles = new List<NodeId>();
        void Visit(NodeId id)
        {
            if (state.TryGetValue(id, out var done))
            {
                if (!done) cycles.Add(id);
                return;
            }
            state[id] = false;
            foreach (var next in successors[id]) Visit(next);
            state[id] = true;
        }
        foreach (var id in ids) Visit(id);
        foreach (var id in cycles.Distinct()) yield return GraphValidationError.NewCycle(id);

        var reached = new HashSet<NodeId>();
        var pending = new Stack<NodeId>(graph.Triggers);
        while (pending.Count > 0)
        {
            var id = pending.Pop();
            if (reached.Add(id))
                foreach (var next in successors[id]) pending.Push(next);
        }
        foreach (var id in ids.Distinct().Where(id => !reached.Contains(id))) yield return GraphValidationError.NewUnreachableNode(id);
    }
}
