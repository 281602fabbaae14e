/*
 * Builds the German email texts sent about absence requests, along with the URLs those emails link
 * to. Message pairs a subject with a body function that takes a link. Each nested body class is a
 * stateless FSharpFunc, used through one shared instance, that passes its link to renderLink with
 * the label "diesen Link" and places the result inside a fixed sentence. The info* methods and
 * getApprovalRequestedEmail render a body from a URL and hand the recipient, subject and body text
 * to Email.New. reviewUrl and requestUrl build URLs from a request id through curried format
 * functions. ApprovalRequestedMessage is a separate subject-and-reason record with ordinal,
 * structural equality and ordering.
 */
using Absents;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using static Absents.Framework;
using static Absents.Functions;
using static Absents.DomainTypes;
namespace Absents.CommandHandlers {
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class MessageTexts {
    /// <summary>
    /// Immutable pairing of a subject with a body function. Because Body is a function, one Message
    /// can be rendered for many links by invoking Body with each URL. No Equals override is
    /// declared, so two Messages are equal only when they are the same object.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Message
    {
      /// <summary>
      /// Stores both arguments as given, with no null check. A null body therefore only fails
      /// later, when Body is invoked.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.CommandHandlers.MessageTexts.Message))]
      public Message(string subject, FSharpFunc<string, string> body) {
        (this).subjectText = subject;
        (this).bodyTemplate = body;
      }
      
      /// <summary>
      /// Backing field for Subject. It is hidden from the debugger view, so inspect it through the
      /// Subject property.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string subjectText;
      
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string Subject
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return (this).subjectText;
        }
      }
      /// <summary>
      /// Holds the body function. Invoking it with a URL yields the finished body text, which is
      /// how the info* methods use it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly FSharpFunc<string, string> bodyTemplate;
      
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public FSharpFunc<string, string> Body
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return (this).bodyTemplate;
        }
      }
      
      /// <summary>
      /// Formats the whole record with the F# printf pattern %+A. That pattern prints the record in
      /// structured form, with field names next to their values.
      /// </summary>
      public override string ToString(){
        return PrintfModule.PrintFormatToString<FSharpFunc<Message, string>>(new PrintfFormat<FSharpFunc<Message, string>, Unit, string, string, Message>("%+A")).Invoke((Message)(this));
      }
      
    }

    /// <summary>
    /// Record of two strings, subject and reason, with value semantics. Equality, hashing and
    /// ordering all look only at these two fields. Two instances with the same texts are therefore
    /// interchangeable as dictionary keys or in sorted collections.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ApprovalRequestedMessage : global::System.IEquatable<MessageTexts.ApprovalRequestedMessage>, global::System.Collections.IStructuralEquatable, global::System.IComparable<MessageTexts.ApprovalRequestedMessage>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// Fields are stored as given, and null is accepted. The members below handle null fields:
      /// CompareOrdinal sorts null before any string, and the hash treats a null field as 0.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.CommandHandlers.MessageTexts.ApprovalRequestedMessage))]
      public ApprovalRequestedMessage(string subject, string reason) {
        (this).subjectText = subject;
        (this).reasonText = reason;
      }
      
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string subjectText;
      
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string Subject
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return (this).subjectText;
        }
      }
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string reasonText;
      
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Reason
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return (this).reasonText;
        }
      }
      
      public override string ToString(){
        return PrintfModule.PrintFormatToString<FSharpFunc<ApprovalRequestedMessage, string>>(new PrintfFormat<FSharpFunc<ApprovalRequestedMessage, string>, Unit, string, string, ApprovalRequestedMessage>("%+A")).Invoke((ApprovalRequestedMessage)(this));
      }
      
      /// <summary>
      /// Orders by subject first, then by reason, both ordinal (char code by char code, independent
      /// of culture). Example: ("A","z") sorts before ("B","a") because the subject decides.
      /// ("A","a") sorts before ("A","b") because the tie falls to the reason. A null argument puts
      /// this instance after it (returns 1).
      /// </summary>
      public int CompareTo(ApprovalRequestedMessage obj)
      {
        if (((object)this) == null)
        {
          return ((object)obj == null) ? 0 : -1;
        }
        else if ((object)obj == null)
        {
          return 1;
        }
        else
        {
          int cmp;
          // Callers should rely only on the sign of cmp. Both non-zero branches return the raw
          // magnitude from CompareOrdinal unchanged.
          cmp = string.CompareOrdinal((this).subjectText, obj.subjectText);
          if (cmp < 0)
          {
            return cmp;
          }
          else if (cmp > 0)
          {
            return cmp;
          }
          else
          {
            // Reached only when the subjects are ordinally equal. Two records with equal subjects
            // and equal reasons return 0.
            return string.CompareOrdinal((this).reasonText, obj.reasonText);
          }
        }
      }

      /// <summary>
      /// Casts without a type check. A null argument becomes a null record and yields 1, while an
      /// object of any other type throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((ApprovalRequestedMessage)obj);
      }

      /// <summary>
      /// The comparer argument is not consulted. Ordering follows the same ordinal
      /// subject-then-reason rule as the typed overload, and the cast behaves the same for foreign
      /// types.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ApprovalRequestedMessage other = (ApprovalRequestedMessage)obj;
        if (((object)this) == null)
        {
          return ((object)other == null) ? 0 : -1;
        }
        else if ((object)other == null)
        {
          return 1;
        }
        else
        {
          int cmp;
          cmp = string.CompareOrdinal((this).subjectText, other.subjectText);
          if (cmp < 0)
          {
            return cmp;
          }
          else if (cmp > 0)
          {
            return cmp;
          }
          else
          {
            return string.CompareOrdinal((this).reasonText, other.reasonText);
          }
        }
      }

      /// <summary>
      /// Ignores the supplied comparer and hashes with string.GetHashCode. That hash matches the
      /// ordinal string.Equals used by every Equals overload here, so equal records always produce
      /// equal hashes.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (((object)this) == null)
        {
          return 0;
        }
        else
        {
          int combined;
          int result;
          combined = 0;
          // Mixes in the reason first, then the subject. Each step shifts the running value left
          // by 6 and right by 2, then adds a fixed constant and the field's hash; a null field
          // contributes 0. Swapping these two lines would change the hash values but keep them
          // consistent with Equals.
          combined = ((combined << 6) + (combined >> 2) + -1640531527 + ((this).reasonText == null ? 0 : (this).reasonText.GetHashCode()));
          combined = ((combined << 6) + (combined >> 2) + -1640531527 + ((this).subjectText == null ? 0 : (this).subjectText.GetHashCode()));
          result = combined;
          return result;
        }
      }

      /// <summary>
      /// Routes through the comparer overload. Since that overload ignores its argument, passing
      /// GenericEqualityComparer does not affect the result.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return (this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// Field-by-field ordinal equality. The subject is checked first and short-circuits on a
      /// mismatch; otherwise the reason decides. The comparer is unused, so the result always
      /// matches Equals(ApprovalRequestedMessage).
      /// </summary>
      public bool Equals(ApprovalRequestedMessage obj, IEqualityComparer comp)
      {
        if (((object)this) == null)
        {
          return (object)obj == null;
        }
        else if ((object)obj == null)
        {
          return false;
        }
        else if (!string.Equals((this).subjectText, obj.subjectText))
        {
          return false;
        }
        else
        {
          return string.Equals((this).reasonText, obj.reasonText);
        }
      }
      
      /// <summary>
      /// Anything that is not an ApprovalRequestedMessage, including null, counts as unequal.
      /// Otherwise it defers to the typed comparer overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ApprovalRequestedMessage _this = this as ApprovalRequestedMessage;
        ApprovalRequestedMessage that = obj as ApprovalRequestedMessage;
        if (that != null)
        {
          return _this.Equals(that, comp);
        }
        else
        {
          return false;
        }
      }
      
      /// <summary>
      /// Typed equality used by IEquatable. Two null fields in the same position count as equal,
      /// because string.Equals(null, null) is true.
      /// </summary>
      public bool Equals(ApprovalRequestedMessage obj)
      {
        if (((object)this) == null)
        {
          return (object)obj == null;
        }
        else if ((object)obj == null)
        {
          return false;
        }
        else if (!string.Equals((this).subjectText, obj.subjectText))
        {
          return false;
        }
        else
        {
          return string.Equals((this).reasonText, obj.reasonText);
        }
      }
      
      /// <summary>
      /// Pairs with the sealed GetHashCode override, so records that are equal here always land in
      /// the same hash bucket. A null or differently typed argument returns false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        ApprovalRequestedMessage that = obj as ApprovalRequestedMessage;
        if (that != null)
        {
          return (this).Equals(that);
        }
        else
        {
          return false;
        }
      }
    }
    /// <summary>
    /// The properties below expose fixed Message values stored in Absents.Implementation.CommandHandlers.MessageTexts. Each property name states
    /// the situation the message is meant for.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message requestWasAcceptedThoughYouRejected
    {
      get
      {
        // Each read returns whatever the named member in Absents.Implementation holds at that
        // moment. This property does not cache the value.
        return global::Absents.Implementation.CommandHandlers.MessageTexts.ApprovedAgainstDecisionText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message requestWasRejectedThoughYouAccepted
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.RejectedAgainstDecisionText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message requestWasCanceledThoughYouAccepted
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.ApprovalCancelledText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message absenceRequestAcknowledgement
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.RequestSubmittedText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message yourApprovalRequestWasRejected
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.RequestRejectedText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message yourApprovalRequestWasAccepted
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.RequestAcceptedText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message yourRejectedApprovalRequestWasNowAccepted
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.PreviouslyRejectedNowAcceptedText;
      }
    }
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static Message yourAcceptedApprovalRequestWasNowRejected
    {
      get
      {
        return global::Absents.Implementation.CommandHandlers.MessageTexts.PreviouslyAcceptedNowRejectedText;
      }
    }

    /// <summary>
    /// Body for an approver who rejected a request that was finally accepted. It embeds the link
    /// and then tells the reader to sign in to see the current state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RejectedThenAcceptedBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RejectedThenAcceptedBody()
      {

      }

      /// <summary>
      /// The link is passed to renderLink with the label "diesen Link", and the result is
      /// concatenated between two fixed sentence parts. Whether the link is absolute or relative is
      /// decided entirely by the caller.
      /// </summary>
      public override global::System.String Invoke(global::System.String link)
      {
        return ("Sie hatten den Antrag auf Abwesenheit abgelehnt, jedoch wurde er final angenommen. Klicken Sie auf " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " und melden sich mit Ihrem jalbeno-Konto an, um den aktuellen Stand einzusehen.");
      }

      /// <summary>
      /// Shared instance. The class has no state, so one object serves every email and no
      /// allocation happens per call.
      /// </summary>
      internal static readonly global::Absents.CommandHandlers.MessageTexts.RejectedThenAcceptedBody RejectedThenAcceptedBodyInstance = new global::Absents.CommandHandlers.MessageTexts.RejectedThenAcceptedBody();
    }

    /// <summary>
    /// Body for an approver who agreed to a request that was finally rejected. It has the same
    /// shape and sign-in sentence as RejectedThenAcceptedBody.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AcceptedThenRejectedBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AcceptedThenRejectedBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Sie hatten dem Antrag auf Abwesenheit zugestimmt, jedoch wurde er final abgelehnt. Klicken Sie auf " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " und melden sich mit Ihrem jalbeno-Konto an, um den aktuellen Stand einzusehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.AcceptedThenRejectedBody AcceptedThenRejectedBodyInstance = new global::Absents.CommandHandlers.MessageTexts.AcceptedThenRejectedBody();
    }

    /// <summary>
    /// Body for an approver who had agreed to a request that has since been cancelled. It handles
    /// the link the same way as the two bodies above.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AcceptedThenCanceledBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AcceptedThenCanceledBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Sie hatten dem Antrag auf Abwesenheit zugestimmt, jedoch wurde dieser nun storniert. Klicken Sie auf " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " und melden sich mit Ihrem jalbeno-Konto an, um den aktuellen Stand einzusehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.AcceptedThenCanceledBody AcceptedThenCanceledBodyInstance = new global::Absents.CommandHandlers.MessageTexts.AcceptedThenCanceledBody();
    }

    /// <summary>
    /// Acknowledgement body for the person who filed the request. It gives the link to view the
    /// request and says an email will follow once the request is accepted or rejected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ViewRequestLinkBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ViewRequestLinkBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Sie können den Antrag auf Abwesenheit unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen. Sie werden per Email informiert, sobald Ihr Antrag angenommen oder abgelehnt wurde.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.ViewRequestLinkBody ViewRequestLinkBodyInstance = new global::Absents.CommandHandlers.MessageTexts.ViewRequestLinkBody();
    }

    /// <summary>
    /// Tells the requester that their request was rejected and gives the link where it can be
    /// viewed.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RejectedLinkBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RejectedLinkBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ihr Antrag auf Abwesenheit wurde abgelehnt. Sie können ihn unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.RejectedLinkBody RejectedLinkBodyInstance = new global::Absents.CommandHandlers.MessageTexts.RejectedLinkBody();
    }

    /// <summary>
    /// Tells the requester that their request was accepted. AcceptedLinkBodyTwo produces exactly
    /// the same text for any link.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AcceptedLinkBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AcceptedLinkBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ihr Antrag auf Abwesenheit wurde angenommen. Sie können ihn unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.AcceptedLinkBody AcceptedLinkBodyInstance = new global::Absents.CommandHandlers.MessageTexts.AcceptedLinkBody();
    }

    /// <summary>
    /// Yields the same sentence as AcceptedLinkBody. The two are separate classes, each with its
    /// own shared instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AcceptedLinkBodyTwo : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AcceptedLinkBodyTwo()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ihr Antrag auf Abwesenheit wurde angenommen. Sie können ihn unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.AcceptedLinkBodyTwo AcceptedLinkBodyTwoInstance = new global::Absents.CommandHandlers.MessageTexts.AcceptedLinkBodyTwo();
    }

    /// <summary>
    /// Yields the same sentence as RejectedLinkBody, through its own shared instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RejectedLinkBodyTwo : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RejectedLinkBodyTwo()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ihr Antrag auf Abwesenheit wurde abgelehnt. Sie können ihn unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.RejectedLinkBodyTwo RejectedLinkBodyTwoInstance = new global::Absents.CommandHandlers.MessageTexts.RejectedLinkBodyTwo();
    }

    /// <summary>
    /// Body used by infoMessage. It informs the recipient that a new absence request was filed and
    /// gives the link to view it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NewRequestBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NewRequestBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ein Antrag auf Abwesenheit wurde gestellt. Sie können den Antrag unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.NewRequestBody NewRequestBodyInstance = new global::Absents.CommandHandlers.MessageTexts.NewRequestBody();
    }

    /// <summary>
    /// Body used by infoFinallyAcceptedEmail. It reports that an absence request was accepted and
    /// gives the link to view it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AcceptedRequestBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AcceptedRequestBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ein Antrag auf Abwesenheit wurde angenommen. Sie können den Antrag unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.AcceptedRequestBody AcceptedRequestBodyInstance = new global::Absents.CommandHandlers.MessageTexts.AcceptedRequestBody();
    }

    /// <summary>
    /// Body used by infoFinallyRejectedEmail. It reports that an absence request was rejected and
    /// gives the link to view it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RejectedRequestBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RejectedRequestBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ein Antrag auf Abwesenheit wurde abgelehnt. Sie können den Antrag unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.RejectedRequestBody RejectedRequestBodyInstance = new global::Absents.CommandHandlers.MessageTexts.RejectedRequestBody();
    }

    /// <summary>
    /// Body used by infoFinalDesicionChangedToAcceptedEmail. It reports that a previously rejected
    /// request has now been accepted after all.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PreviouslyRejectedNowAcceptedBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PreviouslyRejectedNowAcceptedBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ein zuvor abgelehnter Antrag wurde nun doch angenommen. Sie können den Antrag unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.PreviouslyRejectedNowAcceptedBody PreviouslyRejectedNowAcceptedBodyInstance = new global::Absents.CommandHandlers.MessageTexts.PreviouslyRejectedNowAcceptedBody();
    }

    /// <summary>
    /// Body used by infoFinalDesicionChangedToRejectedEmail. It reports that a previously accepted
    /// request has now been rejected after all.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PreviouslyAcceptedNowRejectedBody : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PreviouslyAcceptedNowRejectedBody()
      {

      }

      public override global::System.String Invoke(global::System.String link)
      {
        return ("Ein zuvor angenommener Antrag wurde nun doch abgelehnt. Sie können den Antrag unter " + MessageTexts.renderLink<global::System.String, global::System.String>("diesen Link", link) + " einsehen.");
      }

      internal static readonly global::Absents.CommandHandlers.MessageTexts.PreviouslyAcceptedNowRejectedBody PreviouslyAcceptedNowRejectedBodyInstance = new global::Absents.CommandHandlers.MessageTexts.PreviouslyAcceptedNowRejectedBody();
    }

    /// <summary>
    /// CompilationArgumentCounts {1,1} makes F# callers see this as a curried function of userId,
    /// then url. It pairs the new-request subject with NewRequestBody.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Email infoMessage(UserId userId, string url)
    {
      // Email.New receives the subject literal directly, plus the body produced by invoking the
      // Message's Body with url. Example: url "u" gives "Ein Antrag auf Abwesenheit wurde
      // gestellt. Sie können den Antrag unter " + renderLink("diesen Link", "u") + " einsehen."
      return Email.New(userId, "Es gibt einen neuen Abwesenheitsantrag", new MessageTexts.Message("Es gibt einen neuen Abwesenheitsantrag", global::Absents.CommandHandlers.MessageTexts.NewRequestBody.NewRequestBodyInstance).Body.Invoke(url));
    }
    
    /// <summary>
    /// Same construction as infoMessage, with the "accepted" subject and AcceptedRequestBody.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Email infoFinallyAcceptedEmail(UserId userId, string url)
    {
      return Email.New(userId, "Ein Abwesenheitsantrag wurde angenommen", new MessageTexts.Message("Ein Abwesenheitsantrag wurde angenommen", global::Absents.CommandHandlers.MessageTexts.AcceptedRequestBody.AcceptedRequestBodyInstance).Body.Invoke(url));
    }
    
    /// <summary>
    /// Same construction as infoMessage, with the "rejected" subject and RejectedRequestBody.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Email infoFinallyRejectedEmail(UserId userId, string url)
    {
      return Email.New(userId, "Ein Abwesenheitsantrag wurde abgelehnt", new MessageTexts.Message("Ein Abwesenheitsantrag wurde abgelehnt", global::Absents.CommandHandlers.MessageTexts.RejectedRequestBody.RejectedRequestBodyInstance).Body.Invoke(url));
    }
    
    /// <summary>
    /// Reports a final decision that changed from rejected to accepted. The subject is a full
    /// sentence ending in a period, and the body comes from PreviouslyRejectedNowAcceptedBody.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Email infoFinalDesicionChangedToAcceptedEmail(UserId userId, string url)
    {
      return Email.New(userId, "Ein zuvor abgelehnter Antrag auf Abwesenheit wurde nun doch angenommen.", new MessageTexts.Message("Ein zuvor abgelehnter Antrag auf Abwesenheit wurde nun doch angenommen.", global::Absents.CommandHandlers.MessageTexts.PreviouslyRejectedNowAcceptedBody.PreviouslyRejectedNowAcceptedBodyInstance).Body.Invoke(url));
    }
    
    /// <summary>
    /// Mirror of the method above for a decision that changed from accepted to rejected, using
    /// PreviouslyAcceptedNowRejectedBody.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static Email infoFinalDesicionChangedToRejectedEmail(UserId userId, string url)
    {
      return Email.New(userId, "Ein zuvor angenommener Antrag auf Abwesenheit wurde nun doch abgelehnt.", new MessageTexts.Message("Ein zuvor angenommener Antrag auf Abwesenheit wurde nun doch abgelehnt.", global::Absents.CommandHandlers.MessageTexts.PreviouslyAcceptedNowRejectedBody.PreviouslyAcceptedNowRejectedBodyInstance).Body.Invoke(url));
    }

    /// <summary>
    /// Forwarding function used by ReviewLinkTemplate. It holds the formatter already applied to
    /// the base URL, and when invoked with the request id it returns the finished URL string.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LinkBodyWrapper : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LinkBodyWrapper(FSharpFunc<global::System.String, global::System.String> wrappedBody)
      {
        (this).WrappedBody = wrappedBody;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.String, global::System.String> WrappedBody;

      /// <summary>
      /// requestId is the second format argument, the id text that reviewUrl passes in.
      /// </summary>
      public override global::System.String Invoke(global::System.String requestId)
      {
        return this.WrappedBody.Invoke(requestId);
      }
    }

    /// <summary>
    /// Curried two-step wrapper around a two-argument formatter. Invoking it with the base URL
    /// fills the first %s and returns a LinkBodyWrapper that waits for the id.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReviewLinkTemplate : FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReviewLinkTemplate(FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>> wrappedTemplate)
      {
        (this).WrappedTemplate = wrappedTemplate;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>> WrappedTemplate;

      /// <summary>
      /// A new wrapper is created on each call, so each partially applied formatter keeps its own
      /// base URL.
      /// </summary>
      public override FSharpFunc<global::System.String, global::System.String> Invoke(global::System.String baseUrl)
      {
        FSharpFunc<global::System.String, global::System.String> applied = this.WrappedTemplate.Invoke(baseUrl);
        return new global::Absents.CommandHandlers.MessageTexts.LinkBodyWrapper(applied);
      }
    }

    /// <summary>
    /// CompilationArgumentCounts {2,1} groups approver and reason as the first F# argument group
    /// and url as the second. The reason's union tag chooses an explanatory clause. The body comes
    /// from approvalRequestedTemplate with that clause and the url, under the fixed subject "Ihre
    /// Genehmigung ist erforderlich".
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 2, 1 })]
    public static Email getApprovalRequestedEmail<TUrl>(UserId approver, ApprovalAddedReason reason, TUrl url)
    {
      string reasonDescription;
      // Tags 0, 1, 2 and 4 all yield the clause saying the recipient is listed in the approval
      // settings. Every other tag, such as 3, falls through to default. A newly added
      // ApprovalAddedReason case therefore gets the admin clause unless a case is added here.
      switch (reason.Tag)
      {
        case 0:
        {
          reasonDescription = "da Sie in den Einstellungen für die Genehmigung hinterlegt sind";
          break;
        }
        case 1:
        {
          reasonDescription = "da Sie in den Einstellungen für die Genehmigung hinterlegt sind";
          break;
        }
        case 2:
        {
          reasonDescription = "da Sie in den Einstellungen für die Genehmigung hinterlegt sind";
          break;
        }
        case 4:
        {
          reasonDescription = "da Sie in den Einstellungen für die Genehmigung hinterlegt sind";
          break;
        }
        // Admin clause: no suitable people who can approve were found in a production, and the
        // recipient holds an admin role.
        default:
        {
          reasonDescription = "da in einer Produktion keine passenden Personen, die genehmigen können, gefunden wurden und Sie eine Admin-Rolle innehaben";
          break;
        }
      }
      
      string reasonText = reasonDescription;
      // The url keeps its generic type TUrl; this method never turns it into a string itself. The
      // reason clause is passed in as the first argument of approvalRequestedTemplate.
      string body = approvalRequestedTemplate<string, TUrl>(reasonText, url);
      return Email.New(approver, "Ihre Genehmigung ist erforderlich", body);
    }

    /// <summary>
    /// Plays the same forwarding role as LinkBodyWrapper, but is used by RequestLinkTemplate for
    /// the requester's URL.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LinkBodyForwarder : FSharpFunc<global::System.String, global::System.String>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LinkBodyForwarder(FSharpFunc<global::System.String, global::System.String> wrappedBodyTwo)
      {
        (this).WrappedBodyTwo = wrappedBodyTwo;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.String, global::System.String> WrappedBodyTwo;

      public override global::System.String Invoke(global::System.String requestId)
      {
        return this.WrappedBodyTwo.Invoke(requestId);
      }
    }

    /// <summary>
    /// Two-step wrapper for requestUrl's formatter. Invoking it with the base URL returns a
    /// LinkBodyForwarder that takes the id.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RequestLinkTemplate : FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RequestLinkTemplate(FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>> wrappedRequestTemplate)
      {
        (this).WrappedRequestTemplate = wrappedRequestTemplate;
      }

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.String, FSharpFunc<global::System.String, global::System.String>> WrappedRequestTemplate;

      /// <summary>
      /// Applies only the first format slot. The second slot stays open in the returned forwarder
      /// until the id is supplied.
      /// </summary>
      public override FSharpFunc<global::System.String, global::System.String> Invoke(global::System.String baseUrl)
      {
        FSharpFunc<global::System.String, global::System.String> applied = this.WrappedRequestTemplate.Invoke(baseUrl);
        return new global::Absents.CommandHandlers.MessageTexts.LinkBodyForwarder(applied);
      }
    }
    /// <summary>
    /// Builds the review URL for a request id from a format with two %s slots: base first, then id.
    /// Example: reviewUrl(42) returns "$$BaseUrl$$/app/absences/leave-requests/42". No range check
    /// is made, so reviewUrl(0) gives ".../leave-requests/0".
    /// </summary>
    public static string reviewUrl(int id)
    {
      // PrintFormatToStringThen yields a curried string -> string -> string function that fills
      // the two %s slots from left to right.
      FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::System.String>>,Microsoft.FSharp.Core.Unit,global::System.String,global::System.String,global::System.Tuple<global::System.String,global::System.String>>("%s/app/absences/leave-requests/%s"));
      // InvokeFast applies both arguments in one call. The literal "$$BaseUrl$$" goes into the
      // first slot through ReviewLinkTemplate, then id.ToString() goes into the second through the
      // LinkBodyWrapper it returns.
      return FSharpFunc<string, string>.InvokeFast<string>(new MessageTexts.ReviewLinkTemplate(format), "$$BaseUrl$$", id.ToString());
    }
    
    /// <summary>
    /// Built the same way as reviewUrl, but for the requester's own-absences page. Example:
    /// requestUrl(7) returns "$$BaseUrl$$/app/absences/my-absences/7".
    /// </summary>
    public static string requestUrl(int id)
    {
      FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::System.String>>,Microsoft.FSharp.Core.Unit,global::System.String,global::System.String,global::System.Tuple<global::System.String,global::System.String>>("%s/app/absences/my-absences/%s"));
      // Uses the RequestLinkTemplate and LinkBodyForwarder pair instead of the review pair. Apart
      // from the path, the result is produced the same way.
      return FSharpFunc<string, string>.InvokeFast<string>(new MessageTexts.RequestLinkTemplate(format), "$$BaseUrl$$", id.ToString());
    }
  }

}
