using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What every node of a workflow graph has: its id, optional name and description, and its place in the editor.</summary>
    public interface INode
    {
        NodeId NodeId { get; }
        FSharpOption<string> Name { get; }
        FSharpOption<string> Description { get; }
        XYPosition Position { get; }
    }
}
