/*
 * Builds the resumable steps of a task-result workflow that, given an approval state and its event
 * stream, runs an add-approver step for each approver that `PersonApproversWithoutUser` returns
 * and then continues with a follow-on step. `ApprovalWorkflowClosure` ties this together: it
 * creates one enumerator over the approver list, wraps the per-approver while loop
 * (`ApproverLoopBody`) in a try/finally whose finally step is `DisposableEnumerator`, and combines
 * that with a follow-on step. The follow-on step runs only while the shared state-machine result
 * is not an error. Every step reads and writes the same `ResumableStateMachine` data passed by
 * reference, and returning true means the step finished without suspending.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FsToolkit.ErrorHandling;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Jalbeno.Data;
using TinyEventStore;
using AbsenceError = Absents.AbsenceError;
using AbsenceRequestApproval = Absents.AbsenceRequestApproval;
using AbsenceRequestEvent = Absents.AbsenceRequestEvent;
using AbsenceRequestEventHeader = Absents.AbsenceRequestEventHeader;
using ApprovalAddedReason = Absents.ApprovalAddedReason;
using PersonId = Absents.PersonId;

namespace AbsenceApprovals;

internal static partial class AbsenceWorkflowClosures
{
	internal sealed partial class ApproverLoopBody : FSharpFunc<IEnumerator<Tuple<PersonId, ApprovalAddedReason>>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> {
		/// <summary>
		/// Builds the loop for one enumerator. The per-item step, the while body and the loop
		/// driver are all built over the same enumerator, so they advance one shared cursor.
		/// </summary>
		public override ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> Invoke(IEnumerator<Tuple<PersonId, ApprovalAddedReason>> enumerator) {
			var step = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new ApprovalEnumerationStep(ApproverAdder, enumerator).Invoke);
			// One mutable flag, starting true, is shared by the while body and the loop driver. It
			// is the channel through which the loop condition is carried between them.
			var condition = new FSharpRef<bool>(true);
			var loopBody = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new WhileLoopBody(step, condition).Invoke);
			return new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new WhileLoopCode(enumerator, condition, loopBody).Invoke);
		}
	}

	/// <summary>
	/// Defers creating the loop until the state machine runs it. The body function is applied to
	/// the stored enumerator on each `Invoke`, and the resulting code runs against the same state
	/// machine.
	/// </summary>
	[Serializable]
	internal sealed class ResourceLoop {
		public IEnumerator<Tuple<PersonId, ApprovalAddedReason>> resource;
		public FSharpFunc<IEnumerator<Tuple<PersonId, ApprovalAddedReason>>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> body;

		public ResourceLoop(IEnumerator<Tuple<PersonId, ApprovalAddedReason>> resource, FSharpFunc<IEnumerator<Tuple<PersonId, ApprovalAddedReason>>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> body) {
			this.resource = resource;
			this.body = body;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			return body.Invoke(resource).Invoke(ref sm);
		}
	}

	[Serializable]
	internal sealed partial class DisposableEnumerator {
		/// <summary>
		/// The enumerator that this object wraps for the finally step of the approver loop.
		/// </summary>
		public IEnumerator<Tuple<PersonId, ApprovalAddedReason>> resource;

		public DisposableEnumerator(IEnumerator<Tuple<PersonId, ApprovalAddedReason>> resource) {
			this.resource = resource;
		}
	}

	/// <summary>
	/// Adapts a stored compensation to a plain `Invoke` so it can be wrapped as fresh resumable
	/// code each time `TryFinallyCode` runs.
	/// </summary>
	[Serializable]
	internal sealed class CompensationRunner {
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> compensation;

		public CompensationRunner(ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> compensation) {
			this.compensation = compensation;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			return compensation.Invoke(ref sm);
		}
	}

	/// <summary>
	/// Pairs a loop with the code that must follow it. The compensation runs after the body,
	/// whether the body completes normally or throws.
	/// </summary>
	[Serializable]
	internal sealed class TryFinallyCode {
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> body;
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> compensation;

		public TryFinallyCode(ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> body, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> compensation) {
			this.body = body;
			this.compensation = compensation;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			// The dynamic try/finally variant handles a body that suspends on an await. The
			// compensation then runs when the body later finishes, not when it first yields.
			return ResumableCode.TryFinallyAsyncDynamic<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(ref sm, body, new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new CompensationRunner(compensation).Invoke));
		}
	}

	[Serializable]
	internal static class ReturnOkCode {
		/// <summary>
		/// Sets the task result to `Ok` with the unit value and returns true, which marks this step
		/// as complete without suspension.
		/// </summary>
		internal static bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			sm.Data.Result = FSharpResult<Unit, AbsenceError>.NewOk(null!);
			return true;
		}
	}

	[Serializable]
	internal sealed partial class UnitFunc : FSharpFunc<Unit, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> {
		internal UnitFunc() {
		}

		/// <summary>
		/// A single shared instance is reused because the object carries no captured state.
		/// </summary>
		internal static readonly UnitFunc Instance = new UnitFunc();
	}

	/// <summary>
	/// Delays a unit-taking function until the step runs. Unit is passed as null here, which is how
	/// the unit value is represented.
	/// </summary>
	[Serializable]
	internal sealed class GeneratorRunner {
		public FSharpFunc<Unit, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> generator;

		public GeneratorRunner(FSharpFunc<Unit, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> generator) {
			this.generator = generator;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			return generator.Invoke(null!).Invoke(ref sm);
		}
	}

	[Serializable]
	internal sealed class TaskResultCheck {
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> task2;

		public TaskResultCheck(ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> task2) {
			this.task2 = task2;
		}

		/// <summary>
		/// Short-circuits on failure. If an earlier step already stored an `Error`, the step
		/// reports completion and leaves that error as the final result, so `task2` never runs.
		/// Example: the first approver addition fails, the loop ends, and the follow-on step is
		/// skipped.
		/// </summary>
		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			ref readonly var data = ref sm.Data;
			var result = data.Result;
			if (result.IsError) {
				return true;
			} else {
				return task2.Invoke(ref sm);
			}
		}
	}

	[Serializable]
	internal sealed class CombineCode {
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> task1;
		public ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> code2;

		public CombineCode(ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> task1, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> code2) {
			this.task1 = task1;
			this.code2 = code2;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			// Runs `task1`, then `code2`. The dynamic combine lets `task1` suspend and resume
			// before `code2` starts.
			return ResumableCode.CombineDynamic<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(ref sm, task1, code2);
		}
	}

	/// <summary>
	/// Captures the request id, service scope and data context so that every approver addition in
	/// one run uses the same context and scope.
	/// </summary>
	[Serializable]
	internal sealed class ApprovalWorkflowClosure : OptimizedClosures.FSharpFunc<AbsenceRequestApproval, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> {
		public int absenceLeaveRequestId;
		public IServiceScope scope2;
		public JalbenoContext ctx;

		internal ApprovalWorkflowClosure(int absenceLeaveRequestId, IServiceScope scope2, JalbenoContext ctx) {
			this.absenceLeaveRequestId = absenceLeaveRequestId;
			this.scope2 = scope2;
			this.ctx = ctx;
		}

		/// <summary>
		/// Ignores `stream` and works only from `state`. The result is a single resumable value:
		/// loop over approvers under try/finally, then the error-checked follow-on step.
		/// </summary>
		public override ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit> Invoke(AbsenceRequestApproval state, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader> stream) {
			FSharpList<Tuple<PersonId, ApprovalAddedReason>> approversWithoutUser = state.PersonApproversWithoutUser();
			// An F# list is also an `IEnumerable`, so it can be enumerated directly. An empty list
			// gives a loop with no iterations, and the follow-on step still runs.
			IEnumerable<Tuple<PersonId, ApprovalAddedReason>> resource = approversWithoutUser;
			FSharpFunc<PersonId, FSharpFunc<ApprovalAddedReason, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>>> addApprover = new ApprovalAddedFunc(absenceLeaveRequestId, scope2, ctx);
			// The enumerator is obtained when `Invoke` is called, not when the returned code first
			// runs. The same instance is shared by the loop and by the finally step.
			var enumerator = resource.GetEnumerator();
			FSharpFunc<IEnumerator<Tuple<PersonId, ApprovalAddedReason>>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> loopBody = new ApproverLoopBody(addApprover);
			var loop = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new ResourceLoop(enumerator, loopBody).Invoke);
			// Registered as the compensation so it runs after the loop even if adding an approver
			// throws.
			var dispose = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new DisposableEnumerator(enumerator).Invoke);
			var forEachApprover = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new TryFinallyCode(loop, dispose).Invoke);
			FSharpFunc<Unit, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> generator = UnitFunc.Instance;
			var rest = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new GeneratorRunner(generator).Invoke);
			// Placing the error check in front of the follow-on step means a failed approver
			// addition becomes the workflow's final result.
			var checkedRest = new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new TaskResultCheck(rest).Invoke);
			return new ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>(new CombineCode(forEachApprover, checkedRest).Invoke);
		}
	}

	[Serializable]
	internal sealed partial class ApprovalTaskState {
		/// <summary>
		/// A curried function from approval state and stream to the workflow code, kept alongside
		/// the awaiter for the load step that produces that state and stream.
		/// </summary>
		public FSharpFunc<AbsenceRequestApproval, FSharpFunc<Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>>> Transition;
		/// <summary>
		/// Held in a ref cell, so code that shares this object sees an awaiter stored after
		/// construction.
		/// </summary>
		public FSharpRef<TaskAwaiter<FSharpResult<Tuple<AbsenceRequestApproval, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, AbsenceError>>> awaiter;

		public ApprovalTaskState(FSharpFunc<AbsenceRequestApproval, FSharpFunc<Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>>> transition, FSharpRef<TaskAwaiter<FSharpResult<Tuple<AbsenceRequestApproval, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, AbsenceError>>> awaiter) {
			Transition = transition;
			this.awaiter = awaiter;
		}
	}

	[Serializable]
	internal sealed partial class ApprovalAwaiterState {
		public FSharpFunc<AbsenceRequestApproval, FSharpFunc<Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>>> Transition;
		/// <summary>
		/// Unlike `ApprovalTaskState`, this keeps the awaiter by value. Later changes are not
		/// shared with other holders.
		/// </summary>
		public TaskAwaiter<FSharpResult<Tuple<AbsenceRequestApproval, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, AbsenceError>> awaiter;

		public ApprovalAwaiterState(FSharpFunc<AbsenceRequestApproval, FSharpFunc<Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>>> transition, TaskAwaiter<FSharpResult<Tuple<AbsenceRequestApproval, Stream<int, AbsenceRequestEvent, AbsenceRequestEventHeader>>, AbsenceError>> awaiter) {
			Transition = transition;
			this.awaiter = awaiter;
		}
	}

	[Serializable]
	internal sealed partial class ScopeFactory : FSharpFunc<IServiceScope, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> {
		/// <summary>
		/// The request id captured for the code that runs inside a service scope.
		/// </summary>
		public int absenceLeaveRequestId;

		internal ScopeFactory(int absenceLeaveRequestId) {
			this.absenceLeaveRequestId = absenceLeaveRequestId;
		}
	}

	/// <summary>
	/// Applies the body function to the stored scope only when the state machine invokes it, so the
	/// scope must already exist by then.
	/// </summary>
	[Serializable]
	internal sealed class ScopedResource {
		public IServiceScope resource;
		public FSharpFunc<IServiceScope, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> body;

		public ScopedResource(IServiceScope resource, FSharpFunc<IServiceScope, ResumableCode<TaskResultStateMachineData<Unit, AbsenceError>, Unit>> body) {
			this.resource = resource;
			this.body = body;
		}

		internal bool Invoke(ref ResumableStateMachine<TaskResultStateMachineData<Unit, AbsenceError>> sm) {
			return body.Invoke(resource).Invoke(ref sm);
		}
	}

	[Serializable]
	internal sealed partial class ScopeHolder {
		/// <summary>
		/// Holds the service scope as a field so it can be reached after the scope is created.
		/// </summary>
		public IServiceScope resource;
	}
}
