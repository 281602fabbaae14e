using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config
{
    /// <summary>Represents the F# type <see cref="T:Jalbeno.Absences.Config.DescriptionFieldSettings"/> in Dto form, which is compatible with .NET consumption.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DescriptionFieldSettingsDto : IEquatable<DescriptionFieldSettingsDto>, IStructuralEquatable, IComparable<DescriptionFieldSettingsDto>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These fields are assignable anywhere in the assembly, although the properties are
        /// read-only. Changing one after the object is used as a hash key changes its hash code.
        /// </summary>
        internal bool RequiredFlag;
        internal FSharpOption<string> LabelText;
        internal FSharpOption<string> PlaceholderText;
        internal FSharpOption<string> DescriptionText;

        [CompilationMapping(SourceConstructFlags.Field, 0)] public bool IsRequired => RequiredFlag;

        [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<string> Label => LabelText;

        [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<string> Placeholder => PlaceholderText;

        [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<string> Description => DescriptionText;

        /// <summary>Represents the object <see cref="M:PseudoConstructor"/>.</summary>
        public DescriptionFieldSettingsDto(bool isRequired, FSharpOption<string> label, FSharpOption<string> placeholder, FSharpOption<string> description)
        {
            RequiredFlag = isRequired;
            LabelText = label;
            PlaceholderText = placeholder;
            DescriptionText = description;
        }

        /// <summary>Calls the underlying implementation of <c>ToString</c>.</summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current object.</returns>
        public override string ToString()
        {
            // "%+A" renders the record with F# structured formatting.
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<DescriptionFieldSettingsDto, string>, Unit, string, string, DescriptionFieldSettingsDto>("%+A")).Invoke(this);
        }

        /// <summary>Compares the two Dto objects using structural comparison.</summary>
        /// <param name="obj">The Dto object to perform a comparison against.</param>
        /// <returns>Returns a number. If less than zero, then this is less than <paramref name="obj" />. If zero, then the two are equal. If greater than zero, then this is greater than <paramref name="obj" />.</returns>
        public int CompareTo(DescriptionFieldSettingsDto obj)
        {
            return CompareFields(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for other types. A null argument casts to null,
            // and CompareFields returns 1 for it.
            return CompareTo((DescriptionFieldSettingsDto)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareFields((DescriptionFieldSettingsDto)obj, comp);
        }

        /// <summary>
        /// Nulls sort before any instance. Fields are compared in the order IsRequired, Label,
        /// Placeholder, Description, and the first difference decides. Reordering these steps
        /// changes sort results.
        /// </summary>
        private int CompareFields(DescriptionFieldSettingsDto other, IComparer comp)
        {
            if (other is null)
            {
                return 1;
            }
            // Subtracting the flags as 0/1 gives -1, 0 or 1, so false sorts before true.
            int c = (RequiredFlag ? 1 : 0) - (other.RequiredFlag ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            // F# generic comparison on options puts None before Some, and compares Some values by
            // their strings.
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, LabelText, other.LabelText);
            if (c != 0)
            {
                return c;
            }
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, PlaceholderText, other.PlaceholderText);
            if (c != 0)
            {
                return c;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, DescriptionText, other.DescriptionText);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Fields are folded in the reverse of comparison order, starting from 0. Each step
            // adds the constant, the field hash and (hash << 6) + (hash >> 2). Arithmetic wraps on
            // overflow, and >> keeps the sign. Keep this consistent with both Equals overloads,
            // which test the same four fields.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, DescriptionText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, PlaceholderText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, LabelText) + ((hash << 6) + (hash >> 2)));
            // For example, with a previous hash of 4 and IsRequired true: 256 + 1 + 1 +
            // -1640531527 = -1640531269.
            hash = -1640531527 + ((RequiredFlag ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(DescriptionFieldSettingsDto obj, IEqualityComparer comp)
        {
            if (obj is null)
            {
                return false;
            }
            return RequiredFlag == obj.RequiredFlag
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LabelText, obj.LabelText)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, PlaceholderText, obj.PlaceholderText)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, DescriptionText, obj.DescriptionText);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Returns false for null or any other type rather than throwing, unlike
            // CompareTo(object).
            return obj is DescriptionFieldSettingsDto other && Equals(other, comp);
        }

        /// <summary>Gets the underlying F# representation as an <see cref="T:T"/>.</summary>
        /// <returns>The underlying <see cref="T:Jalbeno.Absences.Config.DescriptionFieldSettings"/> object.</returns>
        public DescriptionFieldSettings Convert()
        {
            // Argument order must match the DescriptionFieldSettings constructor: required flag,
            // label, placeholder, description.
            return new DescriptionFieldSettings(RequiredFlag, LabelText, PlaceholderText, DescriptionText);
        }

        /// <summary>Initializes the Dto data from the underlying F# object.</summary>
        /// <returns>The Dto object.</returns>
        public static DescriptionFieldSettingsDto From(DescriptionFieldSettings x)
        {
            // Throws NullReferenceException when x is null. Option values are passed through as
            // they are.
            return new DescriptionFieldSettingsDto(x.IsRequired, x.Label, x.Placeholder, x.Description);
        }

        /// <summary>Performs an equality check against another Dto object.</summary>
        /// <param name="obj">The Dto object to perform an equality check against.</param>
        /// <returns>Returns <c>true</c> when equal, <c>false</c> when not equal.</returns>
        public bool Equals(DescriptionFieldSettingsDto obj)
        {
            if (obj is null)
            {
                return false;
            }
            // Uses F# ER equality with no comparer; the overload taking an IEqualityComparer
            // defers to the comparer passed in instead.
            return RequiredFlag == obj.RequiredFlag
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LabelText, obj.LabelText)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(PlaceholderText, obj.PlaceholderText)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(DescriptionText, obj.DescriptionText);
        }

        /// <summary>Performs an equality check against another Dto object.</summary>
        /// <param name="obj">The Dto object to perform an equality check against.</param>
        /// <returns>Returns <c>true</c> when equal, <c>false</c> when not equal.</returns>
        public override bool Equals(object obj)
        {
            return obj is DescriptionFieldSettingsDto other && Equals(other);
        }
    }

    /// <summary>Represents the F# type <see cref="T:Jalbeno.Absences.Config.RequestFormSettings"/> in Dto form, which is compatible with .NET consumption.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RequestFormSettingsDto : IEquatable<RequestFormSettingsDto>, IStructuralEquatable, IComparable<RequestFormSettingsDto>, IComparable, IStructuralComparable
    {
        internal DescriptionFieldSettingsDto DescriptionFieldDto;

        [CompilationMapping(SourceConstructFlags.Field, 0)] public DescriptionFieldSettingsDto DescriptionField => DescriptionFieldDto;

        /// <summary>Represents the object <see cref="M:PseudoConstructor"/>.</summary>
        public RequestFormSettingsDto(DescriptionFieldSettingsDto descriptionField)
        {
            // Equals, GetHashCode, CompareTo and Convert all dereference this field, so they need
            // it to be non-null.
            DescriptionFieldDto = descriptionField;
        }

        /// <summary>Calls the underlying implementation of <c>ToString</c>.</summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current object.</returns>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<RequestFormSettingsDto, string>, Unit, string, string, RequestFormSettingsDto>("%+A")).Invoke(this);
        }

        /// <summary>Compares the two Dto objects using structural comparison.</summary>
        /// <param name="obj">The Dto object to perform a comparison against.</param>
        /// <returns>Returns a number. If less than zero, then this is less than <paramref name="obj" />. If zero, then the two are equal. If greater than zero, then this is greater than <paramref name="obj" />.</returns>
        public int CompareTo(RequestFormSettingsDto obj)
        {
            if (obj is null)
            {
                return 1;
            }
            // Delegates to the structural overload with the generic comparer. This gives the same
            // ordering as comparing the inner objects directly, and a null inner argument sorts
            // first.
            return DescriptionFieldDto.CompareTo((object)obj.DescriptionFieldDto, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((RequestFormSettingsDto)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The cast throws for other types; null gives 1 below, so null sorts first.
            RequestFormSettingsDto other = (RequestFormSettingsDto)obj;
            if (other is null)
            {
                return 1;
            }
            return DescriptionFieldDto.CompareTo((object)other.DescriptionFieldDto, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Hash of a single-field record. For example, an inner hash of 1640531527 yields 0.
            hash = -1640531527 + (DescriptionFieldDto.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(RequestFormSettingsDto obj, IEqualityComparer comp)
        {
            if (obj is null)
            {
                return false;
            }
            return DescriptionFieldDto.Equals(obj.DescriptionFieldDto, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is RequestFormSettingsDto other && Equals(other, comp);
        }

        /// <summary>Gets the underlying F# representation as an <see cref="T:T"/>.</summary>
        /// <returns>The underlying <see cref="T:Jalbeno.Absences.Config.RequestFormSettings"/> object.</returns>
        public RequestFormSettings Convert()
        {
            // Converts the inner DTO first, so a null DescriptionField throws here.
            return new RequestFormSettings(DescriptionFieldDto.Convert());
        }

        /// <summary>Initializes the Dto data from the underlying F# object.</summary>
        /// <returns>The Dto object.</returns>
        public static RequestFormSettingsDto From(RequestFormSettings x)
        {
            // Reads descriptionSettings from the F# record. Throws NullReferenceException when x
            // is null.
            return new RequestFormSettingsDto(DescriptionFieldSettingsDto.From(x.descriptionSettings));
        }

        /// <summary>Performs an equality check against another Dto object.</summary>
        /// <param name="obj">The Dto object to perform an equality check against.</param>
        /// <returns>Returns <c>true</c> when equal, <c>false</c> when not equal.</returns>
        public bool Equals(RequestFormSettingsDto obj)
        {
            if (obj is null)
            {
                return false;
            }
            return DescriptionFieldDto.Equals(obj.DescriptionFieldDto);
        }

        /// <summary>Performs an equality check against another Dto object.</summary>
        /// <param name="obj">The Dto object to perform an equality check against.</param>
        /// <returns>Returns <c>true</c> when equal, <c>false</c> when not equal.</returns>
        public override bool Equals(object obj)
        {
            return obj is RequestFormSettingsDto other && Equals(other);
        }
    }
}
