/*
 * Defines two F# record types that each pair a first value with an optional text comment: Review,
 * which has property setters and an empty constructor, and Reviewed, whose fields are fixed when
 * it is built. Both order their values the same way: the first field decides, and the comment is
 * consulted only when the first fields tie. Each interface overload passes its work to a typed
 * worker method. Hashing, equality and comparison all read the same two fields, so values that are
 * equal also hash alike. The object overloads differ on foreign types: CompareTo casts and throws,
 * while Equals returns false.
 */
namespace Absents;

using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

/// <summary>
/// CLIMutable supplies the parameterless constructor and the setters below, so serializers and
/// binders can fill a Review one field at a time. Because the setters change fields that
/// GetHashCode reads, mutating a Review while it is a dictionary key or set member leaves it filed
/// under its old hash.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CLIMutable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class Review : global::System.IEquatable<global::Absents.Review>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Absents.Review>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// Hidden from the debugger so that only the Decision property appears when a Review is
    /// inspected.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Absents.ApprovalDecision decision;

    /// <summary>
    /// At run time F# represents None as null, so a null here reads as no comment rather than a
    /// broken value.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<string> comment;

    /// <summary>
    /// The field index gives this field's position in the record, which F# reflection and %A
    /// printing rely on. Indices must stay in step with the constructor's parameter order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::Absents.ApprovalDecision Decision
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.decision;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.decision = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Comment
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.comment;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.comment = value;
        }
    }

    /// <summary>
    /// Tells the trimmer to keep every field and property of Review whenever this constructor is
    /// kept, so reflection-based printing and serialization can still find them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.Review))]
    public Review(global::Absents.ApprovalDecision decision, global::Microsoft.FSharp.Core.FSharpOption<string> comment)
    {
        this.decision = decision;
        this.comment = comment;
    }

    /// <summary>
    /// Leaves both fields at their defaults, and the comment starts as None, until the setters run.
    /// </summary>
    public Review()
    {
    }

    /// <summary>
    /// %+A uses F# structured printing, which finds the record's fields by reflection, so the text
    /// changes whenever fields are added or renamed.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.Review, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.Review, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Absents.Review>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares lexicographically: the decisions first, then the comments. A null argument returns
    /// 1, so any Review sorts after null.
    /// </summary>
    public int CompareTo(global::Absents.Review obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // The F# generic comparer is passed down so that the decision is compared by F#
                // structural rules.
                int decisionComparison = this.decision.CompareTo(obj.decision, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                if (decisionComparison < 0)
                {
                    return decisionComparison;
                }
                if (decisionComparison > 0)
                {
                    return decisionComparison;
                }
                // Reached only when the decisions tie. Options compare structurally through F#
                // generic comparison, and two Some comments compare by their strings, which F#
                // compares ordinally.
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.comment, obj.comment);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The direct cast throws InvalidCastException for an object of another type. A null argument
    /// passes the cast and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((global::Absents.Review)obj);
    }

    /// <summary>
    /// Uses the same field order as the typed overload, but passes the caller's comparer into both
    /// field comparisons instead of the F# generic comparer.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        global::Absents.Review other = (global::Absents.Review)obj;
        if (this != null)
        {
            if (other != null)
            {
                int decisionComparison = this.decision.CompareTo(other.decision, comp);
                if (decisionComparison < 0)
                {
                    return decisionComparison;
                }
                if (decisionComparison > 0)
                {
                    return decisionComparison;
                }
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.comment, other.comment);
            }
            return 1;
        }
        if (other != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Folds the fields in reverse of their declared order, comment first and then decision, each
    /// step computing constant plus field hash plus (hash &lt;&lt; 6) plus (hash &gt;&gt; 2). The
    /// running hash starts at 0, so after the first step it is just -1640531527 plus the comment's
    /// hash. Any change to the fields read here must match Equals.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int hash = 0;
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.comment) + ((hash << 6) + (hash >> 2)));
            return -1640531527 + (this.decision.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        }
        return 0;
    }

    /// <summary>
    /// Uses the F# generic equality comparer, the same route that Equals(Review) takes, so Reviews
    /// that are equal produce equal hashes.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Short-circuits on the decision before looking at the comment, passing the caller's comparer
    /// to both.
    /// </summary>
    public bool Equals(global::Absents.Review obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.decision.Equals(obj.decision, comp))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.comment, obj.comment);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// The as-cast turns a null or a foreign type into false instead of an exception, unlike
    /// CompareTo(object).
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        global::Absents.Review other;
        if ((other = obj as global::Absents.Review) != null)
        {
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Plain equality without a supplied comparer: the decision is checked first, and the comment
    /// only if the decisions match.
    /// </summary>
    public bool Equals(global::Absents.Review obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.decision.Equals(obj.decision))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.comment, obj.comment);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
        global::Absents.Review other;
        if ((other = obj as global::Absents.Review) != null)
        {
            return this.Equals(other);
        }
        return false;
    }
}


/// <summary>
/// Lacks CLIMutable, so it has no setters and no empty constructor. Its own fields cannot change
/// after construction, and its hash stays fixed while it is held as a key.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class Reviewed : global::System.IEquatable<global::Absents.Reviewed>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Absents.Reviewed>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// Hidden from the debugger, as in Review, so that only the Result property shows.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Absents.ReviewResult result;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<string> comment;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::Absents.ReviewResult Result
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.result;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Comment
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.comment;
        }
    }

    /// <summary>
    /// The only constructor, so every Reviewed is built with both values given. The comment may be
    /// None.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.Reviewed))]
    public Reviewed(global::Absents.ReviewResult result, global::Microsoft.FSharp.Core.FSharpOption<string> comment)
    {
        this.result = result;
        this.comment = comment;
    }

    /// <summary>
    /// Same %+A structured printing as Review, listing the field names and values.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.Reviewed, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.Reviewed, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Absents.Reviewed>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The result is compared first and the comment breaks ties, with a null argument sorting
    /// first, the same scheme as Review.CompareTo.
    /// </summary>
    public int CompareTo(global::Absents.Reviewed obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int resultComparison = this.result.CompareTo(obj.result, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                if (resultComparison < 0)
                {
                    return resultComparison;
                }
                if (resultComparison > 0)
                {
                    return resultComparison;
                }
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.comment, obj.comment);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// A non-Reviewed argument throws on the cast rather than returning a value.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((global::Absents.Reviewed)obj);
    }

    /// <summary>
    /// Passes the caller's comparer to both field comparisons instead of the F# generic comparer.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        global::Absents.Reviewed other = (global::Absents.Reviewed)obj;
        if (this != null)
        {
            if (other != null)
            {
                int resultComparison = this.result.CompareTo(other.result, comp);
                if (resultComparison < 0)
                {
                    return resultComparison;
                }
                if (resultComparison > 0)
                {
                    return resultComparison;
                }
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.comment, other.comment);
            }
            return 1;
        }
        if (other != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Mixes the comment and then the result with the same shift-and-add step as Review, so the
    /// hash depends on the order in which the fields are folded in.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int hash = 0;
            hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.comment) + ((hash << 6) + (hash >> 2)));
            return -1640531527 + (this.result.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        }
        return 0;
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the results first and the comments only if the results match, using the caller's
    /// comparer for both.
    /// </summary>
    public bool Equals(global::Absents.Reviewed obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.result.Equals(obj.result, comp))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.comment, obj.comment);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// A null or a foreign type yields false.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        global::Absents.Reviewed other;
        if ((other = obj as global::Absents.Reviewed) != null)
        {
            return this.Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Typed equality used by Equals(object), without a supplied comparer.
    /// </summary>
    public bool Equals(global::Absents.Reviewed obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (this.result.Equals(obj.result))
                {
                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.comment, obj.comment);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }

    /// <summary>
    /// Routes through the typed Equals, keeping object equality consistent with GetHashCode().
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        global::Absents.Reviewed other;
        if ((other = obj as global::Absents.Reviewed) != null)
        {
            return this.Equals(other);
        }
        return false;
    }
}
