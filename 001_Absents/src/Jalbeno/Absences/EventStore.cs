/*
 * Builds one event store for absence-request approvals and exposes it publicly. Two stateless
 * closure classes adapt Projections.apply and PureDecide.decide to the F# two-argument function
 * type that efCreate takes. Implementation.EventStore passes them to efCreate, with
 * Projections.DefaultApproval as the starting state, and keeps the result in a static field that
 * the public property reads.
 */
using System;
using Absents;
using Absents.Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using TinyEventStore;
using static TinyEventStore.EfEs;

namespace Jalbeno.Absences
{
  public static class EventStore
  {
    /// <summary>
    /// Every read returns the same instance, because the property only forwards a static readonly
    /// field set once.
    /// </summary>
    public static EfStore<
      int,
      AbsenceRequestApproval,
      PureAbsentApprovalCommand,
      PureDecide.AbsentCommandHeader,
      AbsenceRequestEvent,
      AbsenceRequestEventHeader,
      SideEffect,
      AbsentApprovalWorkflowDb> store =>
      Implementation.EventStore.Store;

    /// <summary>
    /// Subclassing the three-type-argument OptimizedClosures.FSharpFunc lets F# code call Invoke
    /// with state and event together, without building a partially applied closure.
    /// </summary>
    [Serializable]
    internal sealed class ApplyEventFunction : OptimizedClosures.FSharpFunc<
      AbsenceRequestApproval,
      EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>,
      AbsenceRequestApproval>
    {
      internal ApplyEventFunction()
      {
      }

      public override AbsenceRequestApproval Invoke(
        AbsenceRequestApproval state,
        EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader> evt)
      {
        return Projections.apply(state, evt);
      }

      /// <summary>
      /// The class holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly ApplyEventFunction Instance = new ApplyEventFunction();
    }

    [Serializable]
    internal sealed class DecideCommandFunction : OptimizedClosures.FSharpFunc<
      AbsenceRequestApproval,
      CommandEnvelope<int, PureAbsentApprovalCommand, PureDecide.AbsentCommandHeader>,
      FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>>
    {
      internal DecideCommandFunction()
      {
      }

      public override FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> Invoke(
        AbsenceRequestApproval state,
        CommandEnvelope<int, PureAbsentApprovalCommand, PureDecide.AbsentCommandHeader> command)
      {
        // On success this returns the events, each paired with its header, plus the side effects
        // to run; on failure it returns a string message.
        return PureDecide.decide(state, command);
      }

      internal static readonly DecideCommandFunction Instance = new DecideCommandFunction();
    }
  }
}
namespace Jalbeno.Absences.Implementation
{
  internal static class EventStore
  {
    internal static readonly EfStore<int, AbsenceRequestApproval, PureAbsentApprovalCommand,
        Jalbeno.Absences.PureDecide.AbsentCommandHeader, AbsenceRequestEvent, AbsenceRequestEventHeader,
        SideEffect, AbsentApprovalWorkflowDb> Store = efCreate<
      int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader,
      PureAbsentApprovalCommand, Jalbeno.Absences.PureDecide.AbsentCommandHeader, SideEffect, AbsentApprovalWorkflowDb
    >(Projections.DefaultApproval,
      Jalbeno.Absences.EventStore.ApplyEventFunction.Instance,
      Jalbeno.Absences.EventStore.DecideCommandFunction.Instance);
  }
}
