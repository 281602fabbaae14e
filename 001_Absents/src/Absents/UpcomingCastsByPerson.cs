/*
 * Holds an immutable set of four query values for casts: a start date, a PersonId, an
 * ActivityTypeCategory and an optional count, usable as a QueryEntitiesSpecification<Cast>. Two
 * records are equal when all four values match, and they sort by Since, then PersonId, then
 * category, then Take, with each key consulted only when the earlier ones tie. Each comparison and
 * equality method comes in two forms. One uses F#'s generic comparer or equality, and the other
 * takes an IComparer or IEqualityComparer that is passed through to the date, person and count.
 * GetHashCode folds the same four values, so equal records hash alike.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;


namespace Absents;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class UpcomingCastsByPerson : IEquatable<UpcomingCastsByPerson>, IStructuralEquatable, IComparable<UpcomingCastsByPerson>, IComparable, IStructuralComparable, QueryEntitiesSpecification<Cast>
{
    /// <summary>
    /// Backing field for Since. It is the first key in CompareTo and the last value mixed into the
    /// hash.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilerGenerated]
    internal readonly DateOnly sinceDate;
    /// <summary>
    /// Backing field for PersonId. It is compared and hashed through PersonId's own structural
    /// members.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilerGenerated]
    internal readonly PersonId personKey;
    /// <summary>
    /// Backing field for ActivityTypeCategory. Comparison and equality use its underlying integer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilerGenerated]
    internal readonly ActivityTypeCategory activityCategory;
    /// <summary>
    /// Backing field for Take. None is stored as null, and Some n carries the count.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilerGenerated]
    internal readonly FSharpOption<int> takeCount;

    /// <summary>
    /// The index 0–3 on each property gives its field position, the same order CompareTo walks.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public DateOnly Since
    {
        [DebuggerNonUserCode]
        get
        {
            return sinceDate;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public PersonId PersonId
    {
        [DebuggerNonUserCode]
        get
        {
            return personKey;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ActivityTypeCategory ActivityTypeCategory
    {
        [DebuggerNonUserCode]
        get
        {
            return activityCategory;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> Take
    {
        [DebuggerNonUserCode]
        get
        {
            return takeCount;
        }
    }

    /// <summary>
    /// Keeps all fields and properties from being trimmed, because reflection-based printing such
    /// as ToString reads them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UpcomingCastsByPerson))]
    public UpcomingCastsByPerson(DateOnly since, PersonId personId, ActivityTypeCategory activityTypeCategory, FSharpOption<int> take)
    {
        // The values are stored as given without checks, so a null take simply means None.
        this.sinceDate = since;
        this.personKey = personId;
        this.activityCategory = activityTypeCategory;
        this.takeCount = take;
    }

    public override string ToString()
    {
        // Formats the record with F#'s structured "%+A" printer, which shows each field by name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UpcomingCastsByPerson, string>>(
            new PrintfFormat<FSharpFunc<UpcomingCastsByPerson, string>, Unit, string, string, UpcomingCastsByPerson>(
                "%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic comparison: the first non-zero key result is returned as is.
    /// </summary>
    public int CompareTo(UpcomingCastsByPerson obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // Dates compare chronologically, so an earlier Since sorts first.
                var dateOnly = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, sinceDate, obj.sinceDate);
                if (dateOnly < 0)
                {
                    return dateOnly;
                }
                else
                {
                    if (dateOnly > 0)
                    {
                        return dateOnly;
                    }
                    else
                    {
                        // Ties on date fall through to PersonId's own ordering under the generic
                        // comparer.
                        var personId = personKey.CompareTo(obj.personKey, LanguagePrimitives.GenericComparer);
                        if (personId < 0)
                        {
                            return personId;
                        }
                        else
                        {
                            if (personId > 0)
                            {
                                return personId;
                            }
                            else
                            {
                                // Gives the sign of the integer difference without subtracting.
                                // Categories 2 and 5 give 0 - 1 = -1, and 5 against 2 gives 1.
                                var activityTypeCategory = ((int)activityCategory > (int)obj.activityCategory ? 1 : 0) - ((int)activityCategory < (int)obj.activityCategory ? 1 : 0);
                                if (activityTypeCategory < 0)
                                {
                                    return activityTypeCategory;
                                }
                                else
                                {
                                    if (activityTypeCategory > 0)
                                    {
                                        return activityTypeCategory;
                                    }
                                    else
                                    {
                                        // The last tie-break is Take. Under F# option comparison,
                                        // None sorts before any Some value.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, takeCount, obj.takeCount);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Any record sorts after a null argument.
                return 1;
            }
        }
        else
        {
            if (obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    public int CompareTo(object obj)
    {
        // A null argument casts cleanly and yields 1. An argument of any other type throws
        // InvalidCastException at the cast.
        return CompareTo((UpcomingCastsByPerson)obj);
    }

    /// <summary>
    /// Same key order as the typed CompareTo, except that comp replaces the generic comparer for
    /// the date, the person and the count.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        // Throws InvalidCastException when obj is another type, before anything is compared.
        UpcomingCastsByPerson that = (UpcomingCastsByPerson)obj;
        if (this != null)
        {
            if ((UpcomingCastsByPerson)obj != null)
            {
                var dateOnly = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, sinceDate, that.sinceDate);
                if (dateOnly < 0)
                {
                    return dateOnly;
                }
                else
                {
                    if (dateOnly > 0)
                    {
                        return dateOnly;
                    }
                    else
                    {
                        var personId = personKey.CompareTo(that.personKey, comp);
                        if (personId < 0)
                        {
                            return personId;
                        }
                        else
                        {
                            if (personId > 0)
                            {
                                return personId;
                            }
                            else
                            {
                                var activityTypeCategory = ((int)activityCategory > (int)that.activityCategory ? 1 : 0) - ((int)activityCategory < (int)that.activityCategory ? 1 : 0);
                                if (activityTypeCategory < 0)
                                {
                                    return activityTypeCategory;
                                }
                                else
                                {
                                    if (activityTypeCategory > 0)
                                    {
                                        return activityTypeCategory;
                                    }
                                    else
                                    {
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, takeCount, that.takeCount);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if ((UpcomingCastsByPerson)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            // Each step adds the value's hash plus a shifted copy of the running total to a fixed
            // constant. The first step starts from 0, so it reduces to the constant plus the hash
            // of Take.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, takeCount) + ((num << 6) + (num >> 2)));
            short category = (short)(int)activityCategory;
            // The category is narrowed to 16 bits and copied into both halves. Category 3 gives 3
            // | 196608 = 196611.
            num = -1640531527 + (((ushort)category | category << 16) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (personKey.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // Since is folded in last, so changing any one of the four values usually changes the
            // result.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sinceDate) + ((num << 6) + (num >> 2)));
            return num;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so the hash agrees with the parameterless Equals.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks the four values in order and stops at the first mismatch, passing comp to the date,
    /// the person and the count.
    /// </summary>
    public bool Equals(UpcomingCastsByPerson obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sinceDate, obj.sinceDate))
                {
                    if (personKey.Equals(obj.personKey, comp))
                    {
                        // Enum values compare by their underlying number, with no comparer
                        // involved.
                        if (activityCategory == obj.activityCategory)
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, takeCount, obj.takeCount);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return obj == null;
        }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // Objects of any other type, and null, are never equal.
        if (obj is UpcomingCastsByPerson that)
        {
            return Equals(that, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same value-by-value check as above, but with F#'s default equality in place of a supplied
    /// comparer.
    /// </summary>
    public bool Equals(UpcomingCastsByPerson obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sinceDate, obj.sinceDate))
                {
                    if (personKey.Equals(obj.personKey))
                    {
                        if (activityCategory == obj.activityCategory)
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(takeCount, obj.takeCount);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return obj == null;
        }
    }

    /// <summary>
    /// Matches the typed Equals for records and returns false for anything else, including null.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is UpcomingCastsByPerson that)
        {
            return Equals(that);
        }
        else
        {
            return false;
        }
    }
}
