/*
 * Holds the function objects and resumable-code steps that match newly added users to the persons
 * named in absence approval steps, and that walk person statuses and approver requests
 * asynchronously. The user side runs as a chain: AddedUserSelector keeps Added users,
 * ApprovalStepSelector keeps approval steps, and ApprovalStepUserResolver with NewUserResolver and
 * PersonUserMatcher turns each step into (PersonId, UserId) pairs. PersonStatusLoop and
 * EnumeratorMoveNext share one enumerator and run PersonStatusResolver for each status.
 * PersonStatusResolver rehydrates the request and hands the result through TaskResultContinuation
 * to ResolveRequestContinuation. The newUsers list and the requestIdsWhereUserCanBeResolved list
 * are passed by reference into every closure, so all of them see the same instances.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;

namespace AbsenceApprovals;

internal static partial class AbsenceWorkflowClosures
{
    /// <summary>
    /// Picks User entities in the Added state from (entity state, entity) pairs. A non-User value
    /// or any other state gives None, which F# represents as null.
    /// </summary>
    [Serializable]
    internal sealed class AddedUserSelector : FSharpFunc<KeyValuePair<Microsoft.EntityFrameworkCore.EntityState, object?>, FSharpOption<Jalbeno.Data.Models.User>>
    {
        public override FSharpOption<Jalbeno.Data.Models.User>? Invoke(KeyValuePair<Microsoft.EntityFrameworkCore.EntityState, object?> x)
            => x.Value is Jalbeno.Data.Models.User { } u && x.Key is Microsoft.EntityFrameworkCore.EntityState.Added ? FSharpOption<Jalbeno.Data.Models.User>.Some(u) : null;
        /// <summary>
        /// Has no fields, so one shared instance serves every call.
        /// </summary>
        internal static readonly AddedUserSelector Instance = new AddedUserSelector();
    }

    /// <summary>
    /// Maps a user to a (PersonId, UserId) pair only when the user's PersonId equals the captured
    /// person. For example, with a captured person holding 7, a user with PersonId 7 and UserId 42
    /// gives Some((7, 42)). A user with PersonId 9 or a null PersonId gives None.
    /// </summary>
    [Serializable]
    internal sealed class PersonUserMatcher : FSharpFunc<Jalbeno.Data.Models.User, FSharpOption<Tuple<Absents.PersonId, Absents.UserId>>>
    {
        /// <summary>
        /// This is the person every user is compared against. Its item holds the raw id that is
        /// checked against User.PersonId.
        /// </summary>
        public Absents.PersonId personId;

        internal PersonUserMatcher(Absents.PersonId personId)
        {
            this.personId = personId;
        }

        /// <summary>
        /// The captured personId object itself is put in the result rather than a new one. UserId
        /// is built from the user's raw id.
        /// </summary>
        public override FSharpOption<Tuple<Absents.PersonId, Absents.UserId>>? Invoke(Jalbeno.Data.Models.User u) => u.PersonId is { } p && p == personId.item ? FSharpOption<Tuple<Absents.PersonId, Absents.UserId>>.Some(new Tuple<Absents.PersonId, Absents.UserId>(personId, Absents.UserId.NewUserId(u.UserId))) : null;
    }

    /// <summary>
    /// Takes one (PersonId, ApprovalAddedReason) entry and returns every new user linked to that
    /// person. The reason in Item2 is ignored.
    /// </summary>
    [Serializable]
    internal sealed class NewUserResolver : FSharpFunc<Tuple<Absents.PersonId, Absents.ApprovalAddedReason>, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>
    {
        /// <summary>
        /// These are the candidate users. Result order follows this list, and an empty list gives
        /// an empty result.
        /// </summary>
        public FSharpList<Jalbeno.Data.Models.User> newUsers;

        internal NewUserResolver(FSharpList<Jalbeno.Data.Models.User> newUsers)
        {
            this.newUsers = newUsers;
        }

        /// <summary>
        /// Choose keeps only the Some results. If two users share the same PersonId, both pairs are
        /// returned.
        /// </summary>
        public override FSharpList<Tuple<Absents.PersonId, Absents.UserId>> Invoke(Tuple<Absents.PersonId, Absents.ApprovalAddedReason> tupledArg)
            => Microsoft.FSharp.Collections.ListModule.Choose(new PersonUserMatcher(tupledArg.Item1), newUsers);
    }

    /// <summary>
    /// Flattens an approval step into the (PersonId, UserId) pairs for all of its alm entries.
    /// </summary>
    [Serializable]
    internal sealed class ApprovalStepUserResolver : FSharpFunc<Absents.ApprovalStep, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>
    {
        public FSharpList<Jalbeno.Data.Models.User> newUsers;

        internal ApprovalStepUserResolver(FSharpList<Jalbeno.Data.Models.User> newUsers)
        {
            this.newUsers = newUsers;
        }

        /// <summary>
        /// Collect runs NewUserResolver on each alm entry and joins the lists in alm order. A step
        /// whose entries match no new user gives an empty list.
        /// </summary>
        public override FSharpList<Tuple<Absents.PersonId, Absents.UserId>> Invoke(Absents.ApprovalStep x)
            => Microsoft.FSharp.Collections.ListModule.Collect(new NewUserResolver(newUsers), x.alm);
    }

    /// <summary>
    /// Keeps only nodes whose als is the Approval case and returns the step inside. Any other case
    /// gives None.
    /// </summary>
    [Serializable]
    internal sealed class ApprovalStepSelector : FSharpFunc<Absents.AbsentApprovalNode, FSharpOption<Absents.ApprovalStep>>
    {
        public override FSharpOption<Absents.ApprovalStep>? Invoke(Absents.AbsentApprovalNode x)
            => x.als is Absents.AbsentApprovalNodeDetails.Approval { item: var approvalStep} ? FSharpOption<Absents.ApprovalStep>.Some(approvalStep) : null;
        internal static readonly ApprovalStepSelector Instance = new ApprovalStepSelector();
    }

    [Serializable]
    internal sealed partial class ResolveRequestContinuation : FSharpFunc<FSharpResult<Tuple<Absents.AbsenceRequestApproval, TinyEventStore.Stream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, string>, ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// These three fields are captured per person status, so that the continuation can work on
        /// the rehydrated request with the same shared lists.
        /// </summary>
        public FSharpList<Jalbeno.Data.Models.User> newUsers;
        /// <summary>
        /// This list is shared with PersonStatusResolver. Each entry pairs an int id with the pairs
        /// resolved for it.
        /// </summary>
        public List<Tuple<int, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>> requestIdsWhereUserCanBeResolved;
        /// <summary>
        /// This is the status currently being processed, captured by the loop body.
        /// </summary>
        public Jalbeno.Data.Models.PersonStatus absentRequest;

        internal ResolveRequestContinuation(FSharpList<Jalbeno.Data.Models.User> newUsers, List<Tuple<int, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>> requestIdsWhereUserCanBeResolved, Jalbeno.Data.Models.PersonStatus absentRequest)
        {
            this.newUsers = newUsers;
            this.requestIdsWhereUserCanBeResolved = requestIdsWhereUserCanBeResolved;
            this.absentRequest = absentRequest;
        }
    }

    /// <summary>
    /// This is the loop body run once for each PersonStatus. It builds resumable code that
    /// rehydrates the latest request for that status and then continues into
    /// ResolveRequestContinuation.
    /// </summary>
    [Serializable]
    internal sealed class PersonStatusResolver : FSharpFunc<Jalbeno.Data.Models.PersonStatus, Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>
    {
        public FSharpList<Jalbeno.Data.Models.User> newUsers;
        /// <summary>
        /// Its ServiceProvider is passed to the rehydrate call. The scope must therefore stay alive
        /// until the returned task completes.
        /// </summary>
        public Microsoft.Extensions.DependencyInjection.IServiceScope scope;
        public List<Tuple<int, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>> requestIdsWhereUserCanBeResolved;

        internal PersonStatusResolver(FSharpList<Jalbeno.Data.Models.User> newUsers, Microsoft.Extensions.DependencyInjection.IServiceScope scope, List<Tuple<int, FSharpList<Tuple<Absents.PersonId, Absents.UserId>>>> requestIdsWhereUserCanBeResolved)
        {
            this.newUsers = newUsers;
            this.scope = scope;
            this.requestIdsWhereUserCanBeResolved = requestIdsWhereUserCanBeResolved;
        }

        /// <summary>
        /// rehydrateLatest2 is called at once with the scope's services and PersonStatusId, so the
        /// task is started when the body is built. The task and the continuation are then wrapped
        /// as one resumable step.
        /// </summary>
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(Jalbeno.Data.Models.PersonStatus absentRequest)
            => new Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>(new TaskResultContinuation(FSharpFunc<IServiceProvider, int>.InvokeFast(Jalbeno.Absences.EventStore.store.rehydrateLatest2, scope.ServiceProvider, absentRequest.PersonStatusId), new ResolveRequestContinuation( newUsers,  requestIdsWhereUserCanBeResolved,  absentRequest)).Invoke);
    }

    /// <summary>
    /// Holds a started rehydrate task and the function that runs on its result. Together they form
    /// one step of the state machine.
    /// </summary>
    [Serializable]
    internal sealed class TaskResultContinuation
    {
        public Task<FSharpResult<Tuple<Absents.AbsenceRequestApproval, TinyEventStore.Stream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, string>> task;
        public FSharpFunc<FSharpResult<Tuple<Absents.AbsenceRequestApproval, TinyEventStore.Stream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, string>,
Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> continuation;

        internal TaskResultContinuation(Task<FSharpResult<Tuple<Absents.AbsenceRequestApproval, TinyEventStore.Stream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, string>> task,
FSharpFunc<FSharpResult<Tuple<Absents.AbsenceRequestApproval, TinyEventStore.Stream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>>, string>,
Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> continuation)
        {
            this.task = task;
            this.continuation = continuation;
        }

        /// <summary>
        /// Passes the state machine, the pending task and the continuation to the task builder's
        /// high-priority helper.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>> sm)
            => Microsoft.FSharp.Control.TaskBuilderExtensions.HighPriority.__n42f5c17c0795311728964aa3(ref sm, task, continuation);
    }

    internal partial struct UserEventStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Task builder data that holds the result and the method builder for this machine.
        /// </summary>
        public Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;

        /// <summary>
        /// Records which await to resume at after a suspension.
        /// </summary>
        public int ResumptionPoint;

        public Jalbeno.Absences.AbsencesResolveUserEventHandler Handler;

        public System.Threading.CancellationToken stoppingToken;

        /// <summary>
        /// Awaiter for a pending Task of Unit.
        /// </summary>
        public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.Unit> awaiter;

        /// <summary>
        /// Awaiter for a pending non-generic Task, kept apart from the Task of Unit awaiter above.
        /// </summary>
        public System.Runtime.CompilerServices.TaskAwaiter awaiter0;

        int IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint => ResumptionPoint;

        /// <summary>
        /// The explicit interface members read and write the same Data and ResumptionPoint fields
        /// that the machine uses directly.
        /// </summary>
        Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    internal static class AlwaysTrueStep
    {
        /// <summary>
        /// Returns true, which in resumable code means the step finished without suspending. The
        /// state machine is left untouched.
        /// </summary>
        internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>> sm)
            => true;
    }

    internal static class AlwaysContinueStep
    {
        /// <summary>
        /// Behaves the same as AlwaysTrueStep and completes at once.
        /// </summary>
        internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>> sm)
            => true;

    }

    internal partial struct ResultAwaitStateMachine : System.Runtime.CompilerServices.IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
    {
        public Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
        public int ResumptionPoint;
        /// <summary>
        /// This is the pending task whose FSharpResult is awaited. An Error carries an AbsenceError
        /// instead of a value.
        /// </summary>
        public System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> arg;
        public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.Unit> awaiter;
        /// <summary>
        /// Awaiter for the arg task, kept separate from the Unit awaiter.
        /// </summary>
        public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> awaiter0;
        int IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint => ResumptionPoint;
        Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    /// <summary>
    /// Serves as the loop condition. Each call advances the enumerator, and the Unit argument is
    /// ignored.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNext : FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
    {
        /// <summary>
        /// This must be the same enumerator that PersonStatusLoop reads, or the condition and the
        /// body would drift apart.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Jalbeno.Data.Models.PersonStatus> Enumerator;

        internal EnumeratorMoveNext(System.Collections.Generic.IEnumerator<Jalbeno.Data.Models.PersonStatus> e)
        {
            this.Enumerator = e;
        }

        public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            => Enumerator.MoveNext();
    }

    [Serializable]
    internal sealed class PersonStatusLoop
    {
        public FSharpFunc<Jalbeno.Data.Models.PersonStatus, Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> body;
        public System.Collections.Generic.IEnumerator<Jalbeno.Data.Models.PersonStatus> Enumerator;
        internal PersonStatusLoop(FSharpFunc<Jalbeno.Data.Models.PersonStatus, Microsoft.FSharp.Core.CompilerServices.ResumableCode<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> body, System.Collections.Generic.IEnumerator<Jalbeno.Data.Models.PersonStatus> e)
        {
            this.body = body;
            this.Enumerator = e;
        }

        /// <summary>
        /// Reads Current, so it is valid only after MoveNext has returned true. It then runs the
        /// body's code for that status on the same state machine.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<Microsoft.FSharp.Core.Unit>> sm)
            => body.Invoke(Enumerator.Current).Invoke(ref sm);
    }

    internal sealed partial class ScopeHolder
    {
        public ScopeHolder(Microsoft.Extensions.DependencyInjection.IServiceScope resource) { this.resource = resource; }
    }

    /// <summary>
    /// Runs body, then compensation, through TryFinallyAsyncDynamic, so the compensation also runs
    /// when the body fails or completes after suspending.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyStep
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> body;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> compensation;
        public TryFinallyStep(ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> body, ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> compensation)
        {
            this.body = body;
            this.compensation = compensation;
        }

        /// <summary>
        /// The compensation is wrapped in a CompensationInvoker so that it can be passed as a
        /// separate ResumableCode delegate.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
            => Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryFinallyAsyncDynamic<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>(ref sm, body, new ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>(new CompensationInvoker(compensation).Invoke));
    }

    [Serializable]
    internal sealed class CompensationInvoker
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> compensation;
        public CompensationInvoker(ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> compensation) { this.compensation = compensation; }
        /// <summary>
        /// Forwards straight to the captured compensation on the same state machine.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
            => compensation.Invoke(ref sm);
    }

    /// <summary>
    /// Builds one approver step for a single absence leave request. The step creates a service
    /// scope, runs the request-specific body inside it, and registers the scope holder as the
    /// finally part.
    /// </summary>
    [Serializable]
    internal sealed class ResolveApproverStep : FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// x here is the service provider from which the per-step scope is created.
        /// </summary>
        public Jalbeno.Absences.ResolveAbsenceApproverPersonUserService @this;
        public int absenceLeaveRequestId;
        public override ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The scope is created on each Invoke, not when the object is built. Each run
            // therefore gets its own scope.
            var scope = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.CreateScope(
          @this.x);
            FSharpFunc<Microsoft.Extensions.DependencyInjection.IServiceScope, ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>> scopedBody = new AbsenceWorkflowClosures.ScopeFactory(absenceLeaveRequestId);
            // The body gets the same scope instance that the compensation later receives.
            var body = new ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>(new AbsenceWorkflowClosures.ScopedResource
          (scope, scopedBody).Invoke);

            var compensation = new ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>(new AbsenceWorkflowClosures.ScopeHolder(scope).Invoke);

            // Try/finally pairs the body with the scope-holder code, so the scope-holder step runs
            // even if the body returns early or throws.
            return new ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>(new AbsenceWorkflowClosures.TryFinallyStep(body,
          compensation).Invoke);
        }
    }

    /// <summary>
    /// Delays building code until the step runs. A generator such as ResolveApproverStep therefore
    /// creates its scope only at that moment.
    /// </summary>
    [Serializable]
    internal sealed class GeneratorStep
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>> generator;
        public GeneratorStep(FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>, Microsoft.FSharp.Core.Unit>> generator) { this.generator = generator; }
        /// <summary>
        /// F# represents unit as null, so null! is passed. The generated code runs at once on the
        /// same state machine.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<FsToolkit.ErrorHandling.TaskResultStateMachineData<Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
            => generator.Invoke(null!).Invoke(ref sm);
    }
}
