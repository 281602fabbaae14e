/*
 * Prunes and assembles approval graphs using F# lists, options and function values from C#, with
 * small FSharpFunc subclasses serving as the lambdas passed to ListModule and SeqModule.
 * removeConditionalNodes drops the conditional nodes a user fails and splices out the ones the
 * user meets by bridging their incoming edges to their outgoing edges. It then deduplicates nodes
 * and edges and keeps only what is reachable from trigger nodes; BuildApprovalGraph wraps that
 * result with the config's name. Other closures turn config graph nodes into workflow nodes,
 * flatten production role holders into a deduplicated ProductionApprovers record, lift config
 * edges onto the approval nodes generated from their ends, and pick out production role steps that
 * resolved to no nodes. Resolvers and factories keep their shared inputs, such as the database
 * context, admin ids, user and period, in fields set once by their constructors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using static Absents.AbstractWorkflow;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Absences.Config;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Node = Absents.AbstractWorkflow.Node;

namespace Absents;

public static partial class AbsentApprovalWorkflowInstance
{
    /// <summary>
    /// Returns one shared instance per T instead of allocating a new function on each call; the
    /// function hands back its argument unchanged.
    /// </summary>
    internal static FSharpFunc<T, T> Identity<T>()
    {
        return IdentityFunction<T>.Instance;
    }

    /// <summary>
    /// Pairs every source with every target, grouped by source: sources [a; b] and targets [x; y]
    /// give a→x, a→y, b→x, b→y. If either list is empty, the result is empty.
    /// </summary>
    internal static FSharpList<Edge> CollectEdges<TSource, TTarget>(FSharpList<TSource> sources, FSharpList<TTarget> targets) where TSource : INode where TTarget : INode
    {
        return ListModule.Collect(new EdgesToTargetsMapper<TSource, TTarget>(targets), sources);
    }

    /// <summary>
    /// Lazily filters for edges that start at id; the list is read only when the sequence is
    /// enumerated, so a caller that changes the list must copy the result first, as
    /// removeConditionalNodes does.
    /// </summary>
    internal static IEnumerable<Edge> EdgesFromNode(List<Edge> edges, NodeId id)
    {
        return SeqModule.Filter(new EdgeFromIdFilter(id), edges);
    }

    /// <summary>
    /// Same lazy filter as EdgesFromNode, but it matches on the target id, so it yields the edges
    /// that lead into the node.
    /// </summary>
    internal static IEnumerable<Edge> EdgesToNode(List<Edge> edges, NodeId id)
    {
        return SeqModule.Filter(new EdgeToIdFilter(id), edges);
    }

    /// <summary>
    /// Linear membership test of x in xs1 using F# structural equality. A non-empty F# list cell
    /// always has a non-null tail, so the loop stops exactly at the empty list, and an empty xs1
    /// returns false at once.
    /// </summary>
    internal static bool ContainsIncomingEdge<T>(Edge x, T e, FSharpList<Edge> xs1)
    {
        while (xs1.TailOrNull != null)
        {
            if (x.Equals(xs1.HeadOrDefault, LanguagePrimitives.GenericEqualityComparer))
            {
                return true;
            }

            xs1 = xs1.TailOrNull;
        }

        return false;
    }

    /// <summary>
    /// Same membership test as ContainsIncomingEdge, written as a for loop over the remaining
    /// cells.
    /// </summary>
    internal static bool ContainsOutgoingEdge<T>(Edge x, T e, FSharpList<Edge> xs1)
    {
        for (var rest = xs1; rest.TailOrNull != null; rest = rest.TailOrNull)
        {
            if (x.Equals(rest.HeadOrDefault, LanguagePrimitives.GenericEqualityComparer))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Immutable record pairing a production with its (role, person) approvers. Equality and
    /// hashing are structural: the production is compared first, then the approver lists element by
    /// element in order, so the same pairs in another order are not equal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ProductionApprovers : IEquatable<ProductionApprovers>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Production production;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<Role, Person>> approvers;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Production Production => production;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<Tuple<Role, Person>> Approvers => approvers;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProductionApprovers))]
        public ProductionApprovers(Production production, FSharpList<Tuple<Role, Person>> approvers)
        {
            this.production = production;
            this.approvers = approvers;
        }

        /// <summary>
        /// Formats with the %+A pattern, which prints the record with its field names and values.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProductionApprovers, string>>(new PrintfFormat<FSharpFunc<ProductionApprovers, string>, Unit, string, string, ProductionApprovers>("%+A"))
                .Invoke(this);
        }

        /// <summary>
        /// Mixes the approver list hash and then the production hash into an accumulator. At each
        /// step the new hash and the accumulator shifted left by 6 and right by 2 are added to a
        /// fixed constant. Starting from 0, the first step is just the constant plus the approver
        /// hash, so swapping the two fields would change the result.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            int hash = 0;
            hash = -1640531527 + (this.approvers.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.production) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic comparer so the hash agrees with the parameterless Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-driven equality: the productions are compared with comp first, and the approver
        /// lists only if the productions match. A null obj is unequal.
        /// </summary>
        public bool Equals(ProductionApprovers obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, production, obj.production))
                    {
                        FSharpList<Tuple<Role, Person>> left = this.approvers;
                        FSharpList<Tuple<Role, Person>> right = obj.approvers;

                        return left.Equals((object)right, comp);
                    }

                    return false;
                }

                return false;
            }

            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return (obj is ProductionApprovers other) && this.Equals(other, comp);
        }

        /// <summary>
        /// Equality under F#'s equivalence-relation semantics, in which NaN equals NaN;
        /// Equals(object) and IEquatable go through this path.
        /// </summary>
        public bool Equals(ProductionApprovers obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.
                            GenericEqualityERIntrinsic(this.production, obj.production))
                    {
                        return LanguagePrimitives.HashCompare.
                            GenericEqualityERIntrinsic(
                                this.approvers, obj.approvers);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj != null);
            }
        }

        /// <summary>
        /// Any object that isn't a ProductionApprovers, including null, is unequal.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            ProductionApprovers that = (obj as ProductionApprovers);

            if (that != null)
            {
                return Equals(that);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns the nodes and edges left after applying the user's conditions. Each conditional node
    /// the user meets is removed by joining its predecessors directly to its successors.
    /// Conditional nodes the user fails are dropped without bridging. Finally everything not
    /// reachable from a trigger is discarded.
    /// </summary>
    public static Tuple<FSharpList<AbsentApprovalNode>, FSharpList<Edge>> removeConditionalNodes(FSharpList<AbsentApprovalNode> nodes,
        FSharpList<Edge> edges, User user)
    {
        // Conditional nodes whose department/work-area or contract-type condition the user doesn't
        // meet are dropped here; all other nodes pass. Their edges are not bridged, and the
        // endpoint filter at the end removes any of their edges still left.
        var enabledNodes = ListModule.Filter(new ApproverUserFilter(user), nodes);

        FSharpList<AbsentApprovalNode> nodesToRemove;
        // Item1 holds the conditional nodes the user met, which will be spliced out; Item2 holds
        // every other node, which is kept.
        var partition = ListModule.Partition(ConditionalNodeFilter.Instance, enabledNodes);
        var nodesToKeep = partition.Item2;

        nodesToRemove = partition.Item1;

        // Mutable copy of the edges, so that bridges can be added and spliced edges removed as
        // each node is processed. Later nodes see the bridges made for earlier ones, which lets a
        // chain collapse: with A→C1→C2→B, C1 yields A→C2, then C2 yields A→B.
        var edgesCallingAndCalledBy = new List<Edge>(edges);

        var iterator = nodesToRemove;

        for (; !iterator.IsEmpty; iterator = iterator.TailOrNull)
        {
            var currentNode = iterator.HeadOrDefault;

            #region Create edges from incoming edges to outgoing edges and add them.

            // Both sets are copied into lists before the edge list changes; the lazy filters would
            // otherwise enumerate the List<Edge> while AddRange or RemoveAll modifies it, which
            // throws.
            var incoming = SeqModule.ToList(EdgesToNode(edgesCallingAndCalledBy, currentNode.NodeId));
            var outgoing = SeqModule.ToList(EdgesFromNode(edgesCallingAndCalledBy, currentNode.NodeId));
            // Every incoming source is joined to every outgoing target: A→C with C→B and C→D gives
            // A→B and A→D. A node with no incoming or no outgoing edges adds nothing and is simply
            // cut out.
            var bridgingEdges = ListModule.Collect(new EdgeChainMapper(outgoing), incoming);

            edgesCallingAndCalledBy.AddRange(bridgingEdges);

            #endregion

            // Removes every edge structurally equal to one of the node's incoming edges, and the
            // next line does the same for its outgoing edges, leaving the spliced node with no
            // edges.
            edgesCallingAndCalledBy.RemoveAll(new Predicate<Edge>(new IncomingEdgeMatcher(incoming).Invoke));

            edgesCallingAndCalledBy.RemoveAll(new Predicate<Edge>(new OutgoingEdgeMatcher(outgoing).Invoke));
        }

        // DistinctBy keeps the first node for each NodeId and the first edge for each (source,
        // target) pair, so repeated bridges between the same two nodes collapse to one regardless
        // of other edge fields.
        var nodesToKeepDistinct = SeqModule.ToList(SeqModule.DistinctBy(NodeIdSelector.Instance, nodesToKeep));
        var edgesDistinct = SeqModule.ToList(SeqModule.DistinctBy(EdgeEndpointsSelector.Instance, edgesCallingAndCalledBy));

        // The pruned lists are wrapped so that the IGraph helpers can compute triggers and
        // reachability over them.
        IGraph<AbsentApprovalNode> graphNew = new ApprovalGraph(nodesToKeepDistinct, edgesDistinct);

        // Keeps only nodes that IGraph.isReachableFromTriggers reports as reachable from the
        // graph's trigger nodes.
        var reachableNodes = ListModule.Filter(new ReachableNodeFilter(graphNew), graphNew.Nodes);

        // An edge survives only if both of its ends are among the reachable nodes, which also
        // drops the leftover edges of nodes removed by the user filter.
        return new Tuple<FSharpList<AbsentApprovalNode>, FSharpList<Edge>>(reachableNodes, ListModule.Filter(new EdgeEndpointFilter(reachableNodes), edgesDistinct));
    }

    /// <summary>
    /// Builds a reason stating that the person holds roleTypeId in p's production, identified by
    /// that production's ProductionId.
    /// </summary>
    internal static ApprovalAddedReason CreateApprovalReason(ProductionApprovers p, RoleTypeId roleTypeId)
    {
        var production = p.production;
        return ApprovalAddedReason.NewPersonHasRoleInProduction(ProductionId.NewProductionId(production.ProductionId), roleTypeId);
    }

    /// <summary>
    /// Returns a curried two-argument closure that captures the database context, admin ids, config
    /// node and role step. Callers then supply an int and a ProductionApprovers and get back either
    /// an approval node with an optional T0 or an error string.
    /// </summary>
    internal static FSharpFunc<int, FSharpFunc<ProductionApprovers, FSharpResult<Tuple<AbsentApprovalNode, FSharpOption<T0>>, string>>> CreateProductionApproverResolver<T0>(
        JalbenoContext db, FSharpList<UserId> admins, GraphNode<AbsentApprovalConfigNodeDetails> configNode,
        ProductionRoleApprovalStep productionRoleApproval)
    {
        return new ProductionApproverFactory<T0>(db, admins, configNode, productionRoleApproval);
    }

    /// <summary>
    /// Prunes nodes0 and edges0 for the user with removeConditionalNodes, then wraps the result in
    /// an AbsentApprovalGraph labelled with config.configName.
    /// </summary>
    internal static AbsentApprovalGraph BuildApprovalGraph(AbsentApprovalConfig config, User user, FSharpList<AbsentApprovalNode> nodes0, FSharpList<Edge> edges0,
        FSharpList<object> _arg72)
    {
        var cleaned = removeConditionalNodes(nodes0, edges0, user);

        return new AbsentApprovalGraph(cleaned.Item1, cleaned.Item2, FSharpOption<string>.Some(config.configName), null);
    }

    /// <summary>
    /// Unwraps a RoleTypeId to its underlying int.
    /// </summary>
    [Serializable]
    internal sealed class RoleTypeIdToInt : FSharpFunc<RoleTypeId, int>
    {
        internal RoleTypeIdToInt()
        {
        }

        public override int Invoke(RoleTypeId roleId)
        {
            return roleId.Item;
        }

        internal static readonly RoleTypeIdToInt Instance = new RoleTypeIdToInt();
    }

    /// <summary>
    /// Key that deduplicates approver pairs by person.
    /// </summary>
    [Serializable]
    internal sealed class PersonIdSelector : FSharpFunc<Tuple<Role, Person>, int>
    {
        internal PersonIdSelector()
        {
        }

        public override int Invoke(Tuple<Role, Person> tupledArg)
        {
            Person p = tupledArg.Item2;

            return p.PersonId;
        }

        internal static readonly PersonIdSelector Instance = new PersonIdSelector();
    }

    /// <summary>
    /// Captures one role and pairs it with each person it is given.
    /// </summary>
    [Serializable]
    internal sealed class RolePersonPairer : FSharpFunc<Person, Tuple<Role, Person>>
    {
        public Role role;

        internal RolePersonPairer(Role role)
        {
            this.role = role;
        }

        public override Tuple<Role, Person> Invoke(Person person)
        {
            return new Tuple<Role, Person>(this.role, person);
        }
    }

    /// <summary>
    /// Turns one (role, people) group into one (role, person) pair per person; an empty group
    /// yields nothing.
    /// </summary>
    [Serializable]
    internal sealed class RoleTupleFlattener : FSharpFunc<Tuple<Role, IEnumerable<Person>>, IEnumerable<Tuple<Role, Person>>>
    {
        internal RoleTupleFlattener()
        {
        }

        public override IEnumerable<Tuple<Role, Person>> Invoke(Tuple<Role, IEnumerable<Person>> tupledArg)
        {
            Role role = tupledArg.Item1;
            var people = tupledArg.Item2;

            return SeqModule.Map(new RolePersonPairer(role), people);
        }

        internal static readonly RoleTupleFlattener Instance = new RoleTupleFlattener();
    }

    [Serializable]
    internal sealed class ProductionApproversBuilder : FSharpFunc<Tuple<Production, IEnumerable<Tuple<Role, IEnumerable<Person>>>>, ProductionApprovers>
    {
        internal ProductionApproversBuilder()
        {
        }

        /// <summary>
        /// Flattens all role groups of a production, then keeps only the first pair per PersonId.
        /// If a person is listed under R1 and then R2, only (R1, person) remains, so each person
        /// appears once, with the first role met.
        /// </summary>
        public override ProductionApprovers Invoke(Tuple<Production, IEnumerable<Tuple<Role, IEnumerable<Person>>>> tupledArg)
        {
            Production production = tupledArg.Item1;
            IEnumerable<Tuple<Role, IEnumerable<Person>>> people = tupledArg.Item2;

            return new ProductionApprovers(production, SeqModule.ToList(SeqModule.DistinctBy(PersonIdSelector.Instance,
                SeqModule.Collect<Tuple<Role, IEnumerable<Person>>, IEnumerable<Tuple<Role, Person>>, Tuple<Role, Person>>(RoleTupleFlattener.Instance, people))));
        }

        internal static readonly ProductionApproversBuilder Instance = new ProductionApproversBuilder();
    }

    /// <summary>
    /// Two-argument function that returns the task factory at index; an index outside the array
    /// throws IndexOutOfRangeException.
    /// </summary>
    [Serializable]
    internal sealed class TaskArrayIndexer<T> : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, Task<T>>[], int, FSharpFunc<Unit, Task<T>>>
    {
        internal TaskArrayIndexer()
        {
        }

        public override FSharpFunc<Unit, Task<T>> Invoke(FSharpFunc<Unit, Task<T>>[] source, int index)
        {
            return source[index];
        }

        internal static readonly TaskArrayIndexer<T> Instance = new TaskArrayIndexer<T>();
    }

    /// <summary>
    /// Copies the id, label, description and position of a config graph node into a workflow Node
    /// that starts as Pending, with its Skippable&lt;bool&gt; field set to Skip.
    /// </summary>
    [Serializable]
    internal sealed class GraphNodeToNodeConverter : FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Node>
    {
        internal GraphNodeToNodeConverter()
        {
        }

        public override Node Invoke(GraphNode<AbsentApprovalConfigNodeDetails> x)
        {
            return new Node(x.Id, x.Label, x.Description, x.Position, WorkflowNodeStatus.Pending, Skippable<bool>.Skip);
        }

        internal static readonly GraphNodeToNodeConverter Instance = new GraphNodeToNodeConverter();
    }

    /// <summary>
    /// Holds a node and a resolver. resolveNode is not called until the thunk is invoked with unit,
    /// and the result type carries the config node alongside its resolved nodes and side effects.
    /// </summary>
    [Serializable]
    internal sealed class ResolveNodeThunk : FSharpFunc<Unit, Task<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>>>
    {
        public FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Task<FSharpResult<Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>, FSharpList<string>>>> resolveNode;

        public GraphNode<AbsentApprovalConfigNodeDetails> node;

        internal ResolveNodeThunk(FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Task<FSharpResult<Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>, FSharpList<string>>>> resolveNode,
            GraphNode<AbsentApprovalConfigNodeDetails> node)
        {
            this.resolveNode = resolveNode;
            this.node = node;
        }

        public override Task<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>> Invoke(Unit x)
        {
            return PairResultWithNode(node, resolveNode.Invoke(node));
        }
    }

    /// <summary>
    /// Maps each config node to a ResolveNodeThunk that shares the same resolver; creating the
    /// thunks does not call the resolver.
    /// </summary>
    [Serializable]
    internal sealed class ResolveNodeFactory : FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, FSharpFunc<Unit, Task<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>>>>
    {
        public FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Task<FSharpResult<Tuple<FSharpList<AbsentApprovalNode>,
            FSharpList<SideEffect>>, FSharpList<string>>>> resolveNode;

        internal ResolveNodeFactory(FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Task<FSharpResult<Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>, FSharpList<string>>>> resolveNode)
        {
            this.resolveNode = resolveNode;
        }

        public override FSharpFunc<Unit, Task<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>>> Invoke(GraphNode<AbsentApprovalConfigNodeDetails> node)
        {
            return new ResolveNodeThunk(resolveNode, node);
        }
    }

    /// <summary>
    /// Identity function handed out through Identity&lt;T&gt;.
    /// </summary>
    [Serializable]
    internal sealed class IdentityFunction<T> : FSharpFunc<T, T>
    {
        internal IdentityFunction()
        {
        }

        public override T Invoke(T x) { return x; }

        internal static readonly IdentityFunction<T> Instance = new IdentityFunction<T>();
    }

    [Serializable]
    internal sealed class ProductionRoleStepSelector : FSharpFunc<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpOption<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>>>>
    {
        internal ProductionRoleStepSelector()
        {
        }

        /// <summary>
        /// Returns Some (node, step, nodes) only when the node's details are ProductionRoleApproval
        /// and the resolved list is empty. It returns None, represented by null, for every other
        /// kind of node and for any role step that did resolve nodes, so the list in a Some is
        /// always empty.
        /// </summary>
        public override FSharpOption<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>>>
            Invoke(Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>> tupledArg)
        {
            GraphNode<AbsentApprovalConfigNodeDetails> node = tupledArg.Item1;

            var nodesSideEffectsTuple = tupledArg.Item2;
            var nodes = nodesSideEffectsTuple.Item1;

            AbsentApprovalConfigNodeDetails details = node.details;
            var length = nodes.Length;
            if (details is AbsentApprovalConfigNodeDetails.ProductionRoleApproval p)
            {
                return length != 0 ? null : FSharpOption<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>>>.Some(new Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>>(node, p.Item, nodes));
            }

            return null;
        }

        internal static readonly ProductionRoleStepSelector Instance = new ProductionRoleStepSelector();
    }

    /// <summary>
    /// Projects a resolved entry to its approval node list, dropping the config node and the side
    /// effects.
    /// </summary>
    [Serializable]
    internal sealed class ExistingNodesSelector : FSharpFunc<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<AbsentApprovalNode>>
    {
        internal ExistingNodesSelector()
        {
        }

        public override FSharpList<AbsentApprovalNode>
            Invoke(Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>> tupledArg)
        {
            Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>> nodesSideEffectsTuple = tupledArg.Item2;
            FSharpList<AbsentApprovalNode> resolvedNodes = nodesSideEffectsTuple.Item1;

            return resolvedNodes;
        }

        internal static readonly ExistingNodesSelector Instance = new ExistingNodesSelector();
    }

    /// <summary>
    /// Builds an edge from the captured source to a given target via Edge.New.
    /// </summary>
    [Serializable]
    internal sealed class EdgeFromSourceFactory<TSource, TTarget> : FSharpFunc<TTarget, Edge> where TSource : INode where TTarget : INode
    {
        public TSource src;

        internal EdgeFromSourceFactory(TSource src) { this.src = src; }

        public override Edge Invoke(TTarget target) { return Edge.New(src.NodeId, target.NodeId); }
    }

    /// <summary>
    /// For one source, builds edges to each captured target, in target order.
    /// </summary>
    [Serializable]
    internal sealed class EdgesToTargetsMapper<TSource, TTarget> : FSharpFunc<TSource, FSharpList<Edge>> where TSource : INode where TTarget : INode
    {
        public FSharpList<TTarget> targets;

        internal EdgesToTargetsMapper(FSharpList<TTarget> targets)
        {
            this.targets = targets;
        }

        public override FSharpList<Edge> Invoke(TSource src) { return ListModule.Map(new EdgeFromSourceFactory<TSource, TTarget>(src), this.targets); }
    }

    [Serializable]
    internal sealed class PredecessorEdgeBuilder : FSharpFunc<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>>, FSharpList<Edge>>
    {
        public Graph graph;

        internal PredecessorEdgeBuilder(Graph graph)
        {
            this.graph = graph;
        }

        /// <summary>
        /// For a config node, produces one edge from each predecessor to each successor in graph,
        /// that is, the edges that would link around the node: predecessors P1 and P2 with
        /// successor S give P1→S and P2→S.
        /// </summary>
        public override FSharpList<Edge> Invoke(Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, ProductionRoleApprovalStep, FSharpList<AbsentApprovalNode>> tupledArg)
        {
            var node = tupledArg.Item1;

            var predecessorsCovering = IGraph.getPredecessors<Node>(graph, node.Id);
            var successorsCovering = IGraph.successors<Node>(graph, node.Id);

            return CollectEdges<Node, Node>(predecessorsCovering, successorsCovering);
        }
    }

    /// <summary>
    /// Matches approval nodes generated from the edge's source config node. ConfigNodeId must be
    /// Some of that id, so nodes without a config id never match.
    /// </summary>
    [Serializable]
    internal sealed class EdgeSourceNodeFilter : FSharpFunc<AbsentApprovalNode, bool>
    {
        public Edge edge;

        internal EdgeSourceNodeFilter(Edge edge) { this.edge = edge; }

        public override bool Invoke(AbsentApprovalNode x)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x.ConfigNodeId, FSharpOption<NodeId>.Some(edge.sourceNodeId));
        }
    }

    /// <summary>
    /// Same as EdgeSourceNodeFilter, but for the edge's target config node.
    /// </summary>
    [Serializable]
    internal sealed class EdgeTargetNodeFilter : FSharpFunc<AbsentApprovalNode, bool>
    {
        public Edge edge;

        internal EdgeTargetNodeFilter(Edge edge) { this.edge = edge; }

        public override bool Invoke(AbsentApprovalNode x)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x.ConfigNodeId, FSharpOption<NodeId>.Some(edge.targetNodeId));
        }
    }

    /// <summary>
    /// Builds an edge from the captured approval node to a given one.
    /// </summary>
    [Serializable]
    internal sealed class NodeToEdgeMapper : FSharpFunc<AbsentApprovalNode, Edge>
    {
        public AbsentApprovalNode src;

        internal NodeToEdgeMapper(AbsentApprovalNode src) { this.src = src; }

        public override Edge Invoke(AbsentApprovalNode target) { return Edge.New(src.NodeId, target.NodeId); }
    }

    /// <summary>
    /// For one source node, builds edges to each captured target.
    /// </summary>
    [Serializable]
    internal sealed class EdgesFromNodeMapper : FSharpFunc<AbsentApprovalNode, FSharpList<Edge>>
    {
        public FSharpList<AbsentApprovalNode> targets;

        internal EdgesFromNodeMapper(FSharpList<AbsentApprovalNode> targets) { this.targets = targets; }

        public override FSharpList<Edge> Invoke(AbsentApprovalNode src) { return ListModule.Map(new NodeToEdgeMapper(src), targets); }
    }

    [Serializable]
    internal sealed class ApprovalEdgeExpander : FSharpFunc<Edge, FSharpList<Edge>>
    {
        public FSharpList<AbsentApprovalNode> approvalNodes;

        internal ApprovalEdgeExpander(FSharpList<AbsentApprovalNode> approvalNodes) { this.approvalNodes = approvalNodes; }

        /// <summary>
        /// Lifts one config edge onto the approval nodes generated from its ends. If config edge
        /// S→T produced n1 and n2 for S and m1 for T, the result is n1→m1 and n2→m1. If either end
        /// produced no nodes, the edge yields nothing.
        /// </summary>
        public override FSharpList<Edge> Invoke(Edge edge)
        {
            FSharpList<AbsentApprovalNode> sources = ListModule.Filter(new EdgeSourceNodeFilter(edge), approvalNodes);
            FSharpList<AbsentApprovalNode> targets = ListModule.Filter(new EdgeTargetNodeFilter(edge), approvalNodes);

            return ListModule.Collect(new EdgesFromNodeMapper(targets), sources);
        }
    }

    [Serializable]
    internal sealed class ApproverUserFilter : FSharpFunc<AbsentApprovalNode, bool>
    {
        public User user;

        internal ApproverUserFilter(User user) { this.user = user; }

        /// <summary>
        /// A department/work-area or contract-type condition passes only when the user meets it;
        /// every other kind of node passes. These must be the same two kinds ConditionalNodeFilter
        /// tests, because removeConditionalNodes splices out exactly the conditional nodes that
        /// pass here.
        /// </summary>
        public override bool Invoke(AbsentApprovalNode x)
        {
            AbsentApprovalNodeDetails details = x.Details;

            if (details is AbsentApprovalNodeDetails.DepartmentOrWorkareaCondition departmentCondition)
            {
                return departmentCondition.Item.UserIsInDepartmentOrWorkArea(this.user);
            }

            if (details is AbsentApprovalNodeDetails.ContractTypeOrContractTypeCategoryCondition contractCondition)
            {
                return contractCondition.Item.UserIsInContractType(this.user);
            }

            return true;
        }
    }

    /// <summary>
    /// True when the edge starts at id.
    /// </summary>
    [Serializable]
    internal sealed class EdgeFromIdFilter : FSharpFunc<Edge, bool>
    {
        public NodeId id;

        internal EdgeFromIdFilter(NodeId id) { this.id = id; }

        public override bool Invoke(Edge x) { return x.sourceNodeId.Equals(this.id, LanguagePrimitives.GenericEqualityComparer); }
    }

    /// <summary>
    /// True when the edge ends at id.
    /// </summary>
    [Serializable]
    internal sealed class EdgeToIdFilter : FSharpFunc<Edge, bool>
    {
        public NodeId id;

        internal EdgeToIdFilter(NodeId id) { this.id = id; }

        public override bool Invoke(Edge x) { return x.targetNodeId.Equals(this.id, LanguagePrimitives.GenericEqualityComparer); }
    }

    /// <summary>
    /// True for the same two condition kinds that ApproverUserFilter checks against the user.
    /// </summary>
    [Serializable]
    internal sealed class ConditionalNodeFilter : FSharpFunc<AbsentApprovalNode, bool>
    {
        internal ConditionalNodeFilter()
        {
        }

        public override bool Invoke(AbsentApprovalNode x)
        {
            return x.Details.IsDepartmentOrWorkareaCondition || x.Details.IsContractTypeOrContractTypeCategoryCondition;
        }

        internal static readonly ConditionalNodeFilter Instance = new ConditionalNodeFilter();
    }

    /// <summary>
    /// Joins an incoming edge to an outgoing one across the node between them: X→C with C→Y gives
    /// X→Y.
    /// </summary>
    [Serializable]
    internal sealed class EdgeJoiner : FSharpFunc<Edge, Edge>
    {
        public Edge incoming;

        internal EdgeJoiner(Edge incoming) { this.incoming = incoming; }

        public override Edge Invoke(Edge outgoing)
        {
            return Edge.New(incoming.sourceNodeId, outgoing.targetNodeId);
        }
    }

    /// <summary>
    /// Joins one incoming edge with each outgoing edge of the same node.
    /// </summary>
    [Serializable]
    internal sealed class EdgeChainMapper : FSharpFunc<Edge, FSharpList<Edge>>
    {
        public FSharpList<Edge> outgoing;

        internal EdgeChainMapper(FSharpList<Edge> outgoing)
        {
            this.outgoing = outgoing;
        }

        public override FSharpList<Edge> Invoke(Edge incoming) { return ListModule.Map(new EdgeJoiner(incoming), this.outgoing); }
    }

    /// <summary>
    /// Plain class rather than an FSharpFunc because its Invoke backs a Predicate&lt;Edge&gt; for
    /// List.RemoveAll; it matches edges equal to any captured incoming edge.
    /// </summary>
    [Serializable]
    internal sealed class IncomingEdgeMatcher
    {
        public FSharpList<Edge> incoming;

        public IncomingEdgeMatcher(FSharpList<Edge> incoming) { this.incoming = incoming; }

        internal bool Invoke(Edge x) { return ContainsIncomingEdge(x, x, this.incoming); }
    }

    /// <summary>
    /// Same as IncomingEdgeMatcher, but for the captured outgoing edges.
    /// </summary>
    [Serializable]
    internal sealed class OutgoingEdgeMatcher
    {
        public FSharpList<Edge> outgoing;

        public OutgoingEdgeMatcher(FSharpList<Edge> outgoing) { this.outgoing = outgoing; }

        internal bool Invoke(Edge x) { return ContainsOutgoingEdge(x, x, this.outgoing); }
    }

    /// <summary>
    /// Key that keeps one node per NodeId.
    /// </summary>
    [Serializable]
    internal sealed class NodeIdSelector : FSharpFunc<AbsentApprovalNode, NodeId>
    {
        internal NodeIdSelector()
        {
        }

        public override NodeId Invoke(AbsentApprovalNode x) { return x.NodeId; }

        internal static readonly NodeIdSelector Instance = new NodeIdSelector();
    }

    /// <summary>
    /// Key that keeps one edge per (source, target) pair; other edge fields are ignored.
    /// </summary>
    [Serializable]
    internal sealed class EdgeEndpointsSelector : FSharpFunc<Edge, Tuple<NodeId, NodeId>>
    {
        internal EdgeEndpointsSelector()
        {
        }

        public override Tuple<NodeId, NodeId> Invoke(Edge x) { return new Tuple<NodeId, NodeId>(x.sourceNodeId, x.targetNodeId); }

        internal static readonly EdgeEndpointsSelector Instance = new EdgeEndpointsSelector();
    }

    /// <summary>
    /// Used with Choose: returns Some id for trigger nodes and None, represented by null, for all
    /// others, so only trigger ids remain.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeIdSelector : FSharpFunc<AbsentApprovalNode, FSharpOption<NodeId>>
    {
        internal TriggerNodeIdSelector()
        {
        }

        public override FSharpOption<NodeId> Invoke(AbsentApprovalNode x)
        {
            if (x.Details.IsTrigger)
            {
                return FSharpOption<NodeId>.Some(x.NodeId);
            }

            return null;
        }

        internal static readonly TriggerNodeIdSelector Instance = new TriggerNodeIdSelector();
    }

    /// <summary>
    /// Minimal IGraph over fixed node and edge lists; Triggers is recomputed by scanning the nodes
    /// on every access.
    /// </summary>
    [Serializable]
    internal sealed class ApprovalGraph : IGraph<AbsentApprovalNode>
    {
        public FSharpList<AbsentApprovalNode> nodes;
        public FSharpList<Edge> edges;

        internal ApprovalGraph(FSharpList<AbsentApprovalNode> nodes, FSharpList<Edge> edges)
        {
            this.nodes = nodes;
            this.edges = edges;
        }

        FSharpList<AbsentApprovalNode> IGraph<AbsentApprovalNode>.Nodes => this.nodes;

        FSharpList<Edge> IGraph<AbsentApprovalNode>.Edges => this.edges;

        FSharpList<NodeId> IGraph<AbsentApprovalNode>.Triggers => ListModule.Choose(TriggerNodeIdSelector.Instance, this.nodes);
    }

    /// <summary>
    /// True when IGraph.isReachableFromTriggers reports the node as reachable from the graph's
    /// triggers.
    /// </summary>
    [Serializable]
    internal sealed class ReachableNodeFilter : FSharpFunc<AbsentApprovalNode, bool>
    {
        public IGraph<AbsentApprovalNode> graph;

        internal ReachableNodeFilter(IGraph<AbsentApprovalNode> graph) { this.graph = graph; }

        public override bool Invoke(AbsentApprovalNode x) { return IGraph.isReachableFromTriggers<AbsentApprovalNode>(this.graph, x.NodeId); }
    }

    /// <summary>
    /// True when the node is the edge's source.
    /// </summary>
    [Serializable]
    internal sealed class EdgeSourceMatcher : FSharpFunc<AbsentApprovalNode, bool>
    {
        public Edge x;

        internal EdgeSourceMatcher(Edge x) { this.x = x; }

        public override bool Invoke(AbsentApprovalNode y) { return y.NodeId.Equals(this.x.sourceNodeId, LanguagePrimitives.GenericEqualityComparer); }
    }

    /// <summary>
    /// True when the node is the edge's target.
    /// </summary>
    [Serializable]
    internal sealed class EdgeTargetMatcher : FSharpFunc<AbsentApprovalNode, bool>
    {
        public Edge x;

        internal EdgeTargetMatcher(Edge x) { this.x = x; }

        public override bool Invoke(AbsentApprovalNode y) { return y.NodeId.Equals(this.x.targetNodeId, LanguagePrimitives.GenericEqualityComparer); }
    }

    [Serializable]
    internal sealed class EdgeEndpointFilter : FSharpFunc<Edge, bool>
    {
        public FSharpList<AbsentApprovalNode> nodes;

        internal EdgeEndpointFilter(FSharpList<AbsentApprovalNode> nodes) { this.nodes = nodes; }

        /// <summary>
        /// An edge passes only if both its source and its target are among the captured nodes; the
        /// target is looked up only after the source is found.
        /// </summary>
        public override bool Invoke(Edge x)
        {
            if (ListModule.Exists(new EdgeSourceMatcher(x), this.nodes)) return ListModule.Exists(new EdgeTargetMatcher(x), this.nodes);
            return false;
        }
    }

    /// <summary>
    /// Unwraps a UserId to its int.
    /// </summary>
    [Serializable]
    internal sealed class UserIdToInt : FSharpFunc<UserId, int>
    {
        internal UserIdToInt()
        {
        }

        public override int Invoke(UserId userId) { return userId.Item; }

        internal static readonly UserIdToInt Instance = new UserIdToInt();
    }

    /// <summary>
    /// Passes only users whose IsUser equals true.
    /// </summary>
    [Serializable]
    internal sealed class IsUserFilter : FSharpFunc<User, bool>
    {
        internal IsUserFilter()
        {
        }

        public override bool Invoke(User x) { return x.IsUser == true; }

        internal static readonly IsUserFilter Instance = new IsUserFilter();
    }

    /// <summary>
    /// Passes only users whose IsUserGroup equals true.
    /// </summary>
    [Serializable]
    internal sealed class IsUserGroupFilter : FSharpFunc<User, bool>
    {
        internal IsUserGroupFilter()
        {
        }

        public override bool Invoke(User x) { return x.IsUserGroup == true; }

        internal static readonly IsUserGroupFilter Instance = new IsUserGroupFilter();
    }

    [Serializable]
    internal sealed class UserGroupMemberUserFilter : FSharpFunc<UserGroupMember, bool>
    {
        internal UserGroupMemberUserFilter()
        {
        }

        /// <summary>
        /// Keeps group members that have a user whose IsUser is true; a member without a user
        /// returns false before the user is read.
        /// </summary>
        public override bool Invoke(UserGroupMember x)
        {
            object memberUser = x.User;
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(memberUser, null)) return x.User.IsUser == true;
            return false;
        }

        internal static readonly UserGroupMemberUserFilter Instance = new UserGroupMemberUserFilter();
    }

    /// <summary>
    /// Projects an approval to the id of the user it is for.
    /// </summary>
    [Serializable]
    internal sealed class ApprovalUserIdSelector : FSharpFunc<Approval, UserId>
    {
        internal ApprovalUserIdSelector()
        {
        }

        public override UserId Invoke(Approval x) { return x.UserIdValue; }

        internal static readonly ApprovalUserIdSelector Instance = new ApprovalUserIdSelector();
    }

    [Serializable]
    internal sealed class PersonWithoutUsersChecker : FSharpFunc<Tuple<Role, Person>, bool>
    {
        public JalbenoContext db;

        internal PersonWithoutUsersChecker(JalbenoContext db) { this.db = db; }

        /// <summary>
        /// Asks the EF Core change tracker whether the person's Users collection has been loaded
        /// before counting it. An unloaded collection could look empty and wrongly report a person
        /// without users, so the method throws instead.
        /// </summary>
        public override bool Invoke(Tuple<Role, Person> tupledArg)
        {
            Person person = tupledArg.Item2;
            var entry = this.db.Entry(person);

            if (!entry.Collection<User>(p => p.Users).IsLoaded) throw new Exception("users not loaded");

            return person.Users.Count == 0;
        }
    }

    /// <summary>
    /// Same test as PersonWithoutUsersChecker but without the load check, so the caller must have
    /// loaded Users already.
    /// </summary>
    [Serializable]
    internal sealed class PersonHasNoUsersFilter : FSharpFunc<Tuple<Role, Person>, bool>
    {
        internal PersonHasNoUsersFilter()
        {
        }

        public override bool Invoke(Tuple<Role, Person> tupledArg)
        { Person p = tupledArg.Item2; return p.Users.Count == 0; }

        internal static readonly PersonHasNoUsersFilter Instance = new PersonHasNoUsersFilter();
    }

    /// <summary>
    /// Opposite of PersonHasNoUsersFilter: passes people with at least one user.
    /// </summary>
    [Serializable]
    internal sealed class PersonHasUsersFilter : FSharpFunc<Tuple<Role, Person>, bool>
    {
        internal PersonHasUsersFilter()
        {
        }

        public override bool Invoke(Tuple<Role, Person> tupledArg) { Person p = tupledArg.Item2; return p.Users.Count > 0; }

        internal static readonly PersonHasUsersFilter Instance = new PersonHasUsersFilter();
    }

    /// <summary>
    /// Makes a pending approval for an admin id with the reason AdminFallbackNoPersonsWithUsers and
    /// both optional values set to None.
    /// </summary>
    [Serializable]
    internal sealed class AdminFallbackApprovalFactory : FSharpFunc<UserId, Approval>
    {
        internal AdminFallbackApprovalFactory()
        {
        }

        public override Approval Invoke(UserId x)
        { return new Approval(x, ApprovalAddedReason.AdminFallbackNoPersonsWithUsers, FSharpOption<DateTimeOffset>.None, ApprovalResult.Pending, FSharpOption<string>.None); }

        internal static readonly AdminFallbackApprovalFactory Instance = new AdminFallbackApprovalFactory();
    }

    /// <summary>
    /// Turns a (role, person) pair into the person's id and a reason naming the captured production
    /// and the role's type id.
    /// </summary>
    [Serializable]
    internal sealed class PersonApprovalMapper : FSharpFunc<Tuple<Role, Person>, Tuple<PersonId, ApprovalAddedReason>>
    {
        public ProductionApprovers productionApprovers;

        internal PersonApprovalMapper(ProductionApprovers productionApprovers)
        {
            this.productionApprovers = productionApprovers;
        }

        public override Tuple<PersonId, ApprovalAddedReason>
            Invoke(Tuple<Role, Person> tupledArg)
        {
            Role role = tupledArg.Item1;

            Person person = tupledArg.Item2;

            return new Tuple<PersonId, ApprovalAddedReason>(PersonId.NewPersonId(person.PersonId), CreateApprovalReason(this.productionApprovers, RoleTypeId.NewRoleTypeId(role.RoleTypeId)));
        }
    }

    /// <summary>
    /// Same projection as ApprovalUserIdSelector, from an approval to its user id.
    /// </summary>
    [Serializable]
    internal sealed class ApprovalUserIdProjector : FSharpFunc<Approval, UserId>
    {
        internal ApprovalUserIdProjector()
        {
        }

        public override UserId Invoke(Approval x) { return x.UserIdValue; }

        internal static readonly ApprovalUserIdProjector Instance = new ApprovalUserIdProjector();
    }

    [Serializable]
    internal sealed partial class ProductionApproverFactory<T0> : OptimizedClosures.FSharpFunc<int, ProductionApprovers, FSharpResult<Tuple<AbsentApprovalNode, FSharpOption<T0>>, string>>
    {
        /// <summary>
        /// Captured state for a two-argument function of an int and a ProductionApprovers: the
        /// database context, admin ids, the config node and its production role step, all set once
        /// by the constructor.
        /// </summary>
        public JalbenoContext db;
        public FSharpList<UserId> admins;
        public GraphNode<AbsentApprovalConfigNodeDetails> configNode;
        public ProductionRoleApprovalStep roleApprovalStep;

        internal ProductionApproverFactory(JalbenoContext db, FSharpList<UserId> admins, GraphNode<AbsentApprovalConfigNodeDetails> configNode, ProductionRoleApprovalStep roleApprovalStep)
        {
            this.db = db;
            this.admins = admins;
            this.configNode = configNode;
            this.roleApprovalStep = roleApprovalStep;
        }
    }

    /// <summary>
    /// Takes the node out of a (node, optional side effect) pair.
    /// </summary>
    [Serializable]
    internal sealed class ResultNodeSelector : FSharpFunc<Tuple<AbsentApprovalNode, FSharpOption<SideEffect>>, AbsentApprovalNode>
    {
        internal ResultNodeSelector()
        {
        }

        public override AbsentApprovalNode
            Invoke(Tuple<AbsentApprovalNode, FSharpOption<SideEffect>> x) { return x.Item1; }

        internal static readonly ResultNodeSelector Instance = new ResultNodeSelector();
    }

    /// <summary>
    /// Takes the optional side effect out of the same kind of pair.
    /// </summary>
    [Serializable]
    internal sealed class ResultSideEffectSelector : FSharpFunc<Tuple<AbsentApprovalNode, FSharpOption<SideEffect>>, FSharpOption<SideEffect>>
    {
        internal ResultSideEffectSelector()
        {
        }

        public override FSharpOption<SideEffect> Invoke(Tuple<AbsentApprovalNode, FSharpOption<SideEffect>> x) { return x.Item2; }

        internal static readonly ResultSideEffectSelector Instance = new ResultSideEffectSelector();
    }

    [Serializable]
    internal sealed partial class ApproverResolverFactory : FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, Task<FSharpResult<Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>, FSharpList<string>>>>
    {
        /// <summary>
        /// Captured state for a resolver that turns a config node into a task yielding approval
        /// nodes and side effects, or a list of error strings; the service provider, user, period,
        /// context and admin ids are set once by the constructor.
        /// </summary>
        public IServiceProvider ctx;
        public User user;
        public Period period;
        public JalbenoContext db;
        public FSharpList<UserId> admins;

        internal ApproverResolverFactory(IServiceProvider ctx, User user, Period period, JalbenoContext db, FSharpList<UserId> admins)
        {
            this.ctx = ctx;
            this.user = user;
            this.period = period;
            this.db = db;
            this.admins = admins;
        }
    }

    [Serializable]
    internal sealed class EdgeIdAssigner : FSharpFunc<Edge, Edge>
    {
        internal EdgeIdAssigner()
        {
        }

        /// <summary>
        /// Gives the edge a fresh id from a new Guid while keeping its endpoints, so applying it
        /// twice to one edge yields two different ids.
        /// </summary>
        public override Edge Invoke(Edge x)
        {
            Guid edgeGuid = Guid.NewGuid();
            return new Edge(EdgeId.NewEdgeId(edgeGuid.ToString()), x.sourceNodeId, x.targetNodeId);
        }

        internal static readonly EdgeIdAssigner Instance = new EdgeIdAssigner();
    }
}
