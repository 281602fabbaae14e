/*
 * Defines the commands that target a single node; its only case completes the node whose id it
 * carries.
 */
using System;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>What can be asked of one node: complete it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class NodeCommand
    {
        internal NodeCommand()
        {
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static NodeCommand NewComplete(NodeId item) => new Complete(item);

        [Serializable]
        public sealed class Complete : NodeCommand
        {
            /// <summary>
            /// Complete defines no equality of its own, so two commands for the same id are
            /// different objects under Equals.
            /// </summary>
            internal Complete(NodeId item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public NodeId Item { get; }
        }
    }
}
