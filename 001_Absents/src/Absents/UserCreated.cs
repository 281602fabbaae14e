/*
 * Immutable wrapper around a single UserId, with equality, hashing and ordering that all defer to
 * the UserId's own comparer-taking members. Two instances are equal exactly when their UserId
 * values are equal, and they sort in the UserId's order. A null argument sorts first. ToString
 * prints the record through the F# %+A formatter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Absents
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UserCreated :
      IEquatable<UserCreated>,
      IStructuralEquatable,
      IComparable<UserCreated>,
      IComparable,
      IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UserId userId;
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public UserId UserId => this.userId;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UserCreated))]
        public UserCreated(UserId userId) =>
          this.userId = userId;
        public override string ToString() =>
          ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserCreated, string>>(new PrintfFormat<FSharpFunc<UserCreated, string>, Unit, string, string, UserCreated>("%+A")).Invoke(this);
        public int CompareTo(UserCreated obj)
        {
          if (this != null)
            if (obj != null)
            {
              // The order comes entirely from the UserId, which is compared with the F# generic
              // comparer.
              return this.userId.CompareTo(obj.userId, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
            }
            else
              return 1;
          else if (obj != null)
            return -1;
          else
            return 0;
        }
        /// <summary>
        /// Casting before comparing means a non-UserCreated argument throws InvalidCastException,
        /// while null gives 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((UserCreated) obj);
        public int CompareTo(object obj, IComparer comp)
        {
          // The cast runs before any null check, so the wrong type throws here rather than being
          // treated as unequal.
          UserCreated other = (UserCreated) obj;
          if (this != null)
            if (other != null)
              return this.userId.CompareTo(other.userId, comp);
            else
              return 1;
          else if (other != null)
            return -1;
          else
            return 0;
        }
        /// <summary>
        /// With a single field, the mixing term on the zero seed is 0. The hash is therefore
        /// -1640531527 plus the UserId's hash under comp, and equal UserIds give equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => this != null ? -1640531527 + (this.userId.GetHashCode(comp) + ((0 << 6) + (0 >> 2))) : 0;
        public override sealed int GetHashCode() => this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(UserCreated obj, IEqualityComparer comp)
        {
          if (this != null)
            if (obj != null)
              return this.userId.Equals(obj.userId, comp);
            else
              return false;
          else
            return !(obj != null);
        }
        public bool Equals(object obj, IEqualityComparer comp) => obj is UserCreated other && this.Equals(other, comp);
        public bool Equals(UserCreated obj)
        {
          if (this != null)
            return obj != null && this.userId.Equals(obj.userId);
          else
            return !(obj != null);
        }
        public override sealed bool Equals(object obj) => obj is UserCreated objB && this.Equals(objB);
    }
}
