/*
 * Wraps either a workflow-wide command or a node command in one type the engine accepts, each case
 * holding exactly the command it was built from.
 */
using System;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>A command for the workflow engine: one for the workflow as a whole or one for a node.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class WorkflowEngineCommand
    {
        internal WorkflowEngineCommand()
        {
        }

        /// <summary>
        /// The nested case classes share their names with AbstractWorkflow.WorkflowCommand and
        /// AbstractWorkflow.NodeCommand, so the outer types are named in full to tell them apart.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static WorkflowEngineCommand NewWorkflowCommand(AbstractWorkflow.WorkflowCommand item) => new WorkflowCommand(item);

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static WorkflowEngineCommand NewNodeCommand(AbstractWorkflow.NodeCommand item) => new NodeCommand(item);

        /// <summary>
        /// Neither case overrides Equals, so two wrappers around the same command compare by
        /// reference.
        /// </summary>
        [Serializable]
        public sealed class WorkflowCommand : WorkflowEngineCommand
        {
            internal WorkflowCommand(AbstractWorkflow.WorkflowCommand item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public AbstractWorkflow.WorkflowCommand Item { get; }
        }

        [Serializable]
        public sealed class NodeCommand : WorkflowEngineCommand
        {
            internal NodeCommand(AbstractWorkflow.NodeCommand item) => Item = item;
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public AbstractWorkflow.NodeCommand Item { get; }
        }
    }
}
