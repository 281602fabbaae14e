using Microsoft.FSharp.Collections;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>A workflow graph: its nodes, the edges between them and the nodes a run starts from.</summary>
    public interface IGraph<T>
    {
        FSharpList<T> Nodes { get; }
        FSharpList<Edge> Edges { get; }
        FSharpList<NodeId> Triggers { get; }
    }
}
