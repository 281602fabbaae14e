/*
 * Turns one absence configuration into the approval graph of a single request. createApprovalGraph
 * runs the resolver for each configuration node in turn. ApproverResolverFactory.Resolve maps a
 * configuration node to request nodes by its kind, querying the database for static approvers and
 * for the productions the requester is cast in. It hands each production to
 * ProductionApproverFactory, which builds one approval node. The results of all nodes, or the
 * errors of every node, are then combined into edges and a graph by BuildApprovalGraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Absents.AbstractWorkflow;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Absences.Config;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using NodeResult = Microsoft.FSharp.Core.FSharpResult<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Absents.AbsentApprovalNode>, Microsoft.FSharp.Collections.FSharpList<Absents.SideEffect>>, Microsoft.FSharp.Collections.FSharpList<string>>;

namespace Absents;

/// <summary>The approval graph of one requester made from a configuration: each configuration node resolved to the nodes of the request.</summary>
public static partial class AbsentApprovalWorkflowInstance
{
    /// <summary>
    /// Awaits one node's resolution and tags a success with the configuration node it came from, so
    /// later steps can tell which request nodes that node produced. Errors pass through unchanged.
    /// </summary>
    internal static async Task<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>> PairResultWithNode(
        GraphNode<AbsentApprovalConfigNodeDetails> node, Task<NodeResult> result)
    {
        var r = await result;
        return r.IsError
            ? FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>.NewError(r.ErrorValue)
            : FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>.NewOk(Tuple.Create(node, r.ResultValue));
    }

    /// <summary>
    /// Resolves every node of the configuration for the requester and the days, one after the other; a production role step
    /// that found no production is bridged (its predecessors lead to its successors). Conditions the requester does not meet
    /// are then cut out (BuildApprovalGraph). Errors of all nodes are collected.
    /// </summary>
    public static async Task<FSharpResult<Tuple<AbsentApprovalGraph, FSharpList<SideEffect>>, FSharpList<string>>> createApprovalGraph(
        IServiceProvider ctx, JalbenoContext db, AbsentApprovalConfig config, User user, Period period)
    {
        // One resolver serves the whole configuration, bound to this requester, period, context
        // and admin list, so every node sees the same inputs.
        var resolveNode = new ApproverResolverFactory(ctx, user, period, db, config.adminList);
        var thunks = ListModule.Map(new ResolveNodeFactory(resolveNode), config.nodeList).ToArray();
        var resolved = new List<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>>();
        var errors = new List<string>();
        // Invokes each thunk with null as its unit argument and awaits it before moving on, so the
        // nodes resolve one after the other in configuration order. An error does not stop the
        // loop, so the messages of all nodes are gathered.
        for (var i = 0; i < thunks.Length; i++)
        {
            var r = await TaskArrayIndexer<FSharpResult<Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>>, FSharpList<string>>>.Instance.Invoke(thunks, i).Invoke(null);
            if (r.IsError) errors.AddRange(r.ErrorValue); else resolved.Add(r.ResultValue);
        }
        // Any error fails the whole graph, and no partial graph is returned.
        if (errors.Count > 0)
            return FSharpResult<Tuple<AbsentApprovalGraph, FSharpList<SideEffect>>, FSharpList<string>>.NewError(ListModule.OfSeq(errors));

        var resolvedList = ListModule.OfSeq(resolved);
        var nodes = ListModule.Collect(ExistingNodesSelector.Instance, resolvedList);
        // A graph of the configuration alone, with no start nodes. It is passed only to
        // PredecessorEdgeBuilder, to find the neighbours of production steps.
        var configGraph = new Graph(config.edgeList, ListModule.Map(GraphNodeToNodeConverter.Instance, config.nodeList), FSharpList<NodeId>.Empty);
        // Choose keeps only the resolved entries for which ProductionRoleStepSelector returns
        // Some; bridge edges are built for those.
        var bridges = ListModule.Collect(new PredecessorEdgeBuilder(configGraph), ListModule.Choose(ProductionRoleStepSelector.Instance, resolvedList));
        // Request nodes other than production approvals reuse their configuration node's id (see
        // Node in Resolve). Each production node gets a new id and keeps the configuration id as
        // its origin. For this reason, the configuration edges and bridges are expanded against
        // the full node list.
        var edges = ListModule.Collect(new ApprovalEdgeExpander(nodes), ListModule.Append(config.edgeList, bridges));
        var sideEffects = ListModule.Collect(FuncConvert.FromFunc((Tuple<GraphNode<AbsentApprovalConfigNodeDetails>, Tuple<FSharpList<AbsentApprovalNode>, FSharpList<SideEffect>>> x) => x.Item2.Item2), resolvedList);
        return FSharpResult<Tuple<AbsentApprovalGraph, FSharpList<SideEffect>>, FSharpList<string>>.NewOk(
            Tuple.Create(BuildApprovalGraph(config, user, nodes, edges, FSharpList<object>.Empty), sideEffects));
    }

    internal sealed partial class ProductionApproverFactory<T0>
    {
        /// <summary>
        /// The approval node of one production: its persons in the step's role types who have a user approve; those
        /// without a user wait as reviewers until they get one. With nobody to approve, the configuration's admins do.
        /// </summary>
        public override FSharpResult<Tuple<AbsentApprovalNode, FSharpOption<T0>>, string> Invoke(int index, ProductionApprovers p)
        {
            // Persons kept by PersonHasUsersFilter contribute one pending approval per user that
            // IsUser, with a reason built from the production and the role's type. DistinctBy
            // keeps the first approval per user. For example, someone cast in two matching roles
            // of types 5 and 7, in that order, approves once, with the type 5 reason.
            var approvals = p.approvers.Where(PersonHasUsersFilter.Instance.Invoke)
                .SelectMany(x => x.Item2.Users.Where(u => u.IsUser).Select(u => new Approval(UserId.NewUserId(u.UserId),
                    CreateApprovalReason(p, RoleTypeId.NewRoleTypeId(x.Item1.RoleTypeId)), null, ApprovalResult.Pending, null)))
                .DistinctBy(a => a.UserIdValue).ToList();
            var reviewers = ListModule.Map(new PersonApprovalMapper(p), ListModule.Filter(PersonHasNoUsersFilter.Instance, p.approvers));
            // Admins step in only when no cast person has a user, and the node still carries the
            // reviewers built above.
            if (approvals.Count == 0) approvals = admins.Select(AdminFallbackApprovalFactory.Instance.Invoke).ToList();
            if (approvals.Count == 0) return FSharpResult<Tuple<AbsentApprovalNode, FSharpOption<T0>>, string>.NewError(
                $"No approver found for production {p.production.ProductionId} and no admin in the configuration");
            var step = new ApprovalStep(ListModule.OfSeq(approvals), null, reviewers, roleApprovalStep.CanImmediatelyChangeDecision, roleApprovalStep.RejectionIsFinal, ApprovalResult.Pending);
            // Unlike nodes built by Node in Resolve, each production node gets a fresh Guid, since
            // one configuration node can yield several. The configuration id is kept as the
            // origin.
            var node = new AbsentApprovalNode(NodeId.NewNodeId(Guid.NewGuid()), AbsentApprovalNodeDetails.NewApproval(step), DateTimeOffset.Now, FSharpOption<NodeId>.Some(configNode.Id));
            return FSharpResult<Tuple<AbsentApprovalNode, FSharpOption<T0>>, string>.NewOk(Tuple.Create(node, (FSharpOption<T0>)null));
        }
    }

    internal sealed partial class ApproverResolverFactory
    {
        public override Task<NodeResult> Invoke(GraphNode<AbsentApprovalConfigNodeDetails> configNode) => Resolve(configNode);

        /// <summary>
        /// Wraps nodes in a success with no side effects; every success built in Resolve goes
        /// through here.
        /// </summary>
        private static NodeResult Ok(params AbsentApprovalNode[] nodes) => NodeResult.NewOk(Tuple.Create(ListModule.OfArray(nodes), FSharpList<SideEffect>.Empty));

        private async Task<NodeResult> Resolve(GraphNode<AbsentApprovalConfigNodeDetails> configNode)
        {
            // Builds a request node that takes the configuration node's id both as its own id and
            // as its origin, stamped with the current time.
            AbsentApprovalNode Node(AbsentApprovalNodeDetails details) => new(configNode.Id, details, DateTimeOffset.Now, FSharpOption<NodeId>.Some(configNode.Id));
            switch (configNode.Details)
            {
                case AbsentApprovalConfigNodeDetails.DepartmentOrWorkareaCondition c:
                    return Ok(Node(AbsentApprovalNodeDetails.NewDepartmentOrWorkareaCondition(c.Item)));
                case AbsentApprovalConfigNodeDetails.ContractTypeOrContractTypeCategoryCondition c:
                    return Ok(Node(AbsentApprovalNodeDetails.NewContractTypeOrContractTypeCategoryCondition(c.Item)));
                case AbsentApprovalConfigNodeDetails.NotifyUsers n:
                    return Ok(Node(AbsentApprovalNodeDetails.NewNotifyUsers(new NotifyUsers(n.Item.UserIds))));
                case AbsentApprovalConfigNodeDetails.StaticApproval s:
                {
                    // A group stands for its users, each approving for the group.
                    var ids = s.Item.UserIds.Select(u => u.Item).ToList();
                    // Loads the listed ids as users and groups, with each group's memberships and
                    // member users. Ids with no matching row are silently left out.
                    var users = await db.Users.Include(u => u.UserGroupMemberUserGroups).ThenInclude(m => m.User)
                        .Where(u => ids.Contains(u.UserId)).ToListAsync();
                    // Direct users come first in the Concat. So when a user is listed both
                    // directly and through a group, DistinctBy keeps the StaticalyDefined reason.
                    // Group members count only if UserGroupMemberUserFilter passes them.
                    var approvals = users.Where(u => u.IsUser).Select(u => Approval.New(UserId.NewUserId(u.UserId), ApprovalAddedReason.StaticalyDefined))
                        .Concat(users.Where(u => u.IsUserGroup).SelectMany(g => g.UserGroupMemberUserGroups.Where(UserGroupMemberUserFilter.Instance.Invoke)
                            .Select(m => Approval.New(UserId.NewUserId(m.UserId), ApprovalAddedReason.NewStaticalyDefinedByGroup(UserId.NewUserId(g.UserId))))))
                        .DistinctBy(a => a.UserIdValue).ToList();
                    // Reached when every listed id is unknown, is a group with no passing member,
                    // or is neither a user nor a group. The error names the node by its label, or
                    // else by its id.
                    if (approvals.Count == 0)
                        return NodeResult.NewError(ListModule.Singleton($"No approver found for node {configNode.Label?.Value ?? configNode.Id.ToString()}"));
                    return Ok(Node(AbsentApprovalNodeDetails.NewApproval(new ApprovalStep(ListModule.OfSeq(approvals), null,
                        FSharpList<Tuple<PersonId, ApprovalAddedReason>>.Empty, s.Item.CanImmediatelyChangeDecision, s.Item.RejectionIsFinal, ApprovalResult.Pending))));
                }
                case AbsentApprovalConfigNodeDetails.ProductionRoleApproval p:
                {
                    // The productions the requester is cast in during the days asked for; their persons in the step's role types approve.
                    var roleTypeIds = p.Item.RoleTypeIds.ToList();
                    // A requester without a person id is looked up as -1 instead of null.
                    var personId = user.PersonId ?? -1;
                    // The lookup skips the context's global query filters. Both ends of the period
                    // are inclusive, and each production appears once however many activities
                    // match.
                    var productionIds = await db.Casts.IgnoreQueryFilters().Where(c => c.PersonId == personId && c.Activity.Date >= period.startDate && c.Activity.Date <= period.endDate)
                        .Select(c => c.Activity.ProductionId).Distinct().ToListAsync();
                    var roles = await db.Roles.IgnoreQueryFilters().Include(r => r.Production).Where(r => productionIds.Contains(r.ProductionId) && roleTypeIds.Contains(r.RoleTypeId)).ToListAsync();
                    var roleIds = roles.Select(r => r.RoleId).ToList();
                    var casts = await db.Casts.IgnoreQueryFilters().Include(c => c.Person).ThenInclude(x => x.Users).Where(c => roleIds.Contains(c.RoleId)).ToListAsync();
                    var resolve = CreateProductionApproverResolver<SideEffect>(db, admins, configNode, p.Item);
                    var nodes = new List<AbsentApprovalNode>();
                    var errors = new List<string>();
                    // Roles are grouped by their loaded Production object. A tracking query gives
                    // one instance per production, so each production forms one group, and i is
                    // its position.
                    foreach (var (production, i) in roles.GroupBy(r => r.Production).Select((g, i) => (g, i)))
                    {
                        // Pairs each role with the distinct persons cast in it. A person in two
                        // roles appears once per role and is merged by user in
                        // ProductionApproverFactory.
                        var approvers = production.SelectMany(r => casts.Where(c => c.RoleId == r.RoleId).Select(c => c.Person).DistinctBy(x => x.PersonId).Select(x => Tuple.Create(r, x)));
                        var r = resolve.Invoke(i).Invoke(new ProductionApprovers(production.Key, ListModule.OfSeq(approvers)));
                        if (r.IsError) errors.Add(r.ErrorValue); else nodes.Add(r.ResultValue.Item1);
                    }
                    // If the requester is cast in no matching production, no node is produced, and
                    // the result is still a success with an empty list.
                    return errors.Count > 0 ? NodeResult.NewError(ListModule.OfSeq(errors)) : Ok(nodes.ToArray());
                }
                default:
                    return Ok(Node(AbsentApprovalNodeDetails.Trigger));
            }
        }
    }
}
