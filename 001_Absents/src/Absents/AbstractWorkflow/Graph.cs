/*
 * Holds a workflow graph as an immutable record of edges, nodes and start nodes. It is exposed
 * through IGraph<Node> so that code written against that interface can read it, and it has
 * structural equality over the three lists.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>The graph a workflow runs: its edges, its nodes and the nodes a run is triggered at.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Graph : IGraph<Node>, IEquatable<Graph>, IStructuralEquatable
    {
        /// <summary>
        /// No checks are made here; decide runs validateIGraph on a graph before it creates a
        /// workflow from it.
        /// </summary>
        public Graph(FSharpList<Edge> edges, FSharpList<Node> nodes, FSharpList<NodeId> startNodes)
        {
            this.edges = edges;
            this.nodes = nodes;
            this.startNodes = startNodes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpList<Edge> edges { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpList<Node> nodes { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpList<NodeId> startNodes { get; }

        /// <summary>
        /// The interface names map onto the record fields, with Triggers being the start nodes.
        /// </summary>
        FSharpList<Node> IGraph<Node>.Nodes => nodes;
        FSharpList<Edge> IGraph<Node>.Edges => edges;
        FSharpList<NodeId> IGraph<Node>.Triggers => startNodes;

        /// <summary>
        /// The order in which the three lists feed hashing and equality.
        /// </summary>
        private object[] Fields => new object[] { edges, nodes, startNodes };
        public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
        public override int GetHashCode() => Structural.Hash(Fields);
        public bool Equals(Graph obj) => obj != null && Structural.Equal(Fields, obj.Fields);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Graph g && Structural.Equal(Fields, g.Fields, comp);
        public override bool Equals(object obj) => Equals(obj as Graph);
    }
}
