/*
 * Holds the decision functions for absence-request approval. Each function checks a command
 * against the current approval state and returns a Result. On success the Result holds a list of
 * events, each paired with a header, plus a list of side effects. On failure it holds a message.
 * Workflow creation runs in two stages. CreateWorkflowFromConfig builds the engine graph and asks
 * AbstractWorkflow.decide to create it. CreateApprovalWorkflow then replays those events and
 * triggers the start node. Reviewing follows a fixed chain: ReviewApprovalStep calls
 * checkIfApprovalPossible, which calls ValidateApprovalStep, then nodeReviewedPolicy, then the
 * engine's Complete command. Several internal functions take an `input` Result that their callers
 * must already have checked to be Ok.
 */
namespace Jalbeno.Absences;

using System;
using System.Text.Json.Serialization;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Absences.Core;
using GraphNode = Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails>;
using TinyEventStore;

public static partial class PureDecide {
    /// <summary>
    /// Command header with an optional person id and an optional user id. Equality, hashing and
    /// ordering all use these two fields, so two headers with the same pair of ids are
    /// interchangeable as keys.
    /// </summary>
    [Serializable]
    public sealed class AbsentCommandHeader: IEquatable<AbsentCommandHeader>, System.Collections.IStructuralEquatable, IComparable<AbsentCommandHeader>, IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// An F# option, where None is represented as null. GetPersonId and the comparison members
        /// rely on that null check.
        /// </summary>
        internal Microsoft.FSharp.Core.FSharpOption<PersonId> personId;
        /// <summary>
        /// Exposed through the UserId property. Comparison, hashing and equality read the property,
        /// not this field.
        /// </summary>
        internal Microsoft.FSharp.Core.FSharpOption<UserId> userId2;

        public Microsoft.FSharp.Core.FSharpOption<PersonId> PersonId => personId;
        public Microsoft.FSharp.Core.FSharpOption<UserId> UserId => userId2;
    
        public AbsentCommandHeader(Microsoft.FSharp.Core.FSharpOption<PersonId> personId, 
                                    Microsoft.FSharp.Core.FSharpOption<UserId> userId) { 
            this.personId = personId;
            userId2 = userId; 
        }
    
        /// <summary>
        /// Uses the F# "%+A" structured format, which prints each field by name. The text follows
        /// the record layout, so it is not a stable wire format.
        /// </summary>
        public override string ToString() => 
            Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<
                    Microsoft.FSharp.Core.FSharpFunc<AbsentCommandHeader, string>, 
                    Microsoft.FSharp.Core.Unit, 
                    string, 
                    string, 
                    AbsentCommandHeader
                >("%+A")).Invoke(this);
    
        /// <summary>
        /// Orders by PersonId first and uses UserId only to break ties, with F# generic comparison
        /// for the options. For example, headers (Some p1, None) and (Some p1, Some u) tie on
        /// person, so the None user decides the order. A null argument sorts below any header.
        /// </summary>
        public int CompareTo(AbsentCommandHeader? obj) {
            if (this != null) {
                if (obj != null) {
                    var personComparison = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<PersonId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, PersonId, obj.PersonId);
                    if (personComparison != 0) {
                        return personComparison;
                    }
                    var userComparison = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<UserId>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, UserId, obj.UserId);
                    if (userComparison != 0) {
                        return userComparison;
                    } else {
                        return 0;
                    }
                } else {
                    return 1;
                }
            } else {
                if (obj != null) {
                    return -1;
                } else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A C# cast, not an `as` test. A non-null object of another type throws
        /// InvalidCastException instead of returning a value. A null object is compared as a null
        /// header and gives 1.
        /// </summary>
        public int CompareTo(object? obj) {
            return CompareTo((AbsentCommandHeader?)obj);
        }
    
        /// <summary>
        /// Same ordering as CompareTo(AbsentCommandHeader), except the supplied comparer is used
        /// for the nested option comparisons.
        /// </summary>
        public int CompareTo(object? obj, System.Collections.IComparer comp) {
            var other = (AbsentCommandHeader?)obj;
            if (this != null) {
                if (other != null) {
                    var personComparison = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<PersonId>>(comp, PersonId, other.PersonId);
                    if (personComparison != 0) {
                        return personComparison;
                    }
                    var userComparison = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<UserId>>(comp, UserId, other.UserId);
                    if (userComparison != 0) {
                        return userComparison;
                    } else {
                        return 0;
                    }
                } else {
                    return 1;
                }
            } else {
                if (other != null) {
                    return -1;
                } else {
                    return 0;
                }
            }
        }
    
        /// <summary>
        /// Folds the two fields into one accumulator, UserId first and then PersonId. Each step
        /// adds a fixed constant, the field hash, and the accumulator shifted left by 6 and right
        /// by 2. Equal headers hash equally because Equals compares the same two fields. Swapping
        /// the field order would change every stored hash.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var hashCode = 0;
                // The accumulator starts at 0, so this first step reduces to the constant plus the
                // UserId hash. The shift terms only mix in data from the second step onward.
                hashCode = (-1640531527) + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<UserId>>(comp, UserId) + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = (-1640531527) + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<PersonId>>(comp, PersonId) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            } else {
                return 0;
            }
        }
    
        /// <summary>
        /// Uses F# generic equality semantics so that the hash agrees with Equals(object).
        /// </summary>
        public override sealed int GetHashCode() {
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
    
        /// <summary>
        /// Both options must be equal under the given comparer. PersonId is checked first, and a
        /// person mismatch returns false without comparing users. A null argument is unequal to any
        /// header.
        /// </summary>
        public bool Equals(AbsentCommandHeader? obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<PersonId>>(comp, PersonId, obj.PersonId)) {
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<UserId>>(comp, UserId, obj.UserId);
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            } else {
                return !(obj != null);
            }
        }
    
        /// <summary>
        /// Unlike CompareTo(object), an argument of another type gives false here rather than
        /// throwing.
        /// </summary>
        public bool Equals(object? obj, System.Collections.IEqualityComparer comp) {
            var other = (obj as AbsentCommandHeader);
            if (other != null) {
                return Equals(other, comp);
            } else {
                return false;
            }
        }
    
        /// <summary>
        /// Turns the optional person id into a Result, so callers can chain it with other Result
        /// steps. None becomes Error "No person id found".
        /// </summary>
        public Microsoft.FSharp.Core.FSharpResult<PersonId, string> GetPersonId() {
            var person = this.PersonId;
            if (person != null) {
                return Microsoft.FSharp.Core.FSharpResult<PersonId, string>.NewOk(person.Value);
            } else {
                return Microsoft.FSharp.Core.FSharpResult<PersonId, string>.NewError("No person id found");
            }
        }
    
        /// <summary>
        /// Same as GetPersonId for the user id. CreateWorkflowFromConfig and AddApprovers take a
        /// Result of this shape as their `input`.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpResult<UserId, string> GetUserId() {
            var user = this.UserId;
            if (user != null) {
                return Microsoft.FSharp.Core.FSharpResult<UserId, string>.NewOk(user.Value);
            } else {
                return Microsoft.FSharp.Core.FSharpResult<UserId, string>.NewError("No user id found");
            }
        }
    
        /// <summary>
        /// Never fails. A present user id becomes a UserId principal, and a missing one falls back
        /// to PrincipalId.System, so a command without a user is attributed to the system.
        /// </summary>
        public PrincipalId GetPrincipalId() {
            Microsoft.FSharp.Core.FSharpOption<PrincipalId> principal;
            var user = this.UserId;
            if (user != null) {
                principal = Microsoft.FSharp.Core.FSharpOption<PrincipalId>.Some(PrincipalId.NewUserId(user.Value));
            } else {
                principal = null;
            }
            var fallback = PrincipalId.System;
            if (principal != null) {
                return principal.Value;
            } else {
                return fallback;
            }
        }
    
        /// <summary>
        /// Field-by-field equality using F# equivalence-relation equality, so any nested values
        /// compare as they would under F# `=` in collections.
        /// </summary>
        public bool Equals(AbsentCommandHeader? obj) {
            if (this != null) {
                if (obj != null) {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<PersonId>>(PersonId, obj.PersonId)) {
                        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<UserId>>(UserId, obj.UserId);
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            } else {
                return !(obj != null);
            }
        }
    
        /// <summary>
        /// Returns false for null or non-header objects. Otherwise it defers to the typed Equals
        /// above.
        /// </summary>
        public override sealed bool Equals(object? obj) {
            var other = (obj as AbsentCommandHeader);
            if (other != null) {
                return Equals(other);
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// Finds the node in state.nodes by id and then validates that the user may still act on it. A
    /// missing node gives Error "Node '…' not found", with the raw value from nodeId.item in the
    /// message. The found node is wrapped in Ok before the call, which meets ValidateApprovalStep's
    /// precondition.
    /// </summary>
    public static FSharpResult<Unit, string> checkIfApprovalPossible(UserId userId, AbsenceRequestApproval state, AbstractWorkflow.NodeId nodeId)
    {
        var foundNode = ListModule.TryFind(FuncConvert.FromFunc<AbsentApprovalNode, bool>(node => node.id.Equals(nodeId)), state.nodes);
        // The message is built even when the node exists. It is used only on the Error branch.
        var notFoundMessage = $"Node '{nodeId.item}' not found";
        FSharpResult<AbsentApprovalNode, string> nodeResult;
        if (foundNode != null) {
            nodeResult = FSharpResult<AbsentApprovalNode, string>.NewOk(foundNode.Value);
        } else {
            nodeResult = FSharpResult<AbsentApprovalNode, string>.NewError(notFoundMessage);
        }
        if (nodeResult.IsError) {
            return FSharpResult<Unit, string>.NewError(nodeResult.ErrorValue);
        } else {
            return ValidateApprovalStep(userId, nodeResult, null);
        }
    }

    /// <summary>
    /// Precondition: input must be Ok. Non-approval nodes and users not listed on the step give
    /// Error, not an exception.
    /// </summary>
    internal static FSharpResult<Unit, string> ValidateApprovalStep(UserId userId, FSharpResult<AbsentApprovalNode, string> input, Unit unitVar)
    {
        // Takes the node directly from the Result. This is why callers pass only Ok values.
        var node = input.ResultValue;
        var details = node.details;
        FSharpOption<ApprovalStep> stepOption;
        // Only Approval details carry an ApprovalStep. Triggers and other node kinds stop here
        // with "Not an approval node".
        if (details.IsApproval) {
            var approval = (AbsentApprovalNodeDetails.Approval)details;
            stepOption = FSharpOption<ApprovalStep>.Some(approval.item);
        } else {
            stepOption = null;
        }
        FSharpResult<ApprovalStep, string> stepResult;
        if (stepOption != null) {
            stepResult = FSharpResult<ApprovalStep, string>.NewOk(stepOption.Value);
        } else {
            stepResult = FSharpResult<ApprovalStep, string>.NewError("Not an approval node");
        }
        if (stepResult.IsError) {
            return FSharpResult<Unit, string>.NewError(stepResult.ErrorValue);
        } else {
            var step = stepResult.ResultValue;
            // The first approval whose user id matches is taken. If a user appears twice on a
            // step, only the first entry decides the outcome.
            var foundApproval = ListModule.TryFind(FuncConvert.FromFunc<Approval, bool>(item => item.UserIdValue.Equals(userId)), step.approvals);
            FSharpResult<Approval, string> approvalResult;
            if (foundApproval != null) {
                approvalResult = FSharpResult<Approval, string>.NewOk(foundApproval.Value);
            } else {
                approvalResult = FSharpResult<Approval, string>.NewError("Approval not found");
            }
            if (approvalResult.IsError) {
                return FSharpResult<Unit, string>.NewError(approvalResult.ErrorValue);
            } else {
                var userApproval = approvalResult.ResultValue;
                FSharpResult<Unit, string> pending;
                // The user must still be Pending to act. For example, an entry already marked
                // Approved or Rejected gives Error "Approval already given", so a second review by
                // the same user is refused.
                var currentResult = userApproval.ResultValue;
                ApprovalResult pendingResult = ApprovalResult.Pending;
                if (Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer.Equals(currentResult, pendingResult)) {
                    pending = FSharpResult<Unit, string>.NewOk(null);
                } else {
                    pending = FSharpResult<Unit, string>.NewError("Approval already given");
                }
                if (pending.IsError) {
                    return FSharpResult<Unit, string>.NewError(pending.ErrorValue);
                } else {
                    return FSharpResult<Unit, string>.NewOk(null);
                }
            }
        }
    }

    /// <summary>
    /// Decides whether one review closes the whole request. A rejection ends it at once in two
    /// cases: the step allows an immediate decision change, or this node is the only pending or
    /// active one. Otherwise the rejection adds no event. A non-rejection ends the request when all
    /// other nodes are approved or this is the only pending or active node. The side-effect list is
    /// always empty, and TSideEffect only fixes the list type for the caller.
    /// </summary>
    public static Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>> nodeReviewedPolicy<TSideEffect>(AbsenceRequestApproval state, Tuple<AbsentApprovalNode, ApprovalStep> nodeAndStep, Tuple<AbstractWorkflow.NodeId, Reviewed> nodeIdAndReviewed) {
        var step = nodeAndStep.Item2;
        var reviewed = nodeIdAndReviewed.Item2;
        var nodeId = nodeIdAndReviewed.Item1;
        Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>> evts;
        // Only IsRejected is tested, so every other review result takes the approval path below.
        if (reviewed.result.IsRejected) {
            // Only Include(true) counts. Skip and Include(false) both fall through to the
            // single-node check. For example, a rejection on a step marked Skip, with another node
            // still pending, produces no FinallyReviewed event.
            if (step.canImmediatelyChangeDecision.Equals(Skippable<bool>.NewInclude(true)))
            {
                // The final Rejected review reuses the reviewer's comment. This branch and the
                // next build the same event and differ only in the condition that leads to them.
                evts = new Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>>(FSharpList<AbsenceRequestEvent>.Cons(AbsenceRequestEvent.NewFinallyReviewed(new Reviewed(ReviewResult.Rejected, reviewed.comment)), FSharpList<AbsenceRequestEvent>.Empty), FSharpList<TSideEffect>.Empty);
            } else if (state.IsSinglePendingOrActiveNode(nodeId)) {
                evts = new Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>>(FSharpList<AbsenceRequestEvent>.Cons(AbsenceRequestEvent.NewFinallyReviewed(new Reviewed(ReviewResult.Rejected, reviewed.comment)), FSharpList<AbsenceRequestEvent>.Empty), FSharpList<TSideEffect>.Empty);
            } else {
                evts = new Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>>(FSharpList<AbsenceRequestEvent>.Empty, FSharpList<TSideEffect>.Empty);
            }
        } else if (state.AllApprovedBut(nodeId) || state.IsSinglePendingOrActiveNode(nodeId)) {
            // At most one FinallyReviewed event is returned, and it carries the reviewer's
            // comment.
            evts = new Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>>(FSharpList<AbsenceRequestEvent>.Cons(AbsenceRequestEvent.NewFinallyReviewed(new Reviewed(ReviewResult.Approved, reviewed.comment)), FSharpList<AbsenceRequestEvent>.Empty), FSharpList<TSideEffect>.Empty);
        } else {
            evts = new Tuple<FSharpList<AbsenceRequestEvent>, FSharpList<TSideEffect>>(FSharpList<AbsenceRequestEvent>.Empty, FSharpList<TSideEffect>.Empty);
        }
        return evts;
    }

    /// <summary>
    /// Expects `input` to be Ok with the engine events from the Create command, as passed by
    /// CreateWorkflowFromConfig. Fails if the trigger cannot fire or the graph has no approval
    /// node. On success it emits, in order, ApprovalWorkflowCreated, the creation events and the
    /// trigger events, all under one header naming the requesting user. Side effects are empty.
    /// </summary>
    internal static FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> CreateApprovalWorkflow(AbsentApprovalGraph wf, RequestAbsentApproval request, int configId, UserId userId, PersonId personId, AbsentApprovalNode trigger, FSharpResult<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, string> input, Unit unitVar)
    {
        var events = input.ResultValue;
        // Replays the creation events from WorkflowState.zero to rebuild the engine state. Without
        // this, the Trigger command would be decided against an empty workflow that has no nodes.
        var init = ListModule.Fold<AbstractWorkflow.WorkflowEngineEvent, AbstractWorkflow.WorkflowState>(FuncConvert.FromFunc<AbstractWorkflow.WorkflowState, AbstractWorkflow.WorkflowEngineEvent, AbstractWorkflow.WorkflowState>((state, e) => AbstractWorkflow.workflowEvolve(state, e)), AbstractWorkflow.WorkflowState.zero, events);
        // Triggers the given trigger node. Any engine error is returned unchanged, and all
        // creation events are discarded with it.
        FSharpResult<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, string> nodeTriggered = AbstractWorkflow.decide(init, AbstractWorkflow.WorkflowEngineCommand.NewWorkflowCommand(AbstractWorkflow.WorkflowCommand.NewTrigger(trigger.id)));
        if (nodeTriggered.IsError) {
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(nodeTriggered.ErrorValue);
        } else {
            var triggerEvents = nodeTriggered.ResultValue;
            // Creation events come before trigger events, so a later replay applies them in the
            // order they were decided.
            var workflowEvents = ListModule.Map<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent>(FuncConvert.FromFunc<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent>(workflowEvent => AbsenceRequestEvent.NewWorkflowEvent(workflowEvent)), Operators.op_Append(events, triggerEvents));
            // Only whether this list is empty matters. A graph made only of triggers and notify
            // nodes fails with "No nodes found" even though it was created and triggered above.
            var workflowStartNodesFound = ListModule.Choose<AbsentApprovalNode, AbsentApprovalNode>(FuncConvert.FromFunc<AbsentApprovalNode, FSharpOption<AbsentApprovalNode>>(x => {
                    if (x.details.IsApproval) {
                        return FSharpOption<AbsentApprovalNode>.Some(x);
                    }
                    return null;
                }), wf.nodes);
            FSharpResult<Unit, string> startNodesCheck;
            if (SeqModule.IsEmpty(workflowStartNodesFound)) {
                startNodesCheck = FSharpResult<Unit, string>.NewError("No nodes found");
            } else {
                startNodesCheck = FSharpResult<Unit, string>.NewOk(null);
            }
            if (startNodesCheck.IsError) {
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(startNodesCheck.ErrorValue);
            } else {
                // Every event in this batch carries the same header, with the user id as
                // principal. PrincipalId.System is not used.
                AbsenceRequestEventHeader header = new AbsenceRequestEventHeader(PrincipalId.NewUserId(userId));
                // The period is copied from the request's start and end dates and day parts.
                // configId is recorded as a one-element list.
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewOk(new Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>(ListModule.Map<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(FuncConvert.FromFunc<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(x => new Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>(x, header)), Operators.op_Append(FSharpList<AbsenceRequestEvent>.Cons(AbsenceRequestEvent.NewApprovalWorkflowCreated(new AbsentApprovalWorkflowCreated(-1, request.requestId, userId, personId, new Period(request.startDate, request.startDayPart, request.endDate, request.endDayPart), wf.nodes, wf.edges, request.comment, FSharpList<int>.Cons(configId, FSharpList<int>.Empty))), FSharpList<AbsenceRequestEvent>.Empty), workflowEvents)), FSharpList<SideEffect>.Empty));
            }
        }
    }

    /// <summary>
    /// Expects `input` to be an Ok user id and reads the person id from the command header. It maps
    /// the approval nodes into engine nodes, finds the trigger node, and creates the graph from an
    /// empty workflow state. The Create events are then passed to CreateApprovalWorkflow, which
    /// triggers the workflow. An error at any step stops the chain and returns that message.
    /// </summary>
    internal static FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> CreateWorkflowFromConfig(TinyEventStore.CommandEnvelope<int, PureAbsentApprovalCommand, AbsentCommandHeader> command, AbsentApprovalGraph wf, RequestAbsentApproval request, int configId, Jalbeno.Absences.Config.AbsentApprovalConfig config, FSharpResult<UserId, string> input, Unit unitVar)
    {
        var userId = input.ResultValue;
        FSharpResult<PersonId, string> personId;
        // Reads the header directly instead of calling GetPersonId, but gives the same error text
        // when the id is missing.
        var headerPersonId = command.Header.PersonId;
        if (headerPersonId != null) {
            personId = FSharpResult<PersonId, string>.NewOk(headerPersonId.Value);
        } else {
            personId = FSharpResult<PersonId, string>.NewError("No person id found");
        }
        if (personId.IsError) {
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(personId.ErrorValue);
        } else {
            var requesterPersonId = personId.ResultValue;
            // Every engine node starts as Pending at the zero position. Node ids are kept, so
            // engine events can be matched back to approval nodes.
            FSharpList<AbstractWorkflow.Node> nodes = ListModule.Map<AbsentApprovalNode, AbstractWorkflow.Node>(FuncConvert.FromFunc<AbsentApprovalNode, AbstractWorkflow.Node>(x => {
                        AbstractWorkflow.NodeId id = x.id;
                        // Trigger and notify nodes get Include(true) for canBeSkipped, and all
                        // other kinds get Include(false). For example, an approval node can never
                        // be skipped by the engine.
                        var canBeSkipped = x.details.IsTrigger ? Skippable<bool>.NewInclude(true) : (x.details.IsNotifyUsers ? Skippable<bool>.NewInclude(true) : Skippable<bool>.NewInclude(false));
                        // The label comes from the config node with the same id. A node with no
                        // match in config.nodeList gets no label and is still created.
                        var matchingNode = ListModule.TryFind(FuncConvert.FromFunc<GraphNode, bool>(configNode => configNode.id.Equals(x.id)), config.nodeList);
                        FSharpOption<string> label = matchingNode != null ? matchingNode.Value.label : null;
                        return new AbstractWorkflow.Node(id, label, null, AbstractWorkflow.XYPositionModule.zero, AbstractWorkflow.WorkflowNodeStatus.Pending, canBeSkipped);
                }), wf.nodes);
            // Takes the first trigger in wf.nodes order. Any further trigger nodes are not used as
            // the start node.
            var triggerNode = ListModule.TryHead(ListModule.Choose<AbsentApprovalNode, AbsentApprovalNode>(FuncConvert.FromFunc<AbsentApprovalNode, FSharpOption<AbsentApprovalNode>>(x => {
                        if (x.details.IsTrigger) {
                            return FSharpOption<AbsentApprovalNode>.Some(x);
                        }
                        return null;
                    }), wf.nodes));
            FSharpResult<AbsentApprovalNode, string> triggerNodeResult;
            if (triggerNode != null) {
                triggerNodeResult = FSharpResult<AbsentApprovalNode, string>.NewOk(triggerNode.Value);
            } else {
                triggerNodeResult = FSharpResult<AbsentApprovalNode, string>.NewError("No trigger found");
            }
            if (triggerNodeResult.IsError) {
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(triggerNodeResult.ErrorValue);
            } else {
                var trigger = triggerNodeResult.ResultValue;
                // The start list holds only the trigger's id, which is the id later passed to the
                // Trigger command.
                var workflow = new AbstractWorkflow.Graph(wf.edges, nodes, FSharpList<AbstractWorkflow.NodeId>.Cons(trigger.id, FSharpList<AbstractWorkflow.NodeId>.Empty));
                var workflowCreated = AbstractWorkflow.decide(AbstractWorkflow.WorkflowState.zero, AbstractWorkflow.WorkflowEngineCommand.NewWorkflowCommand(AbstractWorkflow.WorkflowCommand.NewCreate(workflow)));
                if (workflowCreated.IsError) {
                    return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(workflowCreated.ErrorValue);
                } else {
                    // workflowCreated is Ok here, which meets CreateApprovalWorkflow's requirement
                    // that its input holds the Create events.
                    return CreateApprovalWorkflow(wf, request, configId, userId, requesterPersonId, trigger, workflowCreated, null);
                }
            }
        }
    }

    /// <summary>
    /// Expects `input` to be Ok with the node being reviewed. A non-approval node throws "Invalid
    /// node type" instead of returning Error. The permission check runs first, then
    /// checkIfApprovalPossible, which looks the node up again by nodeId, so node and nodeId must
    /// refer to the same node. Events come out in this order: ApprovalStepReviewed, any
    /// FinallyReviewed from the policy, then the engine's events, all under the given header.
    /// </summary>
    internal static FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> ReviewApprovalStep(AbsenceRequestApproval state, AbsenceRequestEventHeader header, Review review, Permission permissions, AbstractWorkflow.NodeId nodeId, UserId userId, FSharpResult<AbsentApprovalNode, string> input, Unit unitVar)
    {
        var node = input.ResultValue;
        ApprovalStep step;
        var details = node.details;
        ApprovalStep approvalStep;
        if (details.IsApproval) {
            approvalStep = ((AbsentApprovalNodeDetails.Approval)details).item;
        } else {
            throw (new Exception("Invalid node type"));
        }
        step = approvalStep;
        FSharpResult<Unit, string> allowed;
        // Only the hasApproval flag is checked. The user-level check that the user is listed and
        // still pending happens in checkIfApprovalPossible.
        if (permissions.hasApproval) {
            allowed = FSharpResult<Unit, string>.NewOk(null);
        } else {
            allowed = FSharpResult<Unit, string>.NewError("You are not allowed to review this approval step");
        }
        if (allowed.IsError) {
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(allowed.ErrorValue);
        } else {
            var possible = checkIfApprovalPossible(userId, state, nodeId);
            if (possible.IsError) {
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(possible.ErrorValue);
            } else {
                // The review's decision is converted into the result stored on the event, and the
                // reviewer's comment is kept.
                Reviewed reviewed = new Reviewed(decisionToResult(review.decision), review.comment);
                AbsenceRequestEvent evt = AbsenceRequestEvent.NewApprovalStepReviewed(nodeId, reviewed);
                // The policy gets the node and step from `input` and the id from the command, and
                // it sees the state from before this review.
                var policyResult = nodeReviewedPolicy<SideEffect>(state, new Tuple<AbsentApprovalNode, ApprovalStep>(node, step), new Tuple<AbstractWorkflow.NodeId, Reviewed>(nodeId, reviewed));
                var sideEffect = policyResult.Item2;
                var addedEvents = policyResult.Item1;
                FSharpResult<FSharpList<AbsenceRequestEvent>, string> workflowIsEvolved;
                // Completes the node in the engine based on state.workflowState. If the engine
                // rejects the command, the review event and any final decision are dropped too.
                var decided = AbstractWorkflow.decide(state.workflowState, AbstractWorkflow.WorkflowEngineCommand.NewNodeCommand(AbstractWorkflow.NodeCommand.NewComplete(nodeId)));
                FSharpFunc<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, FSharpList<AbsenceRequestEvent>> mapping;
                FSharpFunc<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent> eventMapping = FuncConvert.FromFunc<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent>(workflowEvent => AbsenceRequestEvent.NewWorkflowEvent(workflowEvent));
                mapping = FuncConvert.FromFunc<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, FSharpList<AbsenceRequestEvent>>(list => ListModule.Map(eventMapping, list));
                if (decided.IsError) {
                    workflowIsEvolved = FSharpResult<FSharpList<AbsenceRequestEvent>, string>.NewError(decided.ErrorValue);
                } else {
                    var events = decided.ResultValue;
                    workflowIsEvolved = FSharpResult<FSharpList<AbsenceRequestEvent>, string>.NewOk(mapping.Invoke(events));
                }
                if (workflowIsEvolved.IsError) {
                    return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(workflowIsEvolved.ErrorValue);
                } else {
                    var workflowEvents = workflowIsEvolved.ResultValue;
                    // The reviewed event is prepended to the policy events and the workflow events
                    // follow. The side effects come unchanged from the policy.
                    return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewOk(new Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>(ListModule.Map<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(FuncConvert.FromFunc<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(x => new Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>(x, header)), Operators.op_Append(FSharpList<AbsenceRequestEvent>.Cons(evt, addedEvents), workflowEvents)), sideEffect));
                }
            }
        }
    }

    /// <summary>
    /// command must be a RemoveApprover command; any other case fails the cast.
    /// </summary>
    internal static FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> RemoveApprover(AbsenceRequestApproval state, AbsenceRequestEventHeader header, PureAbsentApprovalCommand command, Unit unitVar)
    {
        // Reads user, permissions and node id from the command. The cast throws for any other
        // command case.
        var removeApprover = (PureAbsentApprovalCommand.RemoveApprover)command;
        var userId = removeApprover.userId;
        Permission permissions = removeApprover.item3;
        AbstractWorkflow.NodeId nodeId = removeApprover.nodeId;
        FSharpResult<Unit, string> isAdmin;
        // Only admins pass. The check runs before any lookup, so a non-admin gets Error even for a
        // node that does not exist.
        if (permissions.IsAdmin) {
            isAdmin = FSharpResult<Unit, string>.NewOk(null);
        } else {
            isAdmin = FSharpResult<Unit, string>.NewError("You must be admin to be able to add approvers");
        }
        if (isAdmin.IsError) {
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(isAdmin.ErrorValue);
        } else {
            // ListModule.Find raises an exception, not an Error, when no node has this id. The
            // same holds for the approval lookup below.
            var node = ListModule.Find<AbsentApprovalNode>(FuncConvert.FromFunc<AbsentApprovalNode, bool>(x => x.id.Equals(nodeId)), state.nodes);
            var details = node.details;
            // A non-approval node yields an empty approval list, so the following Find raises for
            // every user.
            var approvals = details.IsApproval ? ((AbsentApprovalNodeDetails.Approval)details).item.approvals : FSharpList<Approval>.Empty;
            var approval = ListModule.Find<Approval>(FuncConvert.FromFunc<Approval, bool>(x => x.UserIdValue.Equals(userId)), approvals);
            var currentResult = approval.ResultValue;
            ApprovalResult pending = ApprovalResult.Pending;
            FSharpResult<Unit, string> pendingCheck;
            // Only a Pending approval may be removed. For example, an approver who already decided
            // gives Error "Only pending approvers can be removed".
            if (Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer.Equals(currentResult, pending)) {
                pendingCheck = FSharpResult<Unit, string>.NewOk(null);
            } else {
                pendingCheck = FSharpResult<Unit, string>.NewError("Only pending approvers can be removed");
            }
            if (pendingCheck.IsError) {
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(pendingCheck.ErrorValue);
            } else {
                // Emits a single ApprovalRemoved event. No engine command is decided here, so the
                // workflow state gets no event of its own.
                AbsenceRequestEvent removed = AbsenceRequestEvent.NewApprovalRemoved(approval.UserIdValue, node.id);
                return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewOk(new Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>(FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>.Cons(new Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>(removed, header), FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>.Empty), FSharpList<SideEffect>.Empty));
            }
        }
    }

    internal static FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string> AddApprovers(AbsenceRequestApproval state, TinyEventStore.CommandEnvelope<int, PureAbsentApprovalCommand, AbsentCommandHeader> command, AbsenceRequestEventHeader header, FSharpList<UserId> userIds, bool rejectionIsFinal, FSharpOption<string> noteForApprovers, bool canChangeFinalDecision, FSharpResult<UserId, string> input, Unit unitVar)
    {
        // Expects `input` to be an Ok user id. That user is recorded as the one who added every
        // approval in the new step.
        var currentUserId = input.ResultValue;
        // Each listed user becomes a Pending approval with a ManuallyAdded reason. An empty
        // userIds list is not rejected and gives a step with no approvals. The two boolean flags
        // are wrapped as Include values, in the order canChangeFinalDecision then
        // rejectionIsFinal.
        ApprovalStep step = new ApprovalStep(ListModule.Map<UserId, Approval>(FuncConvert.FromFunc<UserId, Approval>(userId => Approval.New(userId, ApprovalAddedReason.NewManuallyAdded(currentUserId))), userIds), noteForApprovers, FSharpList<Tuple<PersonId, ApprovalAddedReason>>.Empty, Skippable<bool>.NewInclude(canChangeFinalDecision), Skippable<bool>.NewInclude(rejectionIsFinal), ApprovalResult.Pending);
        AbsentApprovalNode triggerNode = state.GetTriggerNode();
        // A new Guid is drawn on each call, so repeating the same command produces a node with a
        // different id. The node is stamped with the command's timestamp.
        AbsentApprovalNode approvalNode = new AbsentApprovalNode(AbstractWorkflow.NodeId.NewNodeId(Guid.NewGuid()), AbsentApprovalNodeDetails.NewApproval(step), command.Timestamp, null);
        // The only edge runs from the trigger node to the new node. The added step therefore hangs
        // off the trigger, not off any existing approval step.
        FSharpList<AbstractWorkflow.Edge> edges = FSharpList<AbstractWorkflow.Edge>.Cons(AbstractWorkflow.Edge.New(triggerNode.id, approvalNode.id), FSharpList<AbstractWorkflow.Edge>.Empty);
        // The NodeAdded event carries Skip for its edges. The edges go to the engine only through
        // the AddNode command below.
        AbsenceRequestEvent addedApprovalNode = AbsenceRequestEvent.NewApprovalNodeAdded(approvalNode, Skippable<FSharpList<AbstractWorkflow.Edge>>.Skip);
        FSharpResult<FSharpList<AbsenceRequestEvent>, string> workflowResult;
        // Decided against the current workflow state. An engine error drops the NodeAdded event as
        // well.
        var decided = AbstractWorkflow.decide(state.workflowState, AbstractWorkflow.WorkflowEngineCommand.NewWorkflowCommand(AbstractWorkflow.WorkflowCommand.NewAddNode(approvalNode.id, edges)));
        FSharpFunc<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, FSharpList<AbsenceRequestEvent>> mapping;
        FSharpFunc<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent> eventMapping = FuncConvert.FromFunc<AbstractWorkflow.WorkflowEngineEvent, AbsenceRequestEvent>(workflowEvent => AbsenceRequestEvent.NewWorkflowEvent(workflowEvent));
        mapping = FuncConvert.FromFunc<FSharpList<AbstractWorkflow.WorkflowEngineEvent>, FSharpList<AbsenceRequestEvent>>(list => ListModule.Map(eventMapping, list));
        if (decided.IsError) {
            workflowResult = FSharpResult<FSharpList<AbsenceRequestEvent>, string>.NewError(decided.ErrorValue);
        } else {
            var events = decided.ResultValue;
            workflowResult = FSharpResult<FSharpList<AbsenceRequestEvent>, string>.NewOk(mapping.Invoke(events));
        }
        if (workflowResult.IsError) {
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewError(workflowResult.ErrorValue);
        } else {
            var workflowEvents = workflowResult.ResultValue;
            // ApprovalNodeAdded comes first and is followed by the engine's events, all under the
            // given header. Side effects are empty.
            return FSharpResult<Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>, string>.NewOk(new Tuple<FSharpList<Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>, FSharpList<SideEffect>>(ListModule.Map<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(FuncConvert.FromFunc<AbsenceRequestEvent, Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>>(x => new Tuple<AbsenceRequestEvent, AbsenceRequestEventHeader>(x, header)), FSharpList<AbsenceRequestEvent>.Cons(addedApprovalNode, workflowEvents)), FSharpList<SideEffect>.Empty));
        }
    }
}
