namespace Jalbeno.Absences;

using System.Linq;
using Microsoft.FSharp.Collections;
using Absents;
using static Absents.AbstractWorkflow;

public static partial class SideEffects
{
    /// <summary>The mail of a message text to one user, its body linking to <paramref name="url"/>.</summary>
    public static SideEffect emailSideEffect(UserId userId, MessageTexts.Message message, string url) =>
        SideEffect.NewSendEmail(Email.New(userId, message.Subject, message.Body.Invoke(url)));

    /// <summary>A new request is acknowledged to the user who filed it; the approvers are asked when their node is activated.</summary>
    public static FSharpList<SideEffect> getRequestCreatedEmails(string requestUrl, AbsentApprovalWorkflowCreated created) =>
        ListModule.Singleton(emailSideEffect(created.createdByUserId, MessageTexts.absenceRequestAcknowledgement, requestUrl));

    /// <summary>True when the command activated a node that hands on by itself but is still active, so the workflow must run again.</summary>
    public static bool isRerunNecessary(WorkflowState state, FSharpList<WorkflowEngineEvent> events) =>
        events.OfType<WorkflowEngineEvent.NodeEvent>().Any(e => e.Item1.IsActivated
            && state.TryGetNode(e.Item2)?.Value.SkipsItself == true && state.GetNodeStatus(e.Item2).IsActive);
}
