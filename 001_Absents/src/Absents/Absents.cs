/*
 * Models an email message addressed to a list of recipients, where each recipient is one of three
 * cases: a UserId value, a PersonId value, or a raw email string. Recipient is an abstract base
 * with one nested subclass per case, each holding a single readonly item; the NewUserId,
 * NewPersonId and NewEmail factories create them, and Tag and the Is properties identify the case.
 * Recipient and Email both implement structural equality, hashing and ordering: recipients order
 * by case tag and then by payload, and emails order by recipient list, then subject, then body.
 * Email also provides a base-URL placeholder check and a substitution step that returns a new
 * message, plus New overloads that build single-recipient messages.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
namespace Absents{[CompilationMapping(SourceConstructFlags.SumType)]
[Serializable]
[StructLayout(LayoutKind.Auto,CharSet=CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[RequireQualifiedAccess]
public abstract class Recipient:IEquatable<Recipient>,IStructuralEquatable,IComparable<Recipient>,IComparable,IStructuralComparable{[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicNestedTypes|DynamicallyAccessedMemberTypes.NonPublicNestedTypes|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
internal Recipient(){}[CompilationMapping(SourceConstructFlags.UnionCase,0)]
public static Recipient NewUserId(Absents.UserId item){return new Recipient.UserId(item);}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DebuggerNonUserCode]
public bool IsUserId=>this is Recipient.UserId;[CompilationMapping(SourceConstructFlags.UnionCase,1)]
public static Recipient NewPersonId(Absents.PersonId item){return new Recipient.PersonId(item);}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DebuggerNonUserCode]
public bool IsPersonId=>this is Recipient.PersonId;[CompilationMapping(SourceConstructFlags.UnionCase,2)]
public static Recipient NewEmail(string item){return new Recipient.Email(item);}
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DebuggerNonUserCode]
public bool IsEmail=>this is Recipient.Email;[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DebuggerNonUserCode]
public int Tag=>this is Recipient.Email?2:this is Recipient.PersonId?1:0;
/// <summary>
/// Used by the DebuggerDisplay attributes, so the debugger shows the structured "%+0.8A" rendering
/// instead of the type name.
/// </summary>
[SpecialName]
[DebuggerNonUserCode]
internal object __DebugDisplay(){return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Recipient,string>>(new PrintfFormat<FSharpFunc<Recipient,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);}
/// <summary>
/// Structured "%+A" printing renders the case name together with its payload.
/// </summary>
public override string ToString(){return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Recipient,string>>(new PrintfFormat<FSharpFunc<Recipient,string>,Unit,string,string,Recipient>("%+A")).Invoke(this);}
/// <summary>
/// Null handling: a non-null value compared with null returns 1, null against non-null returns -1,
/// and two nulls return 0.
/// </summary>
public int CompareTo(Recipient obj){if(this is not null){if(obj is not null){
// When the cases differ, only the tags decide the order, so every UserId sorts before every
// PersonId, and every PersonId before every Email.
var tag1=this is Recipient.Email?2:this is Recipient.PersonId?1:0;var tag2=obj is Recipient.Email?2:obj is Recipient.PersonId?1:0;if(tag1==tag2){
// Within the same case, the payloads decide. Email strings use ordinal comparison, so "B" sorts
// before "a" because 66 is less than 97.
if(this is Recipient.PersonId selfPerson){var otherPerson=(Recipient.PersonId)obj;return(selfPerson.item).CompareTo(otherPerson.item,LanguagePrimitives.GenericComparer);}
else if(this is Recipient.Email selfEmail){var otherEmail=(Recipient.Email)obj;return string.CompareOrdinal(selfEmail.item,otherEmail.item);}
else{var selfUser=(Recipient.UserId)this;var otherUser=(Recipient.UserId)obj;return(selfUser.item).CompareTo(otherUser.item,LanguagePrimitives.GenericComparer);}}
// Example: comparing a UserId (tag 0) with an Email (tag 2) returns 0 - 2 = -2. Callers should
// rely on the sign, not the size.
return tag1-tag2;}
return 1;}
if(obj is not null){return -1;}
return 0;}
/// <summary>
/// Casts the argument, so a non-Recipient argument throws InvalidCastException. A null argument
/// casts to null, and comparing with it returns 1.
/// </summary>
public int CompareTo(object obj){return CompareTo((Recipient)obj);}
/// <summary>
/// Same ordering as the typed overload, but the caller's comparer is passed down to the UserId and
/// PersonId payloads. Email strings stay ordinal whatever comparer is given.
/// </summary>
public int CompareTo(object obj, IComparer comp){var that=(Recipient)obj;
if(this is not null){if(that is not null){
var tag1=this is Recipient.Email?2:this is Recipient.PersonId?1:0;var tag2=that is Recipient.Email?2:that is Recipient.PersonId?1:0;if(tag1==tag2){
if(this is Recipient.PersonId selfPerson){var otherPerson=(Recipient.PersonId)that;return(selfPerson.item).CompareTo(otherPerson.item,comp);}
else if(this is Recipient.Email selfEmail){var otherEmail=(Recipient.Email)that;return string.CompareOrdinal(selfEmail.item,otherEmail.item);}
else{var selfUser=(Recipient.UserId)this;var otherUser=(Recipient.UserId)that;return(selfUser.item).CompareTo(otherUser.item,comp);}}
return tag1-tag2;}
return 1;}
if(that is not null){return -1;}
return 0;}
/// <summary>
/// Seeds h with the case tag, then mixes in the payload hash as -1640531527 + (payloadHash +
/// (h&lt;&lt;6) + (h&gt;&gt;2)). Seeding with the tag keeps equal payloads in different cases from
/// colliding.
/// </summary>
public int GetHashCode(IEqualityComparer comp){
if(this is not null){var h=0;
if(this is Recipient.PersonId person){
// With h=1, (1<<6)+(1>>2) is 64, so the result is -1640531527 + payloadHash + 64.
h=1;h=((-1640531527)+(((person.item).GetHashCode(comp)+((h<<6)+(h>>2)))));
return h;}
else if(this is Recipient.Email email){
// With h=2 the mix adds 128. A null address hashes as 0, and the string hash ignores comp.
h=2;h=((-1640531527)+(((email.item==null?0:email.item.GetHashCode())+((h<<6)+(h>>2)))));
return h;}
else{var user=(Recipient.UserId)this;
// With h=0 both shifts are 0, so the result is -1640531527 + payloadHash.
h=0;h=((-1640531527)+(((user.item).GetHashCode(comp)+((h<<6)+(h>>2)))));
return h;}}
return 0;}
/// <summary>
/// Uses the generic equality comparer so that hashing stays consistent with the parameterless
/// Equals.
/// </summary>
public override sealed int GetHashCode()=>GetHashCode(LanguagePrimitives.GenericEqualityComparer);
/// <summary>
/// Different tags are unequal. Within the same case, UserId and PersonId payloads are compared with
/// comp, and email strings with ordinal string.Equals.
/// </summary>
public bool Equals(Recipient obj, IEqualityComparer comp){if(this is not null){if(obj is not null){
var tag1=this is Recipient.Email?2:this is Recipient.PersonId?1:0;var tag2=obj is Recipient.Email?2:obj is Recipient.PersonId?1:0;if(tag1==tag2){
if(this is Recipient.PersonId selfPerson){var otherPerson=(Recipient.PersonId)obj;return(selfPerson.item).Equals(otherPerson.item,comp);}
else if(this is Recipient.Email selfEmail){var otherEmail=(Recipient.Email)obj;return string.Equals(selfEmail.item,otherEmail.item);}
else{var selfUser=(Recipient.UserId)this;var otherUser=(Recipient.UserId)obj;return(selfUser.item).Equals(otherUser.item,comp);}}
return false;}
return false;}
// Reached only when this is null, in which case the result is true exactly when obj is also null.
return obj is null;}
/// <summary>
/// A null argument or one of another type yields false rather than throwing.
/// </summary>
public bool Equals(object obj, IEqualityComparer comp){Recipient y=this;var other=(obj)as Recipient;
if(other is not null){return y.Equals(other,comp);}
else{return false;}}
/// <summary>
/// Same logic as the comparer overload, but the payloads use their own Equals with no comparer.
/// </summary>
public bool Equals(Recipient obj){if(this is not null){if(obj is not null){
var tag1=this is Recipient.Email?2:this is Recipient.PersonId?1:0;var tag2=obj is Recipient.Email?2:obj is Recipient.PersonId?1:0;if(tag1==tag2){
if(this is Recipient.PersonId selfPerson){var otherPerson=(Recipient.PersonId)obj;return(selfPerson.item).Equals(otherPerson.item);}
else if(this is Recipient.Email selfEmail){var otherEmail=(Recipient.Email)obj;return string.Equals(selfEmail.item,otherEmail.item);}
else{var selfUser=(Recipient.UserId)this;var otherUser=(Recipient.UserId)obj;return(selfUser.item).Equals(otherUser.item);}}
return false;}
return false;}
return obj is null;}
public override sealed bool Equals(object obj){var other=(obj)as Recipient;
if(other is not null){return Equals(other);}
else{return false;}}
/// <summary>
/// The nested type's name hides the top-level Absents.UserId, which is why the payload type is
/// written fully qualified. The constructor is internal, so outside code creates this case through
/// Recipient.NewUserId.
/// </summary>
[Serializable]
[SpecialName]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[DebuggerTypeProxy(typeof(UserIdDebugProxy))]
public class UserId:Recipient{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly Absents.UserId item;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
internal UserId(Absents.UserId item):base(){this.item=item;}
[CompilationMapping(SourceConstructFlags.Field,0,0)]
[DebuggerNonUserCode]
public Absents.UserId Item=>item;}
/// <summary>
/// Referenced by DebuggerTypeProxy, so the debugger shows only Item and hides the raw field.
/// </summary>
[SpecialName]
internal class UserIdDebugProxy{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly UserId _obj;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
public UserIdDebugProxy(UserId obj){_obj=obj;}
[CompilationMapping(SourceConstructFlags.Field,0,0)]
[DebuggerNonUserCode]
public Absents.UserId Item=>_obj.item;}
[Serializable]
[SpecialName]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[DebuggerTypeProxy(typeof(PersonIdDebugProxy))]
public class PersonId:Recipient{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly Absents.PersonId item;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
internal PersonId(Absents.PersonId item):base(){this.item=item;}
[CompilationMapping(SourceConstructFlags.Field,1,0)]
[DebuggerNonUserCode]
public Absents.PersonId Item=>item;}
[SpecialName]
internal class PersonIdDebugProxy{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly PersonId _obj;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
public PersonIdDebugProxy(PersonId obj){_obj=obj;}
[CompilationMapping(SourceConstructFlags.Field,1,0)]
[DebuggerNonUserCode]
public Absents.PersonId Item=>_obj.item;}
/// <summary>
/// Holds a raw address string that may be null. The equality, hashing and comparison members all
/// handle a null string without throwing.
/// </summary>
[Serializable]
[SpecialName]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[DebuggerTypeProxy(typeof(EmailDebugProxy))]
public class Email:Recipient{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly string item;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
internal Email(string item):base(){this.item=item;}
[CompilationMapping(SourceConstructFlags.Field,2,0)]
[DebuggerNonUserCode]
public string Item=>item;}
[SpecialName]
internal class EmailDebugProxy{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
internal readonly Email _obj;[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Recipient))]
[DebuggerNonUserCode]
public EmailDebugProxy(Email obj){_obj=obj;}
[CompilationMapping(SourceConstructFlags.Field,2,0)]
[DebuggerNonUserCode]
public string Item=>_obj.item;}
}
/// <summary>
/// This top-level message type is distinct from the nested Recipient.Email case. Its fields are
/// internal and not readonly, so only the To, Subject and Body getters are public.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class Email:IEquatable<Email>,IStructuralEquatable,IComparable<Email>,IComparable,IStructuralComparable{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal FSharpList<Recipient> recipients;[CompilationMapping(SourceConstructFlags.Field,0)]
	public FSharpList<Recipient> To=>recipients;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string subject;[CompilationMapping(SourceConstructFlags.Field,1)]
	public string Subject=>subject;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string body;[CompilationMapping(SourceConstructFlags.Field,2)]
	public string Body=>body;
	/// <summary>
	/// Stores the given references without checks. The ordering, hashing and placeholder members
	/// later call methods on recipients and body directly.
	/// </summary>
	[DynamicDependency((DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties),typeof(Email))]
	public Email(FSharpList<Recipient> to,string subject,string body){recipients=to;this.subject=subject;this.body=body;}
	public override string ToString(){return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Email,string>>(new PrintfFormat<FSharpFunc<Email,string>,Unit,string,string,Email>("%+A")).Invoke(this);}
	/// <summary>
	/// The ordering is lexicographic: the recipient lists first, then the subjects ordinally, then
	/// the bodies ordinally. The first non-zero step is returned.
	/// </summary>
	public int CompareTo(Email obj){if(this is not null){if(obj is not null){
		var first=LanguagePrimitives.GenericComparer;
		// The lists compare element by element through Recipient's ordering.
		var cmp=recipients.CompareTo(obj.recipients,first);if(cmp<0){return cmp;}
		else if(cmp>0){return cmp;}
		cmp=string.CompareOrdinal(subject,obj.subject);if(cmp<0){return cmp;}
		else if(cmp>0){return cmp;}
		return string.CompareOrdinal(body,obj.body);}
		return 1;}
		if(obj is not null){return -1;}
		return 0;}
		public int CompareTo(object obj){return CompareTo((Email)obj);}
		/// <summary>
		/// The caller's comparer reaches only the recipient list; subject and body always compare
		/// ordinally.
		/// </summary>
		public int CompareTo(object obj, IComparer comp){var that=(Email)obj;
		if(this is not null){if(that is not null){
			var cmp=recipients.CompareTo(that.recipients,comp);if(cmp<0){return cmp;}
			else if(cmp>0){return cmp;}
			cmp=string.CompareOrdinal(subject,that.subject);if(cmp<0){return cmp;}
			else if(cmp>0){return cmp;}
			return string.CompareOrdinal(body,that.body);}
			return 1;}
			if(that is not null){return -1;}
			return 0;}
			/// <summary>
			/// Folds body, then subject, then recipients, each time as h = -1640531527 + (fieldHash
			/// + (h&lt;&lt;6) + (h&gt;&gt;2)). Because the order matters, swapping subject and body
			/// changes the hash.
			/// </summary>
			public int GetHashCode(IEqualityComparer comp){
			if(this is not null){var h=0;
				// On this first step h is 0, so h becomes -1640531527 + bodyHash, and a null body
				// counts as 0.
				h=-1640531527+((body==null?0:body.GetHashCode())+((h<<6)+(h>>2)));
				h=-1640531527+((subject==null?0:subject.GetHashCode())+((h<<6)+(h>>2)));
				h=-1640531527+(recipients.GetHashCode(comp)+((h<<6)+(h>>2)));
				return h;}
				return 0;}
				public override sealed int GetHashCode()=>GetHashCode(LanguagePrimitives.GenericEqualityComparer);

/// <summary>
/// The &amp;&amp; operator short-circuits, so the strings are skipped once the recipient lists
/// differ.
/// </summary>
public bool Equals(Email obj, IEqualityComparer comp){if(this is not null){if(obj is not null){return((recipients.Equals(obj.recipients,comp))&&(string.Equals(subject,obj.subject))&&(string.Equals(body,obj.body)));}
return false;}
return obj is null;}

public bool Equals(object obj, IEqualityComparer comp){Email y=this;Email x=(obj)as Email;
if(x is not null){return y.Equals(x,comp);}
else{return false;}}
/// <summary>
/// The literal token that ReplaceBaseUrl substitutes and that ContainsBaseUrlPlaceholder looks for.
/// </summary>
public static string BaseUrlVariable=>"$$BaseUrl$$";
/// <summary>
/// Returns a new message that reuses the same recipient list and subject. string.Replace rewrites
/// every occurrence of the token, but only in the body; any token in the subject is left untouched.
/// </summary>
public static Email ReplaceBaseUrl(Email email, string replacement){return new Email(email.recipients,email.subject,email.body.Replace(Email.BaseUrlVariable, replacement));}
/// <summary>
/// Looks only at the body, using string.Contains, which compares ordinally.
/// </summary>
public static bool ContainsBaseUrlPlaceholder(Email email){return((email.body).Contains(Email.BaseUrlVariable));}
/// <summary>
/// Builds a one-element list holding the PersonId case.
/// </summary>
public static Email New(Absents.PersonId recipient, string subject, string body){return new Email(FSharpList<Absents.Recipient>.Cons(Absents.Recipient.NewPersonId(recipient),FSharpList<Absents.Recipient>.Empty),subject,body);}

/// <summary>
/// Same as the PersonId overload, but wraps the value in the UserId case.
/// </summary>
public static Email New(Absents.UserId recipient, string subject, string body){return new Email(FSharpList<Absents.Recipient>.Cons(Absents.Recipient.NewUserId(recipient),FSharpList<Absents.Recipient>.Empty),subject,body);}
/// <summary>
/// The recipient lists are compared with structural generic equality, while subject and body use
/// ordinal string.Equals.
/// </summary>
public bool Equals(Email obj){if(this is not null){if(obj is not null){return((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Recipient>>(recipients,obj.recipients))&&(string.Equals(subject,obj.subject))&&(string.Equals(body,obj.body)));}
return false;}
return obj is null;}

/// <summary>
/// A null argument or one of another type yields false.
/// </summary>
public override sealed bool Equals(object obj){var other=(obj)as Email;
if(other is not null){return Equals(other);}else{return false;}}

}
}
