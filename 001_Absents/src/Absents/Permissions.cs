/*
 * Permission helpers for principals, users and absence approval data, built from static methods
 * and small FSharpFunc closure classes that are passed to F# list and seq functions. Stateless
 * closures share one cached Instance. Closures that compare against a user keep a PrincipalId
 * field and are created on each use. filterUsersAndFlattenUserMembers expands a mix of users and
 * groups into plain users, while the approval closures look through approval nodes and steps for a
 * given user's approvals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Absents.Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Data.Models;

namespace Absents;

public static class Permissions {
  /// <summary>
  /// Walks the F# list cell by cell and returns true at the first head that equals userId under F#
  /// generic structural equality. An empty list returns false. Example: for [A; B] and userId B, A
  /// fails, the walk moves to [B], and B matches.
  /// </summary>
  static internal bool ContainsPrincipal<T>(PrincipalId userId, T context, FSharpList<PrincipalId> principals) {
    // An empty F# list cell has a null TailOrNull, so this condition stops on the terminating
    // empty cell without reading its head.
    while (principals.TailOrNull is not null) {
      if (userId.Equals(principals.HeadOrDefault, LanguagePrimitives.GenericEqualityComparer)) {
        return true;
      }

      principals = principals.TailOrNull;
    }

    return false;
  }

  /// <summary>
  /// Returns the direct users in input order, followed by the user members of every group in group
  /// order. Only one level is expanded: a group member that is itself a group is dropped.
  /// Duplicates are kept. Example: [u1; g1{u2; g2}; u3] gives [u1; u3; u2].
  /// </summary>
  public static FSharpList<User> filterUsersAndFlattenUserMembers(IEnumerable<User> users) {
    // Materialising the input once means the two filters below do not enumerate the caller's
    // sequence twice.
    var allUsers = SeqModule.ToList(users);
    var directUsers = SeqModule.ToList(SeqModule.Filter(IsUserFilter.Instance, allUsers));
    return Operators.op_Append(directUsers, SeqModule.ToList(SeqModule.Choose(MemberUserOrNull.Instance, SeqModule.Collect<User, IEnumerable<UserGroupMember>, UserGroupMember>(UserGroupMembersSelector.Instance, SeqModule.Filter(IsUserGroupFilter.Instance, allUsers)))));
  }

  [Serializable]
  internal sealed class UserIdToPrincipalConverter : FSharpFunc<UserId, PrincipalId> {
    [DebuggerNonUserCode] internal UserIdToPrincipalConverter() {}

    public override PrincipalId Invoke(UserId Item) => PrincipalId.NewUserId(Item);

    internal static readonly UserIdToPrincipalConverter Instance = new UserIdToPrincipalConverter();
  }

  [Serializable]
  internal sealed class ApprovalMatchesUser : FSharpFunc<Approval, bool> {
    public PrincipalId userId;

    [DebuggerNonUserCode] internal ApprovalMatchesUser(PrincipalId userId) { this.userId = userId; }

    /// <summary>
    /// Wraps the approval's raw id as a user principal, so structural equality matches only a
    /// user-case PrincipalId with the same id.
    /// </summary>
    public override bool Invoke(Approval x) => PrincipalId.NewUserId(x.UserIdValue).Equals(userId, LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  internal sealed class NodeHasUserApproval : FSharpFunc<AbsentApprovalNode, bool> {
    public PrincipalId userId;

    [DebuggerNonUserCode] internal NodeHasUserApproval(PrincipalId userId) { this.userId = userId; }

    public override bool Invoke(AbsentApprovalNode node) {
      var alc = node.details;
      // Tag 0 is the Approval case of the details union. Every other case counts as having no
      // approval from this user.
      if (alc.Tag == 0) {
        var approval = (AbsentApprovalNodeDetails.Approval)alc;
        var item = approval.item;
        var approvals = item.approvals;
        return ListModule.Exists(new ApprovalMatchesUser(userId), approvals);
      }

      return false;
    }
  }

  [Serializable]
  internal sealed class TryGetApprovalStep : FSharpFunc<AbsentApprovalNode, FSharpOption<ApprovalStep>> {
    [DebuggerNonUserCode] internal TryGetApprovalStep() {}

    public override FSharpOption<ApprovalStep> Invoke(AbsentApprovalNode node) {
      var alc = node.details;
      if (alc.Tag == 0) {
        var approval = (AbsentApprovalNodeDetails.Approval)alc;
        return FSharpOption<ApprovalStep>.Some(approval.item);
      }

      // A null FSharpOption is F# None, so list functions such as choose skip nodes that are not
      // approval steps.
      return null;
    }

    internal static readonly TryGetApprovalStep Instance = new TryGetApprovalStep();
  }

  [Serializable]
  internal sealed class ApprovalForUser : FSharpFunc<Approval, bool> {
    public PrincipalId userId;

    [DebuggerNonUserCode] internal ApprovalForUser(PrincipalId userId) { this.userId = userId; }

    /// <summary>
    /// Same comparison as ApprovalMatchesUser, used here for the approvals inside a single step.
    /// </summary>
    public override bool Invoke(Approval a) => PrincipalId.NewUserId(a.UserIdValue).Equals(userId, LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  internal sealed class StepHasUserApproval : FSharpFunc<ApprovalStep, bool> {
    public PrincipalId userId;

    [DebuggerNonUserCode] internal StepHasUserApproval(PrincipalId userId) { this.userId = userId; }

    public override bool Invoke(ApprovalStep x) {
      var approvals = x.approvals;
      return ListModule.Exists(new ApprovalForUser(userId), approvals);
    }
  }

  [Serializable]
  internal sealed class StepSkipFlagSelector : FSharpFunc<ApprovalStep, bool> {
    [DebuggerNonUserCode] internal StepSkipFlagSelector() {}

    /// <summary>
    /// Passes false as the fallback value when reading canImmediatelyChangeDecision.
    /// </summary>
    public override bool Invoke(ApprovalStep x) => Skippable.defaultValue(false, x.canImmediatelyChangeDecision);

    internal static readonly StepSkipFlagSelector Instance = new StepSkipFlagSelector();
  }

  [Serializable]
  internal sealed class IsUserFilter : FSharpFunc<User, bool> {
    [DebuggerNonUserCode] internal IsUserFilter() {}

    public override bool Invoke(User user) => user.IsUser;

    internal static readonly IsUserFilter Instance = new IsUserFilter();
  }

  [Serializable]
  internal sealed class MemberUserOrNull : FSharpFunc<UserGroupMember, FSharpOption<User>> {
    [DebuggerNonUserCode] internal MemberUserOrNull() {}

    /// <summary>
    /// Drops members whose User is a group, so nested groups are never expanded.
    /// </summary>
    public override FSharpOption<User> Invoke(UserGroupMember x) => x.User.IsUser ? FSharpOption<User>.Some(x.User) : null;

    internal static readonly MemberUserOrNull Instance = new MemberUserOrNull();
  }

  [Serializable]
  internal sealed class UserGroupMembersSelector : FSharpFunc<User, IEnumerable<UserGroupMember>> {
    [DebuggerNonUserCode] internal UserGroupMembersSelector() {}

    public override IEnumerable<UserGroupMember> Invoke(User x) => x.GetGroupMembers();

    internal static readonly UserGroupMembersSelector Instance = new UserGroupMembersSelector();
  }

  [Serializable]
  internal sealed class IsUserGroupFilter : FSharpFunc<User, bool> {
    [DebuggerNonUserCode] internal IsUserGroupFilter() {}

    public override bool Invoke(User user) => user.IsUserGroup;

    internal static readonly IsUserGroupFilter Instance = new IsUserGroupFilter();
  }

  [Serializable]
  internal sealed class UserIdValueSelector : FSharpFunc<UserId, int> {
    [DebuggerNonUserCode] internal UserIdValueSelector() {}

    /// <summary>
    /// Unwraps the single integer carried by a UserId.
    /// </summary>
    public override int Invoke(UserId userId) => userId.item;

    internal static readonly UserIdValueSelector Instance = new UserIdValueSelector();
  }

  [Serializable]
  internal sealed class ConfigApproverIdsSelector : FSharpFunc<AbsenceConfigStorageObject, FSharpList<UserId>> {
    [DebuggerNonUserCode] internal ConfigApproverIdsSelector() {}

    /// <summary>
    /// Projects a stored absence configuration to the list of user ids in its adminList.
    /// </summary>
    public override FSharpList<UserId> Invoke(AbsenceConfigStorageObject config) => config.Data.adminList;

    internal static readonly ConfigApproverIdsSelector Instance = new ConfigApproverIdsSelector();
  }

  [Serializable]
  internal sealed class ToUserIdConverter : FSharpFunc<int, UserId> {
    [DebuggerNonUserCode] internal ToUserIdConverter() {}

    /// <summary>
    /// Inverse of UserIdValueSelector: wraps a raw integer back into a UserId.
    /// </summary>
    public override UserId Invoke(int rawValue) => UserId.NewUserId(rawValue);

    internal static readonly ToUserIdConverter Instance = new ToUserIdConverter();
  }

  [Serializable]
  internal sealed class UserIdOfSelector : FSharpFunc<User, int> {
    [DebuggerNonUserCode] internal UserIdOfSelector() {}

    /// <summary>
    /// Reads the integer id directly from a User rather than from a UserId wrapper.
    /// </summary>
    public override int Invoke(User user) => user.UserId;

    internal static readonly UserIdOfSelector Instance = new UserIdOfSelector();
  }
}
