/*
 * Runs a workflow graph by commands and events. decide checks a command against the current state
 * and returns the events it leads to, and workflowEvolve folds one event into a new state. Advance
 * chains follow-up events on a local state, so one command can activate and exit several nodes.
 * Applying the returned events in order with workflowEvolve reproduces the state that Advance
 * reached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>The state after one more event of the run.</summary>
    public static WorkflowState workflowEvolve(WorkflowState state, WorkflowEngineEvent e)
    {
        // Every event is appended to the history, including kinds not handled below.
        var events = ListModule.Append(state.processedEvents, ListModule.Singleton(e));
        switch (e)
        {
            // Created replaces the graph, whatever was there before.
            case WorkflowEngineEvent.WorkflowEvent { Item: WorkflowEvent.Created created }:
                return new WorkflowState(events, FSharpOption<Graph>.Some(created.Item));
            case WorkflowEngineEvent.WorkflowEvent { Item: WorkflowEvent.NodeAdded added }:
                return state.WithNodes(events, n => n, ListModule.Singleton(added.Item1), added.Item2);
            case WorkflowEngineEvent.NodeEvent nodeEvent:
                // Activated maps to Active, Exited to Completed, and any other kind to Cancelled.
                var status = nodeEvent.Item1.IsActivated ? WorkflowNodeStatus.Active
                    : nodeEvent.Item1.IsExited ? WorkflowNodeStatus.Completed : WorkflowNodeStatus.Cancelled;
                return state.WithNodes(events, n => n.nodeId.Equals(nodeEvent.Item2) ? n.WithStatus(status) : n);
            default:
                return new WorkflowState(events, state.graph);
        }
    }

    private static FSharpResult<FSharpList<WorkflowEngineEvent>, string> Ok(IEnumerable<WorkflowEngineEvent> events) =>
        FSharpResult<FSharpList<WorkflowEngineEvent>, string>.NewOk(ListModule.OfSeq(events));

    private static FSharpResult<FSharpList<WorkflowEngineEvent>, string> Error(string message) =>
        FSharpResult<FSharpList<WorkflowEngineEvent>, string>.NewError(message);

    /// <summary>
    /// Records <paramref name="first"/>, then keeps the run going: a node that skips itself is left as soon as it is
    /// activated, and every pending node whose predecessors are all completed is activated.
    /// </summary>
    private static List<WorkflowEngineEvent> Advance(WorkflowState state, WorkflowEngineEvent first)
    {
        var events = new List<WorkflowEngineEvent>();
        // A FIFO queue, so follow-ups run after events already queued. The state is evolved after
        // each event, so later checks see earlier changes.
        var pending = new Queue<WorkflowEngineEvent>();
        pending.Enqueue(first);
        while (pending.Count > 0)
        {
            var e = pending.Dequeue();
            events.Add(e);
            state = workflowEvolve(state, e);
            // After a workflow event, such as an added node, every node that is now ready gets
            // activated. An example is a node added after its only predecessor completed.
            if (e is not WorkflowEngineEvent.NodeEvent nodeEvent)
            {
                foreach (var node in ReadyNodes(state)) pending.Enqueue(WorkflowEngineEvent.NewNodeEvent(NodeEventKind.Activated, node));
                continue;
            }
            // A self-skipping node gets its exit queued right after its activation. After an exit,
            // nodes already queued for a node event are left out, so none is activated twice. For
            // example: A's exit queues C, and a queued skip then exits B; C is still pending and
            // ready, but it is not queued again.
            if (nodeEvent.Item1.IsActivated && state.TryGetNode(nodeEvent.Item2)?.Value.SkipsItself == true)
                pending.Enqueue(WorkflowEngineEvent.NewNodeEvent(NodeEventKind.Exited, nodeEvent.Item2));
            else if (nodeEvent.Item1.IsExited)
                foreach (var node in ReadyNodes(state).Where(n => pending.All(p => !(p is WorkflowEngineEvent.NodeEvent q && q.Item2.Equals(n)))))
                    pending.Enqueue(WorkflowEngineEvent.NewNodeEvent(NodeEventKind.Activated, node));
        }
        return events;
    }

    /// <summary>Pending nodes with at least one predecessor, all of them completed.</summary>
    private static IEnumerable<NodeId> ReadyNodes(WorkflowState state)
    {
        // Requires a created graph. Start nodes have no incoming edge, so they are never ready and
        // run only through a Trigger command. The result is copied to a list before the queue
        // changes.
        var graph = state.graph.Value;
        return graph.nodes.Where(n => n.status.IsPending)
            .Select(n => n.nodeId)
            .Where(id => graph.edges.Any(e => e.edgeTo.Equals(id))
                && graph.edges.Where(e => e.edgeTo.Equals(id)).All(e => state.GetNodeStatus(e.edgeFrom).IsCompleted))
            .ToList();
    }

    /// <summary>The events a command leads to, or why it is refused.</summary>
    public static FSharpResult<FSharpList<WorkflowEngineEvent>, string> decide(WorkflowState state, WorkflowEngineCommand command)
    {
        switch (command)
        {
            case WorkflowEngineCommand.WorkflowCommand { Item: WorkflowCommand.Create create }:
                if (state.IsCreated) return Error("Workflow already created");
                // The graph is validated before any event is produced, and the case names of all
                // errors go into one message.
                var errors = validateIGraph(create.Item).Select(x => x.CaseName()).ToList();
                return errors.Count > 0
                    ? Error("Graph has validation errors: " + string.Concat(errors))
                    : Ok(new[] { WorkflowEngineEvent.NewWorkflowEvent(WorkflowEvent.NewCreated(create.Item)) });
            case WorkflowEngineCommand.WorkflowCommand { Item: WorkflowCommand.Trigger trigger }:
                if (!state.IsCreated) return Error("Workflow not created");
                // Only a listed start node that is still pending can be triggered, so each trigger
                // fires at most once.
                if (!state.graph.Value.startNodes.Contains(trigger.Item)) return Error($"{trigger.Item} is not a trigger of the workflow");
                if (!state.GetNodeStatus(trigger.Item).IsPending) return Error($"{trigger.Item} was already triggered");
                return Ok(Advance(state, WorkflowEngineEvent.NewNodeEvent(NodeEventKind.Activated, trigger.Item)));
            case WorkflowEngineCommand.WorkflowCommand { Item: WorkflowCommand.AddNode addNode }:
                if (!state.IsCreated) return Error("Workflow not created");
                if (state.TryGetNode(addNode.Item1) != null) return Error($"{addNode.Item1} is already in the workflow");
                // The added node has no details or label, sits at position zero, is Pending, and
                // has its skip flag included as false. Advance then activates it if its
                // predecessors are already complete.
                var node = new Node(addNode.Item1, null, null, XYPositionModule.zero, WorkflowNodeStatus.Pending, Skippable<bool>.NewInclude(false));
                return Ok(Advance(state, WorkflowEngineEvent.NewWorkflowEvent(WorkflowEvent.NewNodeAdded(node, addNode.Item2))));
            case WorkflowEngineCommand.NodeCommand { Item: NodeCommand.Complete complete }:
                if (!state.IsCreated) return Error("Workflow not created");
                if (state.TryGetNode(complete.Item) == null) return Error($"{complete.Item} is not in the workflow");
                // Completing a completed node changes nothing: several reviews may complete one step.
                if (state.GetNodeStatus(complete.Item).IsCompleted) return Ok(Enumerable.Empty<WorkflowEngineEvent>());
                // Pending and cancelled nodes cannot be completed.
                if (!state.GetNodeStatus(complete.Item).IsActive) return Error($"{complete.Item} is not active");
                return Ok(Advance(state, WorkflowEngineEvent.NewNodeEvent(NodeEventKind.Exited, complete.Item)));
            default:
                // Commands not matched above are refused, not ignored.
                return Error("Unknown workflow command");
        }
    }
}
