/*
 * Holds eight fixed notification messages for absence requests as static fields, each built once
 * from a German subject line paired with a matching shared body instance. The cases cover a
 * decision made against an approver's vote, a cancelled approval, a submitted request, a request
 * accepted or rejected, and a decision later reversed.
 */
using System.Diagnostics;
using static Absents.CommandHandlers.MessageTexts;

namespace Absents.Implementation.CommandHandlers;

internal static class MessageTexts {
    #region "Messages"

    /// <summary>
    /// DebuggerBrowsable Never hides these fields from debugger variable windows; it does not
    /// change runtime behaviour.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message ApprovedAgainstDecisionText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message RejectedAgainstDecisionText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message ApprovalCancelledText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message RequestSubmittedText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message RequestRejectedText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message RequestAcceptedText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message PreviouslyRejectedNowAcceptedText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Message PreviouslyAcceptedNowRejectedText;

    /// <summary>
    /// Unlike the message fields this one is writable; it starts at zero and is not set in this
    /// class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static int DefaultTextIndex;

    /// <summary>
    /// The runtime calls the static constructor once, before any static member is first used, so
    /// every readonly message field is set before it can be read.
    /// </summary>
    static MessageTexts() {
      ApprovedAgainstDecisionText = new Message("Einem Antrag auf Abwesenheit wurde abweichend zu Ihrer Entscheidung final zugestimmt", RejectedThenAcceptedBody.RejectedThenAcceptedBodyInstance);
      RejectedAgainstDecisionText = new Message("Einem Antrag auf Abwesenheit wurde abweichend zu Ihrer Entscheidung final nicht zugestimmt.", AcceptedThenRejectedBody.AcceptedThenRejectedBodyInstance);
      ApprovalCancelledText = new Message("Ein Antrag auf Abwesenheit dem Sie zugestimmt hatten wurde storniert.", AcceptedThenCanceledBody.AcceptedThenCanceledBodyInstance);
      RequestSubmittedText = new Message("Sie haben einen Antrag auf Abwesenheit gestellt.", ViewRequestLinkBody.ViewRequestLinkBodyInstance);
      RequestRejectedText = new Message("Ihr Antrag auf Abwesenheit wurde abgelehnt.", RejectedLinkBody.RejectedLinkBodyInstance);
      RequestAcceptedText = new Message("Ihr Antrag auf Abwesenheit wurde angenommen.", AcceptedLinkBody.AcceptedLinkBodyInstance);
      PreviouslyRejectedNowAcceptedText = new Message("Ein zuvor abgelehnter Antrag auf Abwesenheit wurde nun doch angenommen.", AcceptedLinkBodyTwo.AcceptedLinkBodyTwoInstance);
      PreviouslyAcceptedNowRejectedText = new Message("Ein zuvor angenommener Antrag auf Abwesenheit wurde nun doch abgelehnt.", RejectedLinkBodyTwo.RejectedLinkBodyTwoInstance);
    }

    #endregion
}
