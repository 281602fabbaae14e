/*
 * Defines an immutable settings record for a description field: a required flag plus optional
 * label, placeholder and description texts. The constructor stores the four values, and every
 * other member reads them back. Equality, hashing and ordering are structural, going field by
 * field in the order IsRequired, Label, Placeholder, Description. The comparer-taking overloads
 * serve structural collections, and the plain overloads use the library's generic comparers.
 */
namespace Jalbeno.Absences.Config;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

/// <summary>
/// Instances have no setters, so a value's equality and hash stay fixed once built. This makes them
/// usable as dictionary keys or set members.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DescriptionFieldSettings : IEquatable<DescriptionFieldSettings>, IStructuralEquatable, IComparable<DescriptionFieldSettings>, IComparable, IStructuralComparable {
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool isRequired;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> label;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> placeholder;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> description;
  [DebuggerNonUserCode]
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public bool IsRequired => this.isRequired;
  [DebuggerNonUserCode]
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public FSharpOption<string> Label => this.label;
  [DebuggerNonUserCode]
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public FSharpOption<string> Placeholder => this.placeholder;
  [DebuggerNonUserCode]
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public FSharpOption<string> Description => this.description;
  [DynamicDependency((DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields), typeof(DescriptionFieldSettings))]
  public DescriptionFieldSettings(bool isRequired, FSharpOption<string> label, FSharpOption<string> placeholder, FSharpOption<string> description) {
    this.isRequired = isRequired;
    this.label = label;
    this.placeholder = placeholder;
    this.description = description;
  }
  /// <summary>
  /// The "%+A" format prints the record structurally with field names, so the text changes if a
  /// field is added or renamed.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DescriptionFieldSettings, string>>(new PrintfFormat<FSharpFunc<DescriptionFieldSettings, string>, Unit, string, string, DescriptionFieldSettings>("%+A")).Invoke(this);
  /// <summary>
  /// Orders false before true on IsRequired, then by label, placeholder and description. For
  /// example, this.IsRequired false against obj.IsRequired true gives 0 - 1 = -1, and the later
  /// fields are never read.
  /// </summary>
  public int CompareTo(DescriptionFieldSettings obj) {
    if (this != null)
    {
      if (obj != null)
      {
        bool leftRequired = this.isRequired;
        bool rightRequired = obj.isRequired;
        int requiredComparison = (leftRequired ? 1 : 0) - (rightRequired ? 1 : 0);
        if (requiredComparison < 0)
        {
          return requiredComparison;
        }
        if (requiredComparison > 0)
        {
          return requiredComparison;
        }
        // Generic option comparison puts None before any Some and compares Some strings by their
        // content.
        int labelComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.label, obj.label);
        if (labelComparison < 0)
        {
          return labelComparison;
        }
        if (labelComparison > 0)
        {
          return labelComparison;
        }
        int placeholderComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.placeholder, obj.placeholder);
        if (placeholderComparison < 0)
        {
          return placeholderComparison;
        }
        if (placeholderComparison > 0)
        {
          return placeholderComparison;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.description, obj.description);
      }
      // A non-null instance sorts after a null argument.
      return 1;
    }
    if (obj != null)
    {
      return -1;
    }
    return 0;
  }
  public int CompareTo(object obj) {
    // Passing null reaches the typed overload and returns 1. Passing an object of another type
    // fails at the cast with InvalidCastException.
    return this.CompareTo((DescriptionFieldSettings)obj);
  }
  /// <summary>
  /// Same ordering as the typed CompareTo, but the caller's comparer is used for the three option
  /// fields, while IsRequired is still compared as 0/1.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    DescriptionFieldSettings other = (DescriptionFieldSettings)obj;
    if (this != null)
    {
      if (other != null)
      {
        bool leftRequired = this.isRequired;
        bool rightRequired = other.isRequired;
        int requiredComparison = (leftRequired ? 1 : 0) - (rightRequired ? 1 : 0);
        if (requiredComparison < 0)
        {
          return requiredComparison;
        }
        if (requiredComparison > 0)
        {
          return requiredComparison;
        }
        int labelComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.label, other.label);
        if (labelComparison < 0)
        {
          return labelComparison;
        }
        if (labelComparison > 0)
        {
          return labelComparison;
        }
        int placeholderComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.placeholder, other.placeholder);
        if (placeholderComparison < 0)
        {
          return placeholderComparison;
        }
        if (placeholderComparison > 0)
        {
          return placeholderComparison;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.description, other.description);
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
  /// Any field that affects Equals also feeds this hash, so equal records hash alike under the same
  /// comparer.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null)
    {
      // Fields are mixed in reverse declaration order, with IsRequired last. Each step adds the
      // field hash and (hash << 6) + (hash >> 2) to the constant. For example, hash = 4 contributes
      // 256 + 1 = 257.
      int hash = 0;
      // Starting from hash = 0, this step yields -1640531527 plus the description hash. Additions
      // and shifts wrap around silently on int overflow.
      hash = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.description) + ((hash << 6) + (hash >> 2))));
      hash = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.placeholder) + ((hash << 6) + (hash >> 2))));
      hash = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.label) + ((hash << 6) + (hash >> 2))));
      // IsRequired adds only 1 or 0 before the final mix.
      hash = (-1640531527 + ((this.isRequired ? 1 : 0) + ((hash << 6) + (hash >> 2))));
      return hash;
    }
    return 0;
  }
  public sealed override int GetHashCode() {
    // Uses the same generic comparer that the default equality path relies on, which keeps
    // GetHashCode consistent with Equals(object).
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Checks fields in declaration order and stops at the first mismatch, with options compared
  /// through the supplied comparer.
  /// </summary>
  public bool Equals(DescriptionFieldSettings obj, IEqualityComparer comp) {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.isRequired == obj.isRequired)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.label, obj.label))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.placeholder, obj.placeholder))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.description, obj.description);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    // This branch returns true only when both sides are null.
    return obj == null;
  }
  public bool Equals(object obj, IEqualityComparer comp) {
    // A null argument or one of another type yields false here, rather than an exception as in
    // CompareTo(object).
    DescriptionFieldSettings descriptionFieldSettings = obj as DescriptionFieldSettings;
    if (descriptionFieldSettings != null)
    {
      return this.Equals(descriptionFieldSettings, comp);
    }
    return false;
  }
  /// <summary>
  /// Uses the library's default generic equality for options, with no comparer argument. For string
  /// options this compares None and Some content directly.
  /// </summary>
  public bool Equals(DescriptionFieldSettings obj) {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.isRequired == obj.isRequired)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.label, obj.label))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.placeholder, obj.placeholder))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.description, obj.description);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return obj == null;
  }
  public sealed override bool Equals(object obj) {
    // Routes through the typed Equals, so two instances built from the same four values are equal.
    DescriptionFieldSettings descriptionFieldSettings = obj as DescriptionFieldSettings;
    if (descriptionFieldSettings != null)
    {
      return this.Equals(descriptionFieldSettings);
    }
    return false;
  }
}
