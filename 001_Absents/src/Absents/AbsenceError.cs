/*
 * Models the outcome of a failed absence operation as a closed union of six error cases. Each case
 * is a nested subclass holding one payload: a string, or for WorkflowConfigurationProblem a list
 * of strings. The NewX factories construct a case, and the integer tag it passes to the base
 * constructor is what IsX, Tag, GetMessage and Equals(AbsenceError) switch on. Ordering,
 * structural hashing and comparer-based equality are delegated to the
 * AbsenceAndPermissionComparers helpers, while typed equality is decided here. GetMessage and
 * ToString turn a case into text, and the debug proxies show each payload in the debugger.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Reflection;

#nullable enable
#pragma warning disable 253

namespace Absents {
  /// <summary>
  /// Abstract base of the union: tags 0 to 5 map to Forbidden, DomainRuleViolation,
  /// WorkflowConfigurationProblem, NotFound, InternalError and BadRequest in that order, and the
  /// SumType mapping lets F# reflection treat the type as a union.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public abstract class AbsenceError : global::System.IEquatable<AbsenceError>, global::System.Collections.IStructuralEquatable, global::System.IComparable<AbsenceError>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// Case discriminator written once by the constructor and read by every IsX property, Tag,
    /// GetMessage and Equals; each nested case passes its own fixed value from 0 to 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// DynamicDependency keeps fields, nested case types and properties from being trimmed, since
    /// F# reflection and printing reach them indirectly; the internal constructor keeps new cases
    /// from being derived outside this assembly.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
      global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes |
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbsenceError))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AbsenceError(int _tag) {
      this._tag = _tag;
    }

    /// <summary>
    /// Builds tag 0 and returns it typed as the base class so callers match on the union; the item
    /// string is stored as given, with no null or empty check.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static global::Absents.AbsenceError NewForbidden(string item) {
      return new global::Absents.AbsenceError.Forbidden(item);
    }

    /// <summary>
    /// Tests the tag number rather than the runtime type, so it stays cheap and agrees with the
    /// switches below.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsForbidden {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 0; }
    }

    /// <summary>
    /// Builds tag 1; like the other single-string cases the text is kept verbatim and later
    /// returned unchanged by GetMessage.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static global::Absents.AbsenceError NewDomainRuleViolation(string item) {
      return new global::Absents.AbsenceError.DomainRuleViolation(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsDomainRuleViolation {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 1; }
    }

    /// <summary>
    /// Builds tag 2, the only case whose payload is a list; GetMessage joins its entries into one
    /// newline-separated message.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    public static global::Absents.AbsenceError NewWorkflowConfigurationProblem(FSharpList<string> item) {
      return new global::Absents.AbsenceError.WorkflowConfigurationProblem(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsWorkflowConfigurationProblem {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 2; }
    }

    /// <summary>
    /// Builds tag 3; its message is the stored string unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    public static global::Absents.AbsenceError NewNotFound(string item) {
      return new global::Absents.AbsenceError.NotFound(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsNotFound {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 3; }
    }

    /// <summary>
    /// Builds tag 4; its message is the stored string unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    public static global::Absents.AbsenceError NewInternalError(string item) {
      return new global::Absents.AbsenceError.InternalError(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsInternalError {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 4; }
    }

    /// <summary>
    /// Builds tag 5; its message is the stored string unchanged.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    public static global::Absents.AbsenceError NewBadRequest(string item) {
      return new global::Absents.AbsenceError.BadRequest(item);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsBadRequest {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return _tag == 5; }
    }

    /// <summary>
    /// Raw discriminator for code that switches on numbers, for example NewNotFound("x").Tag is 3
    /// and NewForbidden("x").Tag is 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return this._tag; }
    }

    /// <summary>
    /// Feeds the DebuggerDisplay attributes on the base and the cases; the "%+0.8A" format asks F#
    /// structured printing for the case name with its payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbsenceError, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<AbsenceError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts after nothing and returns 1, so any instance ranks above null; all
    /// real ordering between two instances comes from CompareAbsenceErrors, which receives null as
    /// its third argument.
    /// </summary>
    public int CompareTo(AbsenceError obj) {
      if ((object)this == null) return ((object)obj == null) ? 0 : -1;
      {
        if ((object)obj == null) return 1;
      }
      return global::AbsenceApprovalHelpers.AbsenceAndPermissionComparers.CompareAbsenceErrors(this, obj, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException when obj is some other type; a null obj casts to null
    /// and so compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AbsenceError) obj);
    /// <summary>
    /// Same null rules as the typed overload, but the caller's comparer is forwarded to
    /// CompareAbsenceErrorsWith so payload comparison can follow it.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
      AbsenceError other = (AbsenceError) obj;
      if ((object)this == null) return ((object)other == null) ? 0 : -1;
      {
        if ((object)other == null) return 1;
      }
      return global::AbsenceApprovalHelpers.AbsenceAndPermissionComparers.CompareAbsenceErrorsWith(comp, this, other, null);
    }

    /// <summary>
    /// Hashing is left to GetAbsenceErrorHash, with the given comparer passed through for the
    /// payload.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if ((object)this == null) return 0;
      else return global::AbsenceApprovalHelpers.AbsenceAndPermissionComparers.GetAbsenceErrorHash(comp, this, null);
    }

    /// <summary>
    /// Sealed so no case can change it; it hashes through the F# generic equality comparer, the
    /// same one F# collections use by default.
    /// </summary>
    public override sealed int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// After the null checks, a null argument gives false and the decision goes to
    /// AbsenceErrorsEqual together with the comparer.
    /// </summary>
    public bool Equals(AbsenceError obj, global::System.Collections.IEqualityComparer comp) {
      if ((object)this == null) {
        return (object)obj == null;
      }

      {
        if ((object)obj == null) {
          return false;
        }
      }

      return global::AbsenceApprovalHelpers.AbsenceAndPermissionComparers.AbsenceErrorsEqual(this, obj, comp, null);
    }

    /// <summary>
    /// A null or non-AbsenceError argument fails the pattern test and yields false without calling
    /// the helper.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => obj is AbsenceError _unique && Equals(_unique, comp);
    /// <summary>
    /// Uses the runtime type's simple name, so NewNotFound("x").GetCaseName() gives "NotFound" with
    /// no outer class prefix.
    /// </summary>
    public string GetCaseName() {
      string result;
      result = this.GetType().Name;
      return result;
    }

    /// <summary>
    /// Picks the payload by tag and casts this to the matching nested type; tag 0 has no explicit
    /// case and falls to the default branch.
    /// </summary>
    public string GetMessage() {
      int tag;
      tag = this._tag;
      switch (tag) {
        // Single-string cases return their text as stored, so an empty or null item yields an
        // empty or null message.
        case (int)1: {
          AbsenceError.DomainRuleViolation domainRuleViolation;
          domainRuleViolation = (AbsenceError.DomainRuleViolation)this;
          return domainRuleViolation.item;
        }
        // Joins entries with "\n": a list of "a" and "b" gives "a\nb", and an empty list gives an
        // empty string.
        case (int)2: {
          AbsenceError.WorkflowConfigurationProblem workflowConfigurationProblem;
          workflowConfigurationProblem = (AbsenceError.WorkflowConfigurationProblem)this;
          return global::Microsoft.FSharp.Core.StringModule.Concat("\n", (IEnumerable<string>)workflowConfigurationProblem.item);
        }
        case (int)3: {
          AbsenceError.NotFound notFound;
          notFound = (AbsenceError.NotFound)this;
          return notFound.item;
        }
        case (int)4: {
          AbsenceError.InternalError internalError;
          internalError = (AbsenceError.InternalError)this;
          return internalError.item;
        }
        case (int)5: {
          AbsenceError.BadRequest badRequest;
          badRequest = (AbsenceError.BadRequest)this;
          return badRequest.item;
        }
        // Reached for tag 0, so this cast pairs with the Forbidden constructor's base(0).
        default: {
          AbsenceError.Forbidden forbidden;
          forbidden = (AbsenceError.Forbidden)this;
          return forbidden.item;
        }
      }
    }

    /// <summary>
    /// Formats "%s: %s" with the case name and the message, so NewBadRequest("missing date") prints
    /// "BadRequest: missing date"; a WorkflowConfigurationProblem with several entries prints
    /// across several lines.
    /// </summary>
    public override string ToString() {
      FSharpFunc<string, FSharpFunc<string, string>> format = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s: %s"));
      return FSharpFunc<string, string>.InvokeFast(format, this.GetType().Name, this.GetMessage());
    }

    /// <summary>
    /// Differing tags return false before any cast, so both casts below always target the same
    /// nested type.
    /// </summary>
    public bool Equals(AbsenceError obj) {
      if ((object)this == null) return (object)obj == null;
      if ((object)obj == null || this._tag != obj._tag) return false;
      switch (this._tag) {
        // string.Equals is ordinal and treats two null items as equal.
        case (int)1:
          return string.Equals(((AbsenceError.DomainRuleViolation)this).item, ((AbsenceError.DomainRuleViolation)obj).item);
        // The list payload is compared with F# generic equality, element by element in order, so
        // lists with the same strings in another order differ.
        case (int)2:
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(((AbsenceError.WorkflowConfigurationProblem)this).item, ((AbsenceError.WorkflowConfigurationProblem)obj).item);
        case (int)3:
          return string.Equals(((AbsenceError.NotFound)this).item, ((AbsenceError.NotFound)obj).item);
        case (int)4:
          return string.Equals(((AbsenceError.InternalError)this).item, ((AbsenceError.InternalError)obj).item);
        case (int)5:
          return string.Equals(((AbsenceError.BadRequest)this).item, ((AbsenceError.BadRequest)obj).item);
        // Default again covers tag 0, comparing the Forbidden texts.
        default:
          return string.Equals(((AbsenceError.Forbidden)this).item, ((AbsenceError.Forbidden)obj).item);
      }
    }

    /// <summary>
    /// Sealed so every case shares one equality; a non-AbsenceError or null argument gives false.
    /// </summary>
    public override sealed bool Equals(object obj) => obj is AbsenceError _unique && Equals(_unique);
    /// <summary>
    /// Case with tag 0; its debugger view comes from ForbiddenDebugProxy, which shows Item in place
    /// of the hidden field.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(ForbiddenDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class Forbidden : global::Absents.AbsenceError {
      /// <summary>
      /// Payload read directly by GetMessage, Equals and the proxy; hidden from the debugger so
      /// only the proxy's Item appears.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal Forbidden(string item) : base(0) {
        this.item = item;
      }

      /// <summary>
      /// Read-only access to the payload; field index 0 of case 0 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case with tag 1, carrying a single text payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(DomainRuleViolationDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class DomainRuleViolation : global::Absents.AbsenceError {
      /// <summary>
      /// Payload read directly by GetMessage and Equals; hidden so the debugger shows the proxy
      /// instead.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DomainRuleViolation(string item) : base(1) {
        this.item = item;
      }

      /// <summary>
      /// Read-only payload; field 0 of case 1 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case with tag 2, the only one holding several messages as an immutable F# list.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(WorkflowConfigurationProblemDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class WorkflowConfigurationProblem : global::Absents.AbsenceError {
      /// <summary>
      /// List payload read by GetMessage for joining and by Equals for element-wise comparison.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly FSharpList<string> item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal WorkflowConfigurationProblem(FSharpList<string> item) : base(2) {
        this.item = item;
      }

      /// <summary>
      /// Exposes the list itself; field 0 of case 2 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      public FSharpList<string> Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case with tag 3, carrying a single text payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(NotFoundDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class NotFound : global::Absents.AbsenceError {
      /// <summary>
      /// Payload read directly by GetMessage and Equals; hidden from the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NotFound(string item) : base(3) {
        this.item = item;
      }

      /// <summary>
      /// Read-only payload; field 0 of case 3 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case with tag 4, carrying a single text payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(InternalErrorDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class InternalError : global::Absents.AbsenceError {
      /// <summary>
      /// Payload read directly by GetMessage and Equals; hidden from the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InternalError(string item) : base(4) {
        this.item = item;
      }

      /// <summary>
      /// Read-only payload; field 0 of case 4 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case with tag 5, carrying a single text payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(BadRequestDebugProxy))]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Serializable]
    public class BadRequest : global::Absents.AbsenceError {
      /// <summary>
      /// Payload read directly by GetMessage and Equals; hidden from the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string item;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BadRequest(string item) : base(5) {
        this.item = item;
      }

      /// <summary>
      /// Read-only payload; field 0 of case 5 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for Forbidden, named by its DebuggerTypeProxy attribute; it wraps the instance
    /// and shows only Item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class ForbiddenDebugProxy {
      /// <summary>
      /// Wrapped case instance; hidden so the debugger lists Item alone.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.Forbidden _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ForbiddenDebugProxy(AbsenceError.Forbidden obj) {
        this._obj = obj;
      }

      /// <summary>
      /// Reads the wrapped case's field directly, so the view matches the live value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for DomainRuleViolation, showing only its text.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class DomainRuleViolationDebugProxy {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.DomainRuleViolation _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public DomainRuleViolationDebugProxy(AbsenceError.DomainRuleViolation obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for WorkflowConfigurationProblem, showing the whole list rather than the
    /// joined message.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class WorkflowConfigurationProblemDebugProxy {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.WorkflowConfigurationProblem _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public WorkflowConfigurationProblemDebugProxy(AbsenceError.WorkflowConfigurationProblem obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      public FSharpList<string> Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for NotFound, showing only its text.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class NotFoundDebugProxy {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.NotFound _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public NotFoundDebugProxy(AbsenceError.NotFound obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for InternalError, showing only its text.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class InternalErrorDebugProxy {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.InternalError _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public InternalErrorDebugProxy(AbsenceError.InternalError obj) {
        this._obj = obj;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for BadRequest, showing only its text.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class BadRequestDebugProxy {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Absents.AbsenceError.BadRequest _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
          global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsenceError))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public BadRequestDebugProxy(AbsenceError.BadRequest obj) {
        this._obj = obj;
      }

      /// <summary>
      /// Reads the wrapped case's field; field 0 of case 5 in the F# mapping.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
      public string Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
  }
}
