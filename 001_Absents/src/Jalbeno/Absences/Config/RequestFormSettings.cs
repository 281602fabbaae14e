/*
 * Wraps a single DescriptionFieldSettings value as an immutable settings object whose equality,
 * ordering, hashing and text form all come from that one field. The overloads that take an
 * IComparer or IEqualityComparer pass it straight to the field. The plain overloads instead use
 * the F# core generic comparers or the field's own Equals, so both routes agree on which instances
 * match.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config;

[Serializable]
public sealed class RequestFormSettings : IEquatable<RequestFormSettings>, IComparable<RequestFormSettings>,
    IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Assigned only in the constructor; every comparison below reads this field and nothing else.
    /// </summary>
    internal readonly DescriptionFieldSettings descriptionSettings;

    public DescriptionFieldSettings DescriptionField
    {
        get { return this.descriptionSettings; }
    }


    /// <summary>
    /// An instance never equals null. Otherwise the result is whatever the field reports under the
    /// given comparer.
    /// </summary>
    public bool Equals(RequestFormSettings? obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var objx = this.descriptionSettings;
                var objy = obj.descriptionSettings;
                return objx.Equals(objy, comp);
            }

            return false;
        }

        if (obj == null) return true;

        return false;
    }

    /// <summary>
    /// Null sorts before any instance: comparing against null gives 1. Otherwise the field is
    /// ordered with the F# generic comparer.
    /// </summary>
    public int CompareTo(RequestFormSettings? obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                var comparer = LanguagePrimitives.GenericComparer;
                var objx = this.descriptionSettings;
                var objy = obj.descriptionSettings;
                return objx.CompareTo(objy, comparer);
            }

            return 1;
        }

        if (obj != null) return -1;

        return 0;
    }

    public override string ToString()
    {
        // Builds the text with the F# "%+A" structured format, which prints the record and its
        // field.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RequestFormSettings, string>>(
            new PrintfFormat<FSharpFunc<RequestFormSettings, string>,
                Unit, string, string, RequestFormSettings>("%+A")).Invoke(this);
    }

    public int CompareTo(object? obj)
    {
        // An argument of any other type fails the cast with InvalidCastException instead of
        // returning a value.
        return CompareTo((RequestFormSettings)obj);
    }

    public int CompareTo(object? obj, IComparer comp)
    {
        var objTyped = (RequestFormSettings)obj;
        if (this != null)
        {
            if ((RequestFormSettings)obj != null)
            {
                var objx = this.descriptionSettings;
                var objy = objTyped.descriptionSettings;
                return objx.CompareTo(objy, comp);
            }

            return 1;
        }

        if ((RequestFormSettings)obj != null) return -1;

        return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            var num = 0;
            // Since num starts at 0, both shift terms are 0. A field hash of 5 therefore yields
            // -1640531527 + 5 = -1640531522.
            num = -1640531527 + (this.descriptionSettings.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public override int GetHashCode()
    {
        // Uses the same generic comparer path as the structural overload, so equal instances hash
        // alike.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object? obj, IEqualityComparer comp)
    {
        // A null or differently typed argument gives false instead of throwing.
        var robj = obj as RequestFormSettings;
        return robj != null && this.Equals(robj, comp);
    }

    public bool Equals(RequestFormSettings? obj)
    {
        if (this != null)
        {
            if (obj != null) return this.descriptionSettings.Equals(obj.descriptionSettings);

            return false;
        }

        if (obj == null) return true;

        return false;
    }

    public override bool Equals(object? obj)
    {
        var robj = obj as RequestFormSettings;
        if (robj != null) return this.Equals(robj);

        return false;
    }

    /// <summary>
    /// Tells the trimmer to keep this type's fields and properties, which reflection-based printing
    /// such as ToString's may read at run time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties |
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields, typeof(RequestFormSettings))]
    public RequestFormSettings(DescriptionFieldSettings descriptionField)
    {
        this.descriptionSettings = descriptionField;
    }
}
