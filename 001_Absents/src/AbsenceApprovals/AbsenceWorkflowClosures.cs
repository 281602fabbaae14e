/*
 * Holds the pieces of an asynchronous F# task-result workflow that resolves persons to users for
 * an absence leave request. Two struct state machines carry the result slot, resume label and
 * awaiters for task computations that yield either a person list or an approval paired with its
 * event stream. The remaining classes are closures behind ResumableCode delegates. A loop over
 * (Person, User) pairs runs like this: EnumeratorUsing hands the enumerator to
 * EnumerationLoopFactory, which builds a WhileEnumerationLoop whose condition is
 * EnumeratorHasNext. Each body run goes through PairEnumerationLoop into ApproveRequestClosure,
 * which issues one ResolvePersonUser command through handleCommand. The enumerator and one shared
 * FSharpRef<bool> keepGoing cell link the loop closures.
 */
namespace AbsenceApprovals
{
  internal static partial class AbsenceWorkflowClosures
  {
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal partial struct ApprovalTaskStateMachine :
      global::System.Runtime.CompilerServices.IAsyncStateMachine,
      global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Tuple<Absents.AbsenceRequestApproval,
              global::TinyEventStore.Stream<int,
                Absents.AbsenceRequestEvent,
                Absents.AbsenceRequestEventHeader>>, Absents.AbsenceError>>>
    {
      // fields

      public
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Tuple<Absents.AbsenceRequestApproval,
              global::TinyEventStore.Stream<int,
                Absents.AbsenceRequestEvent,
                Absents.AbsenceRequestEventHeader>>, Absents.AbsenceError>> Data;

      /// <summary>
      /// Label at which the state machine re-enters its body after an await; a fresh struct starts
      /// at zero, the int default, which means the body has not yet run.
      /// </summary>
      public int ResumptionPoint;

      /// <summary>
      /// Kept as a field rather than a local so it outlives a suspension: MoveNext returns when an
      /// await is pending and is entered again later. Its error type is string, while awaiter's
      /// error type is AbsenceError.
      /// </summary>
      public global::System.Threading.Tasks.Task<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Tuple<Absents.AbsenceRequestApproval,
            global::TinyEventStore.Stream<int,
              Absents.AbsenceRequestEvent,
              Absents.AbsenceRequestEventHeader>>, string>> arg;

      /// <summary>
      /// Awaiter for a Result whose error side is AbsenceError; a separate field from awaiter0
      /// because the two awaited task types differ only in their error type.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Tuple<Absents.AbsenceRequestApproval,
            global::TinyEventStore.Stream<int,
              Absents.AbsenceRequestEvent,
              Absents.AbsenceRequestEventHeader>>, Absents.AbsenceError>>
        awaiter;

      /// <summary>
      /// Awaiter for the string-error Result task, the same type that arg holds.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Tuple<Absents.AbsenceRequestApproval,
            global::TinyEventStore.Stream<int,
              Absents.AbsenceRequestEvent,
              Absents.AbsenceRequestEventHeader>>, string>> awaiter0;

      // properties

      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Tuple<Absents.AbsenceRequestApproval,
              global::TinyEventStore.Stream<int,
                Absents.AbsenceRequestEvent,
                Absents.AbsenceRequestEventHeader>>,
            Absents.AbsenceError>>>.ResumptionPoint
      {
        // Explicit interface implementation, so F# resumable-code helpers that work through
        // IResumableStateMachine read the same ResumptionPoint field that the body writes.
        get { return this.ResumptionPoint; }
      }

      global::Microsoft.FSharp.Control.TaskStateMachineData<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Tuple<Absents.AbsenceRequestApproval,
            global::TinyEventStore.Stream<int,
              Absents.AbsenceRequestEvent,
              Absents.AbsenceRequestEventHeader>>,
          Absents.AbsenceError>>
        global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
          global::Microsoft.FSharp.Control.TaskStateMachineData<
            global::Microsoft.FSharp.Core.FSharpResult<
              global::System.Tuple<Absents.AbsenceRequestApproval,
                global::TinyEventStore.Stream<int,
                  Absents.AbsenceRequestEvent,
                  Absents.AbsenceRequestEventHeader>>,
              Absents.AbsenceError>>>.Data
      {
        // Hands back the struct's Data field, which holds the task's method builder and final
        // result.
        get { return this.Data; }
        // A setter is required because the builder writes Data through the interface; assigning
        // the field directly keeps the one copy of the struct in sync.
        set { this.Data = value; }
      }
    }

    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal partial struct PersonListTaskStateMachine :
      global::System.Runtime.CompilerServices.IAsyncStateMachine,
      global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
            Absents.AbsenceError>>>
    {
      // fields

      public
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
            Absents.AbsenceError>> Data;

      /// <summary>
      /// Resume label for the person-list machine, with the same zero-means-not-started rule as the
      /// approval machine.
      /// </summary>
      public int ResumptionPoint;

      /// <summary>
      /// Task whose result is a plain List&lt;Person&gt;, not a Result. Its awaiter, awaiter0,
      /// therefore has a different type from awaiter, which carries the machine's own Result type.
      /// </summary>
      public global::System.Threading.Tasks.Task<
        global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>>
        PersonsTask;

      /// <summary>
      /// Awaiter for an inner computation that already returns the machine's Result of person list
      /// or AbsenceError.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
          Absents.AbsenceError>> awaiter;

      /// <summary>
      /// Awaiter taken from PersonsTask; kept in a field so it can be read again after the machine
      /// resumes.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter<
        global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>>
        awaiter0;

      // properties

      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
        global::Microsoft.FSharp.Control.TaskStateMachineData<
          global::Microsoft.FSharp.Core.FSharpResult<
            global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
            Absents.AbsenceError>>>.ResumptionPoint
      {
        // Exposes the resume label through the interface without copying it to another field, so
        // helpers and the body agree on one value.
        get { return this.ResumptionPoint; }
      }

      global::Microsoft.FSharp.Control.TaskStateMachineData<
        global::Microsoft.FSharp.Core.FSharpResult<
          global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
          Absents.AbsenceError>>
        global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<
          global::Microsoft.FSharp.Control.TaskStateMachineData<
            global::Microsoft.FSharp.Core.FSharpResult<
              global::System.Collections.Generic.List<Jalbeno.Data.Models.Person>,
              Absents.AbsenceError>>>.Data
      {
        // Returns the shared Data holding this machine's builder and result slot.
        get { return this.Data; }
        // Writes Data in place; callers that set Data through the interface change this struct's
        // field, not a separate copy.
        set { this.Data = value; }
      }
    }

    /// <summary>
    /// Stateless function from a Person to an optional (Person, User) pair, made from the person's
    /// first user. This is the pair shape that the later enumeration closures consume.
    /// </summary>
    [System.Serializable]
    internal sealed class FirstUserSelector :
      global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.Person,
        global::Microsoft.FSharp.Core.FSharpOption<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>>>
    {
      /// <summary>
      /// Internal constructor; callers use the shared Instance, because the function captures
      /// nothing.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FirstUserSelector()
      {
      }

      /// <summary>
      /// Gives None, which is null for FSharpOption, for a person with no users; otherwise gives
      /// Some of the person with the first element of Users.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> Invoke(Jalbeno.Data.Models.Person p)
      {
        // The Count test comes before First because Enumerable.First throws
        // InvalidOperationException on an empty sequence. Example: Users [u1, u2] gives Some(p,
        // u1), and u2 is ignored. Users empty gives null, which is None. A null p or a null Users
        // throws NullReferenceException when Count is read.
        return
          ((p.Users.Count > 0)
             ?
             global::Microsoft.FSharp.Core.FSharpOption<
               global::System.Tuple<Jalbeno.Data.Models.Person,
                 Jalbeno.Data.Models.User>>.Some(
               new global::System.Tuple<Jalbeno.Data.Models.Person,
                 Jalbeno.Data.Models.User>(p,
                 global::System.Linq.Enumerable.First<Jalbeno.Data.Models.User>(
                   (global::System.Collections.Generic.IEnumerable<
                     Jalbeno.Data.Models.User>)p.Users)))
             : null);
      }

      /// <summary>
      /// Single shared instance; it is safe to reuse across calls because Invoke reads only its
      /// argument.
      /// </summary>
      internal static readonly FirstUserSelector Instance =
        new FirstUserSelector();
    }

    /// <summary>
    /// Static step function with the resumable-code signature whose body does no work and reports
    /// completion.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ContinueUnconditionally
    {
      /// <summary>
      /// In F# resumable code, a step returns true when it ran to completion and false when it
      /// suspended waiting on an awaiter. This one never suspends.
      /// </summary>
      internal static bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
      {
        // Nothing is awaited, so the state machine moves straight on to whatever follows this
        // step.
        return true;
      }
    }

    [System.Serializable]
    internal sealed partial class ResumableContinuationFactory :
      global::Microsoft.FSharp.Core.FSharpFunc<int,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Internal constructor; the function maps the int from a successful command to the next
      /// ResumableCode step, and callers share Instance.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ResumableContinuationFactory()
      {
      }

      /// <summary>
      /// Shared continuation that ApproveRequestClosure passes on with each command awaiter. It
      /// receives the int carried by the Ok result of handleCommand.
      /// </summary>
      internal static readonly ResumableContinuationFactory Instance =
        new ResumableContinuationFactory();
    }

    /// <summary>
    /// Pairs a continuation with a command awaiter kept in a ref cell. Every holder of the same
    /// FSharpRef sees an awaiter that is stored into the cell later.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ResultAwaitContinuation
    {
      /// <summary>
      /// Next step to run with the int result once the awaited command finishes.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<int,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>> continuation;

      /// <summary>
      /// Mutable cell around the awaiter; replacing contents changes what every sharer of the cell
      /// reads.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpRef<
        global::System.Runtime.CompilerServices.TaskAwaiter<
          global::Microsoft.FSharp.Core.FSharpResult<int,
            Absents.AbsenceError>>> awaiter;

      /// <summary>
      /// Stores both references as given; the cell itself is shared, not copied, because FSharpRef
      /// is a class.
      /// </summary>
      public ResultAwaitContinuation(
        global::Microsoft.FSharp.Core.FSharpFunc<int,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>> continuation,
        global::Microsoft.FSharp.Core.FSharpRef<
          global::System.Runtime.CompilerServices.TaskAwaiter<
            global::Microsoft.FSharp.Core.FSharpResult<int,
              Absents.AbsenceError>>> awaiter)
      {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class ResultAwaitState
    {
      /// <summary>
      /// Continuation that receives the int inside the Ok result of the awaited command.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<int,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>> continuation;

      /// <summary>
      /// Awaiter held directly, unlike the cell in ResultAwaitContinuation. It is a struct copy
      /// taken when the state is built.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Runtime.CompilerServices.TaskAwaiter<
        global::Microsoft.FSharp.Core.FSharpResult<int,
          Absents.AbsenceError>> awaiter;

      /// <summary>
      /// Captures the continuation and awaiter that ApproveRequestClosure creates for one
      /// handleCommand call.
      /// </summary>
      public ResultAwaitState(
        global::Microsoft.FSharp.Core.FSharpFunc<int,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>> continuation,
        global::System.Runtime.CompilerServices.TaskAwaiter<
          global::Microsoft.FSharp.Core.FSharpResult<int,
            Absents.AbsenceError>> awaiter)
      {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }
    }

    /// <summary>
    /// Two-argument closure from a Person and a User to the code that resolves that user for a
    /// fixed leave request and person. It derives from OptimizedClosures.FSharpFunc with three type
    /// arguments, so InvokeFast can pass both arguments in one call without building a partial
    /// application.
    /// </summary>
    [System.Serializable]
    internal sealed class ApproveRequestClosure :
      global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Jalbeno.Data.Models.Person, Jalbeno.Data.Models.User,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>>
    {
      // fields

      public int absenceLeaveRequestId;

      /// <summary>
      /// Service scope whose ServiceProvider is handed to handleCommand on every invocation; the
      /// closure only borrows it and does not dispose it.
      /// </summary>
      public global::Microsoft.Extensions.DependencyInjection.IServiceScope
        scope2;

      /// <summary>
      /// Person identifier sent in every command this closure issues, whichever Person argument
      /// Invoke receives.
      /// </summary>
      public Absents.PersonId personId;

      /// <summary>
      /// Captures the request id, scope and person id once; every (person, user) pair the loop
      /// feeds in reuses them.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ApproveRequestClosure(int absenceLeaveRequestId,
        global::Microsoft.Extensions.DependencyInjection.IServiceScope scope2,
        Absents.PersonId personId)
      {
        this.absenceLeaveRequestId = absenceLeaveRequestId;
        this.scope2 = scope2;
        this.personId = personId;
      }

      /// <summary>
      /// Starts the command at once and returns code that, when run under the state machine, waits
      /// for the command's Result and passes its int to the shared continuation.
      /// </summary>
      public override global::Microsoft.FSharp.Core.CompilerServices.
        ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> Invoke(
        Jalbeno.Data.Models.Person person, Jalbeno.Data.Models.User user)
      {
        // Calling handleCommand starts the task here, before any await. Only the user's UserId
        // comes from the arguments, wrapped as a UserId and paired with the captured personId in a
        // ResolvePersonUser command.
        global::System.Threading.Tasks.Task<
          global::Microsoft.FSharp.Core.FSharpResult<int, Absents.AbsenceError>>
          t = Jalbeno.Absences.HandleCommand.handleCommand(
            this.scope2.ServiceProvider, this.absenceLeaveRequestId,
            Absents.AbsentApprovalCommand.NewResolvePersonUser(this.personId,
              Absents.UserId.NewUserId(user.UserId)));
        // The continuation is the shared stateless factory instance, so no per-call closure is
        // allocated for it.
        global::Microsoft.FSharp.Core.FSharpFunc<int,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>> continuation =
          ResumableContinuationFactory.Instance;
        // The awaiter is taken now and stored in the returned state, so the later step can check
        // completion or register to resume on this task.
        global::System.Runtime.CompilerServices.TaskAwaiter<
          global::Microsoft.FSharp.Core.FSharpResult<int,
            Absents.AbsenceError>> awaiter = t.GetAwaiter();
        // Wraps ResultAwaitState.Invoke as a ResumableCode delegate; no awaiting happens until the
        // state machine calls that delegate.
        return new global::Microsoft.FSharp.Core.CompilerServices.
          ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>(
            new ResultAwaitState(continuation, awaiter).Invoke);
      }
    }

    /// <summary>
    /// One iteration of the pair loop: reads the enumerator's current (Person, User) tuple and runs
    /// the curried body function on it.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PairEnumerationLoop
    {
      /// <summary>
      /// Curried function from Person, then User, to the step to run. In this workflow it is the
      /// function that EnumerationLoopFactory was built with.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<
        Jalbeno.Data.Models.Person,
        global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.User,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>>> BodyFunction;

      /// <summary>
      /// Enumerator shared with the loop condition, which advances it; this class only reads
      /// Current.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> Enumerator;

      /// <summary>
      /// Stores the body function and the same enumerator that the while condition moves forward.
      /// </summary>
      public PairEnumerationLoop(
        global::Microsoft.FSharp.Core.FSharpFunc<
          Jalbeno.Data.Models.Person,
          global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.User,
            global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
              global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
                global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
              global::Microsoft.FSharp.Core.Unit>>> bodyFunction,
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> enumerator)
      {
        this.BodyFunction = bodyFunction;
        this.Enumerator = enumerator;
      }

      /// <summary>
      /// Precondition: MoveNext has just returned true, which EnumeratorHasNext ensures before each
      /// body run; otherwise Current has no defined element.
      /// </summary>
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
      {
        // Read once per iteration, so the person and user below come from the same tuple.
        global::System.Tuple<Jalbeno.Data.Models.Person, Jalbeno.Data.Models.User>
          forLoopVar =
            this.Enumerator.Current;
        // Splits the tuple into the two arguments the curried body expects.
        Jalbeno.Data.Models.Person p = forLoopVar.Item1;
        Jalbeno.Data.Models.User user = forLoopVar.Item2;
        // InvokeFast supplies both arguments in one call when BodyFunction is a two-argument
        // closure such as ApproveRequestClosure, and applies them one at a time otherwise. The
        // resulting step runs at once on the same sm. Its bool, true for completed and false for
        // suspended, goes back to the loop unchanged.
        return
          global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>.InvokeFast<
            global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
              global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
                global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
              global::Microsoft.FSharp.Core.Unit>>(this.BodyFunction, p, user).Invoke(
            ref sm);
      }
    }

    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class LoopBodyGuard
    {
      /// <summary>
      /// Loop body this guard wraps; EnumerationLoopFactory passes it in as the per-pair step.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
        global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
          global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
        global::Microsoft.FSharp.Core.Unit> body;

      /// <summary>
      /// The same cell that EnumeratorHasNext tests, so anything that clears it stops the loop
      /// before the next MoveNext.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing;

      /// <summary>
      /// Binds the body to the loop's shared keepGoing cell, so the body can run only while the
      /// loop allows it.
      /// </summary>
      public LoopBodyGuard(
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> body,
        global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing)
      {
        this.body = body;
        this.keepGoing = keepGoing;
      }
    }

    /// <summary>
    /// Loop condition for WhileDynamic: reports whether another (Person, User) pair is available,
    /// honouring the keepGoing flag.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumeratorHasNext :
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.
        Unit, bool>
    {
      // fields

      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> Enumerator;

      /// <summary>
      /// Shared flag cell; while it holds false the condition is false and the enumerator is left
      /// where it is.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing;

      /// <summary>
      /// Takes the enumerator and flag cell by reference, so later changes to either are visible at
      /// the next test.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EnumeratorHasNext(
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> enumerator,
        global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing)
      {
        this.Enumerator = enumerator;
        this.keepGoing = keepGoing;
      }

      /// <summary>
      /// Called before each body run; the unit argument carries nothing.
      /// </summary>
      public override bool Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        // The test short-circuits: when keepGoing is false, MoveNext is not called, so the
        // enumerator does not advance. Example: with keepGoing true and two pairs, the results are
        // true, true, then false, so the body runs twice.
        return this.keepGoing.contents
          ? this.Enumerator.MoveNext()
          : false;
      }
    }

    /// <summary>
    /// The loop step itself: drives FSharp.Core's dynamic while over the enumerator with
    /// EnumeratorHasNext as the condition.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class WhileEnumerationLoop
    {
      /// <summary>
      /// Enumerator moved by the condition and read by the body, one step per iteration.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> Enumerator;

      /// <summary>
      /// Flag passed on to the condition so the loop can end early without exhausting the
      /// enumerator.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing;

      /// <summary>
      /// Per-iteration step; EnumerationLoopFactory passes the guarded pair body here.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
        global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
          global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
        global::Microsoft.FSharp.Core.Unit> body;

      /// <summary>
      /// Holds the three parts a while loop needs; building it runs nothing.
      /// </summary>
      public WhileEnumerationLoop(
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> enumerator,
        global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> body)
      {
        this.Enumerator = enumerator;
        this.keepGoing = keepGoing;
        this.body = body;
      }

      /// <summary>
      /// Runs the loop on the caller's state machine and returns true only when the loop finished
      /// without a pending suspension.
      /// </summary>
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
      {
        // WhileDynamic checks the condition, runs the body, and, if the body suspends on an await,
        // resumes the loop after that await completes before testing the condition again. With no
        // pairs, the first test is false and it returns true at once.
        return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.
          WhileDynamic<global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>>(
            ref sm,
            new EnumeratorHasNext(this.Enumerator, this.keepGoing),
            this.body);
      }
    }

    /// <summary>
    /// Turns an enumerator of (Person, User) pairs into one resumable while loop that runs the
    /// captured body factory once per pair.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumerationLoopFactory :
      global::Microsoft.FSharp.Core.FSharpFunc<
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>>,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>>
    {
      // fields

      public global::Microsoft.FSharp.Core.FSharpFunc<
        Jalbeno.Data.Models.Person,
        global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.User,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>>> BodyFactory;

      /// <summary>
      /// Captures the curried per-pair function; one factory can build loops for several
      /// enumerators.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EnumerationLoopFactory(global::Microsoft.FSharp.Core.FSharpFunc<
        Jalbeno.Data.Models.Person,
        global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.User,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>>> bodyFactory)
      {
        this.BodyFactory = bodyFactory;
      }

      /// <summary>
      /// Builds a new body, flag cell and loop for the given enumerator e, so loops built from
      /// different enumerators share no state.
      /// </summary>
      public override global::Microsoft.FSharp.Core.CompilerServices.
        ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> Invoke(
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> e)
      {
        // Per-iteration step that reads e.Current and calls BodyFactory with the person and user.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> body =
            new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
              global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
                global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
              global::Microsoft.FSharp.Core.Unit>(
              new PairEnumerationLoop(this.BodyFactory, e).Invoke);
        // Starts as true so the first condition test advances the enumerator; the cell is shared
        // by the guard and the condition.
        global::Microsoft.FSharp.Core.FSharpRef<bool> keepGoing =
          new global::Microsoft.FSharp.Core.FSharpRef<bool>(true);
        // Despite its local name, this value becomes the while loop's body: a LoopBodyGuard that
        // wraps the pair step together with the keepGoing cell.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> compensation =
            new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
              global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
                global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
              global::Microsoft.FSharp.Core.Unit>(
              new LoopBodyGuard(body, keepGoing).
                Invoke);
        // The returned step runs nothing until the state machine invokes it; the enumerator is
        // then advanced and consumed inside WhileDynamic.
        return new global::Microsoft.FSharp.Core.CompilerServices.
          ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>(
            new WhileEnumerationLoop(e, keepGoing,
              compensation).Invoke);
      }
    }

    /// <summary>
    /// Runs a body function with an enumerator resource and executes the step that the function
    /// returns.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class EnumeratorUsing
    {
      // fields

      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> resource;

      /// <summary>
      /// Function from the enumerator to the step to run; EnumerationLoopFactory.Invoke fits this
      /// type.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>>,
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit>> body;

      /// <summary>
      /// Stores the resource and body; it neither calls MoveNext nor disposes anything here.
      /// </summary>
      public EnumeratorUsing(
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> resource,
        global::Microsoft.FSharp.Core.FSharpFunc<
          global::System.Collections.Generic.IEnumerator<
            global::System.Tuple<Jalbeno.Data.Models.Person,
              Jalbeno.Data.Models.User>>,
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
            global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
              global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
            global::Microsoft.FSharp.Core.Unit>> body)
      {
        this.resource = resource;
        this.body = body;
      }

      // methods

      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
      {
        // Applies body to the resource first, which builds the loop, and then runs that loop on
        // the same sm, returning its completed-or-suspended flag.
        return this.body.Invoke(this.resource).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Holds an enumerator of (Person, User) pairs as a resource reference of the same kind that
    /// EnumeratorUsing passes to its body.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DisposeEnumeratorCode
    {
      /// <summary>
      /// Reference to the enumerator; the field does not copy the sequence.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<
        global::System.Tuple<Jalbeno.Data.Models.Person,
          Jalbeno.Data.Models.User>> resource;

      /// <summary>
      /// Captures the resource; constructing this object has no side effects.
      /// </summary>
      public DisposeEnumeratorCode(
        global::System.Collections.Generic.IEnumerator<
          global::System.Tuple<Jalbeno.Data.Models.Person,
            Jalbeno.Data.Models.User>> resource)
      {
        this.resource = resource;
      }
    }

    /// <summary>
    /// Thin step wrapper that runs a stored piece of resumable code when invoked.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(
      System.Runtime.InteropServices.LayoutKind.Auto,
      CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(
      global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CompensationWrapper
    {
      // fields

      [System.Diagnostics.DebuggerBrowsableAttribute(
        global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
        global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
          global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
        global::Microsoft.FSharp.Core.Unit> compensation;

      /// <summary>
      /// Stores the step to forward to; it is not run during construction.
      /// </summary>
      public CompensationWrapper(
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>,
          global::Microsoft.FSharp.Core.Unit> compensation)
      {
        // Plain assignment; the wrapper adds no state of its own.
        this.compensation = compensation;
      }

      // methods

      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
          global::FsToolkit.ErrorHandling.TaskResultStateMachineData<
            global::Microsoft.FSharp.Core.Unit, Absents.AbsenceError>> sm)
      {
        // Runs the wrapped step on the caller's state machine and passes on its bool, so a
        // suspension inside it suspends the caller too.
        return this.compensation.Invoke(ref sm);
      }
    }
  }
}
