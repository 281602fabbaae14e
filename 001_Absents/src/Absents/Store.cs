/*
 * Builds one event store for absence approvals by passing efCreate three things: the initial
 * approval state, the same event-application function that evolve uses, and the pure decide
 * function. Decide turns a command into events and side effects, or into an error string. The
 * store is created once in a static readonly field and exposed through the store property.
 */
using System;
using TinyEventStore;
using static TinyEventStore.EfEs;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;
using Absents.Db;
using static Absents.EventStore.PureDecide;

namespace Absents
{
    public static class Store
    {
        /// <summary>
        /// Returns the same ApprovalStore instance on every call.
        /// </summary>
        public static EfStore<
            int, AbsenceRequestApproval, PureAbsentApprovalCommand, AbsentCommandHeader, AbsenceRequestEvent, AbsenceRequestEventHeader,
            SideEffect, AbsentApprovalWorkflowDb> store {
            get { return ApprovalStore; }
        }

        /// <summary>
        /// The field is set when the class is first used. apply and decide are wrapped with
        /// FuncConvert so the F# library receives F# function values.
        /// </summary>
        internal static readonly EfStore<int, AbsenceRequestApproval, PureAbsentApprovalCommand, AbsentCommandHeader, AbsenceRequestEvent, AbsenceRequestEventHeader, SideEffect, AbsentApprovalWorkflowDb>
          ApprovalStore = TinyEventStore.EfEs.efCreate<int, AbsenceRequestApproval, AbsenceRequestEvent, AbsenceRequestEventHeader, PureAbsentApprovalCommand, AbsentCommandHeader, SideEffect, AbsentApprovalWorkflowDb>(Projections.DefaultApproval,
            FuncConvert.FromFunc<AbsenceRequestApproval, EventEnvelope<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, AbsenceRequestApproval>(
                (state, evt) => Projections.apply(state, evt)),
            FuncConvert.FromFunc<AbsenceRequestApproval, CommandEnvelope<int, PureAbsentApprovalCommand, AbsentCommandHeader>, Microsoft.FSharp.Core.FSharpResult<Tuple<Microsoft.FSharp.Collections.FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, Microsoft.FSharp.Collections.FSharpList<SideEffect>>, string>>(
                (state, command) => Absents.EventStore.PureDecide.decide(state, command))
          );
    }
}
