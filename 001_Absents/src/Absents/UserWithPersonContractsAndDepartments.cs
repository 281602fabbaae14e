/*
 * Immutable value holding a single UserId and used as a GetEntitySpecification<User>. The UserId
 * is the only field it declares. Equality, hashing and ordering all defer to that UserId, so two
 * instances built from the same id compare equal, hash alike and sort together. A null argument
 * sorts before any instance. ToString prints the value with the F# %+A formatter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;

namespace Absents {
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UserWithPersonContractsAndDepartments : GetEntitySpecification<User>, IEquatable<UserWithPersonContractsAndDepartments>, IStructuralEquatable, IComparable<UserWithPersonContractsAndDepartments>, IComparable, IStructuralComparable {
    /// <summary>
    /// Set once in the constructor. Every comparison, hash and equality check below reads only this
    /// field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly UserId userId;
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public UserId UserId => this.userId;
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UserWithPersonContractsAndDepartments))]
    public UserWithPersonContractsAndDepartments(UserId userId) =>
    this.userId = userId;
    public override string ToString() =>
    ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserWithPersonContractsAndDepartments, string>>(new PrintfFormat<FSharpFunc<UserWithPersonContractsAndDepartments, string>, Unit, string, string, UserWithPersonContractsAndDepartments>("%+A")).Invoke(this);
    public int CompareTo(UserWithPersonContractsAndDepartments obj) {
      if (this != null)
        if (obj != null) {
          // The typed overload fixes the comparer to the F# generic comparer, while the IComparer
          // overload below lets the caller choose it.
          IComparer gCmp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          UserId local = this.userId;
          UserId other = obj.userId;
          // Passes the other id as object together with the comparer, so the UserId's
          // comparer-taking CompareTo produces the result unchanged.
          return local.CompareTo((object) other, gCmp);
        } else
          return 1;
      else if (obj != null)
        return -1;
      else
        return 0;
    }
    public int CompareTo(object obj) => this.CompareTo((UserWithPersonContractsAndDepartments) obj);
    public int CompareTo(
      object obj,
      IComparer comp) {
      // The cast comes first, so an argument of another type throws InvalidCastException. A null
      // argument makes this instance compare greater (1).
      UserWithPersonContractsAndDepartments rhs = (UserWithPersonContractsAndDepartments) obj;
      if (this != null)
        if ((UserWithPersonContractsAndDepartments) obj != null) {
          UserId local = this.userId;
          UserId other = rhs.userId;
          return local.CompareTo((object) other, comp);
        } else
          return 1;
      else if ((UserWithPersonContractsAndDepartments) obj != null)
        return -1;
      else
        return 0;
    }
    /// <summary>
    /// The zero seed makes the mixing term 0, so the hash is -1640531527 plus the UserId's hash
    /// under comp. Instances with equal ids therefore land in the same bucket.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => this != null ? -1640531527 + (this.userId.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) : 0;
    /// <summary>
    /// The parameterless hash uses the F# generic equality comparer for the UserId.
    /// </summary>
    public override sealed int GetHashCode() => this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(UserWithPersonContractsAndDepartments obj, IEqualityComparer comp) {
      if (this != null)
        if (obj != null)
          return this.userId.Equals(obj.userId, comp);
        else
          return false;
      else
        return !(obj != null);
    }
    public bool Equals(object obj, IEqualityComparer comp) => obj is UserWithPersonContractsAndDepartments other && this.Equals(other, comp);
    public bool Equals(UserWithPersonContractsAndDepartments obj) {
      if (this != null)
        return obj != null && this.userId.Equals(obj.userId);
      else
        return !(obj != null);
    }
    /// <summary>
    /// Any object of another type, or null, gives false without throwing.
    /// </summary>
    public override sealed bool Equals(object obj) => obj is UserWithPersonContractsAndDepartments objB && this.Equals(objB);
  }
}
