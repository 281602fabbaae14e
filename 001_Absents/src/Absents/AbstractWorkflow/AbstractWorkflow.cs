namespace Absents;

/// <summary>
/// A generic workflow over a graph of nodes joined by edges: the ids, positions and graph parts the absence
/// approval graphs are built from.
/// </summary>
public static partial class AbstractWorkflow
{
}
