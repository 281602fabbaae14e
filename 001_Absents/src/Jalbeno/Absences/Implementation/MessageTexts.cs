/*
 * Builds the fixed set of notification messages sent about absence requests. Each field pairs a
 * German subject line with a shared body instance from Jalbeno.Absences.MessageTexts. The static
 * constructor fills all eight message fields once, before any of them is first read. The messages
 * cover submission, approval and rejection, the cancellation of an approved request, reversals of
 * an earlier decision, and final decisions that differ from the recipient's own.
 */
using System.Diagnostics;
namespace Jalbeno.Absences.Implementation {
  internal static class MessageTexts {
    /// <summary>
    /// DebuggerBrowsable Never hides these fields from debugger variable windows and has no effect
    /// at run time.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message ApprovedAfterRejection;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message RejectedAfterApproval;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message ApprovedRequestCancelled;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message RequestSubmitted;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message RequestRejected;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message RequestApproved;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message RejectionReversedToApproval;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static Jalbeno.Absences.MessageTexts.Message ApprovalReversedToRejection;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Revision;

    /// <summary>
    /// The message fields are readonly, so this static constructor is the only place they can be
    /// set. To change a subject or a body, edit it here.
    /// </summary>
    static MessageTexts() {
      // Tells an approver that a request was finally approved against their decision. It pairs
      // with the rejected-then-accepted body.
      MessageTexts.ApprovedAfterRejection = new Jalbeno.Absences.MessageTexts.Message("Einem Antrag auf Abwesenheit wurde abweichend zu Ihrer Entscheidung final zugestimmt", Jalbeno.Absences.MessageTexts.RejectedThenAcceptedBody.Instance);
      MessageTexts.RejectedAfterApproval = new Jalbeno.Absences.MessageTexts.Message("Einem Antrag auf Abwesenheit wurde abweichend zu Ihrer Entscheidung final nicht zugestimmt.", Jalbeno.Absences.MessageTexts.AcceptedThenRejectedBody.Instance);
      // Goes to someone who had approved a request that was later cancelled.
      MessageTexts.ApprovedRequestCancelled = new Jalbeno.Absences.MessageTexts.Message("Ein Antrag auf Abwesenheit dem Sie zugestimmt hatten wurde storniert.", Jalbeno.Absences.MessageTexts.AcceptedThenCanceledBody.Instance);
      // Confirms submission to the requester and uses the pending-status body.
      MessageTexts.RequestSubmitted = new Jalbeno.Absences.MessageTexts.Message("Sie haben einen Antrag auf Abwesenheit gestellt.", Jalbeno.Absences.MessageTexts.RequestStatusPendingBody.Instance);
      MessageTexts.RequestRejected = new Jalbeno.Absences.MessageTexts.Message("Ihr Antrag auf Abwesenheit wurde abgelehnt.", Jalbeno.Absences.MessageTexts.RequestRejectedBody.Instance);
      MessageTexts.RequestApproved = new Jalbeno.Absences.MessageTexts.Message("Ihr Antrag auf Abwesenheit wurde angenommen.", Jalbeno.Absences.MessageTexts.RequestAcceptedBody.Instance);
      // The two reversal messages use the notice bodies, not the plain accepted or rejected bodies
      // used for the requester's own results.
      MessageTexts.RejectionReversedToApproval = new Jalbeno.Absences.MessageTexts.Message("Ein zuvor abgelehnter Antrag auf Abwesenheit wurde nun doch angenommen.", Jalbeno.Absences.MessageTexts.RequestAcceptedNoticeBody.Instance);
      MessageTexts.ApprovalReversedToRejection = new Jalbeno.Absences.MessageTexts.Message("Ein zuvor angenommener Antrag auf Abwesenheit wurde nun doch abgelehnt.", Jalbeno.Absences.MessageTexts.RequestRejectedNoticeBody.Instance);}
  }
}
