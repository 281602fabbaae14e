/*
 * Holds an approval graph built from a configuration as four immutable fields set once: plain
 * lists of nodes and edges, plus an optional name and description.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>The approval graph built for one requester from a configuration: its nodes and edges, and the configuration's name.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AbsentApprovalGraph
{
    /// <summary>
    /// Stores the values as given; the class declares no equality of its own, so two graphs compare
    /// by reference.
    /// </summary>
    public AbsentApprovalGraph(FSharpList<AbsentApprovalNode> nodes, FSharpList<Edge> edges, FSharpOption<string> name, FSharpOption<string> description)
    {
        this.nodes = nodes; this.edges = edges; this.name = name; this.description = description;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpList<AbsentApprovalNode> nodes { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpList<Edge> edges { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<string> name { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<string> description { get; }
}
