/*
 * Validates an absence-approval configuration. Each check returns an F# Result whose error is a
 * single string, and validate runs them all and gathers every failure into one list. The checks
 * require exactly one trigger node and at least one approval node, call
 * approvalNodeWithoutApprovers, and pass the whole config to validateIGraph for graph validation.
 * getApprovalDetails separately pulls the static approval step payloads out of a node list. Null
 * is used here both as F# None and as the unit value.
 */
namespace Jalbeno.Absences.Config;

using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class AbsentApprovalConfigModule
{
    public static FSharpResult<Unit, string> hasOneTrigger(AbsentApprovalConfig config)
    {
        // Choose treats the null returned for non-trigger nodes as None, so only trigger nodes are
        // kept and counted.
        FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> triggerNodes = ListModule.Choose(
            FuncConvert.FromFunc<GraphNode<AbsentApprovalConfigNodeDetails>, FSharpOption<GraphNode<AbsentApprovalConfigNodeDetails>>>(
                x => x.details.IsTrigger ? FSharpOption<GraphNode<AbsentApprovalConfigNodeDetails>>.Some(x) : null),
            config.nodeList);
        switch (triggerNodes.Length)
        {
            case 1:
                return FSharpResult<Unit, string>.NewOk((Unit)null);
            // The guard handles counts of two or more; default is reached only when the count is
            // zero.
            case var _ when triggerNodes.Length > 1:
                return FSharpResult<Unit, string>.NewError("More than one triggerhasOneTrigger");
            default:
                return FSharpResult<Unit, string>.NewError("No trigger");
        }
    }
    public static FSharpList<StaticApprovalStep> getApprovalDetails(FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes)
    {
        return ListModule.Choose(
            FuncConvert.FromFunc<GraphNode<AbsentApprovalConfigNodeDetails>, FSharpOption<StaticApprovalStep>>(x =>
            {
                // Only StaticApproval nodes are kept, unwrapped to their step payload;
                // ProductionRoleApproval and all other node kinds are dropped.
                if (x.details is AbsentApprovalConfigNodeDetails.StaticApproval item) return FSharpOption<StaticApprovalStep>.Some(item.Item); else return null;
            }),
            nodes);
    }
    public static FSharpResult<Unit, string> atLeastOneApprovalNode(AbsentApprovalConfig config)
    {
        FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> approvalNodes = ListModule.Choose(
            FuncConvert.FromFunc<GraphNode<AbsentApprovalConfigNodeDetails>, FSharpOption<GraphNode<AbsentApprovalConfigNodeDetails>>>(x =>
            {
                switch (x.details)
                {
                    // Static and production-role approvals both count toward the required minimum
                    // of one.
                    case { IsStaticApproval: true }:
                        return FSharpOption<GraphNode<AbsentApprovalConfigNodeDetails>>.Some(x);
                    case { IsProductionRoleApproval: true }:
                        return FSharpOption<GraphNode<AbsentApprovalConfigNodeDetails>>.Some(x);
                    default:
                        return null;
                }
            }),
            config.nodeList);
        if (approvalNodes.Length == 0)
            return FSharpResult<Unit, string>.NewError("No approval nodes");
    
        return FSharpResult<Unit, string>.NewOk((Unit)null);
    }
    
    public static FSharpResult<Unit, string> validateGraph(AbsentApprovalConfig config)
    {
        FSharpList<Absents.AbstractWorkflow.GraphValidationError> res = SeqModule.ToList(Absents.AbstractWorkflow.validateIGraph<GraphNode<AbsentApprovalConfigNodeDetails>>(config));
        // Uses structural comparison against the empty list, so any reported error sends control
        // to the failure path.
        if (res.Equals(FSharpList<Absents.AbstractWorkflow.GraphValidationError>.Empty, LanguagePrimitives.GenericEqualityComparer))
            return FSharpResult<Unit, string>.NewOk((Unit)null);
        // Case names are concatenated with no separator, so errors named A and B yield "AB".
        var string_ = ListModule.Fold(
            FuncConvert.FromFunc<string, string, string>((s, c) => s + c),
            "",
            ListModule.Map(FuncConvert.FromFunc<Absents.AbstractWorkflow.GraphValidationError, string>(x => x.CaseName()), res));
        return FSharpResult<Unit, string>.NewError(
            PrintfModule.PrintFormatToStringThen(
                new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Graph has validation errors: %s"))
            .Invoke(string_));
    }
    
    public static FSharpResult<Unit, FSharpList<string>> validate(AbsentApprovalConfig config)
    {
        // All four checks run before any result is inspected, so every failure is reported rather
        // than only the first.
        var checks = new[]
        {
            hasOneTrigger(config),
            atLeastOneApprovalNode(config),
            approvalNodeWithoutApprovers(config),
            validateGraph(config)
        };
        var errors = new List<string>();
        foreach (var check in checks)
        {
            if (check.IsError)
                errors.Add(check.ErrorValue);
        }
        if (errors.Count == 0)
            return FSharpResult<Unit, FSharpList<string>>.NewOk((Unit)null);
        // Errors keep the order of the checks array.
        return FSharpResult<Unit, FSharpList<string>>.NewError(ListModule.OfSeq(errors));
    }
}
