/*
 * Checks the rules that AbsentApprovalConfigModule.validate applies to small configurations, each
 * built as a chain that starts with a trigger. A valid chain passes. A chain with no approval
 * node, or with an approval node that has no approvers, is refused with a matching message. A
 * configuration that holds a condition node and several approvers is serialized with
 * TinyEventStore's JSON, read back, and must match in its nodes and in its reserialized text.
 */
using Absents;
using Jalbeno.Absences.Config;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Text.Json.Serialization;
using Xunit;
using static Absents.AbstractWorkflow;

namespace Jalbeno.Tests.Absences;

/// <summary>The checks an approval configuration passes before it is stored (AbsentApprovalConfigModule.validate).</summary>
public class ApprovalConfigValidationTests
{
    /// <summary>
    /// Nodes have no label and sit at the zero position; each gets a new Guid id.
    /// </summary>
    private static GraphNode<AbsentApprovalConfigNodeDetails> Node(AbsentApprovalConfigNodeDetails details) =>
        new(NodeId.NewNodeId(Guid.NewGuid()), null, null, details, XYPositionModule.zero);

    private static AbsentApprovalConfig Config(params GraphNode<AbsentApprovalConfigNodeDetails>[] nodes)
    {
        // A chain trigger -> node1 -> node2 ..., so every node is reachable.
        var edges = nodes.Zip(nodes.Skip(1), (a, b) => Edge.New(a.Id, b.Id));
        // The request form settings are passed as null and the module list is empty.
        return new AbsentApprovalConfig("Urlaub", ListModule.OfArray(nodes), ListModule.OfSeq(edges), FSharpList<ShiftTypeId>.Empty,
            FSharpList<UserId>.Empty, null!, FSharpList<Jalbeno.DataTypes.Enums.ts_Module>.Empty);
    }

    /// <summary>
    /// Static() with no ids builds an approval node without approvers, which validate refuses.
    /// </summary>
    private static AbsentApprovalConfigNodeDetails Static(params int[] userIds) =>
        AbsentApprovalConfigNodeDetails.NewStaticApproval(new StaticApprovalStep(FSharpOption<string>.Some("Leitung"),
            ListModule.OfSeq(userIds.Select(UserId.NewUserId)), Skippable<bool>.Skip, Skippable<bool>.Skip));

    [Fact]
    public void A_trigger_followed_by_a_staffed_approval_node_is_accepted()
    {
        Assert.True(AbsentApprovalConfigModule.validate(Config(Node(AbsentApprovalConfigNodeDetails.Trigger), Node(Static(1)))).IsOk);
    }

    [Fact]
    public void A_configuration_without_an_approval_node_is_refused()
    {
        var result = AbsentApprovalConfigModule.validate(Config(Node(AbsentApprovalConfigNodeDetails.Trigger)));
        Assert.True(result.IsError);
        Assert.Contains("No approval nodes", result.ErrorValue);
    }

    [Fact]
    public void An_approval_node_without_approvers_is_refused()
    {
        var result = AbsentApprovalConfigModule.validate(Config(Node(AbsentApprovalConfigNodeDetails.Trigger), Node(Static())));
        Assert.True(result.IsError);
        // Exactly one error starts with this text.
        Assert.Single(result.ErrorValue, e => e.StartsWith("Approval node without approvers"));
    }

    [Fact]
    public void A_configuration_comes_back_unchanged_from_the_json_the_config_table_stores()
    {
        var condition = AbsentApprovalConfigNodeDetails.NewContractTypeOrContractTypeCategoryCondition(new ContractTypeOrContractTypeCategoryCondition(
            ListModule.OfArray(new[] { ContractTypeCategoryIdOrContractTypeId.NewContractTypeId(4), ContractTypeCategoryIdOrContractTypeId.NewContractTypeCategoryId(2) })));
        var config = Config(Node(AbsentApprovalConfigNodeDetails.Trigger), Node(condition), Node(Static(1, 2)));
        var json = TinyEventStore.Json.serialize(config);
        var back = TinyEventStore.Json.deserialize<AbsentApprovalConfig>(json);
        // The nodes are compared by F# structural equality; the second assert requires the
        // reserialized text to match the first serialization exactly.
        Assert.True(config.Nodes.Equals(back.Nodes));
        Assert.Equal(json, TinyEventStore.Json.serialize(back));
    }
}
