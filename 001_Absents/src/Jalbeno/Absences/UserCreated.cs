/*
 * Holds one user id as an immutable value whose equality, ordering and hashing all defer to that
 * id, so two instances with equal ids are equal, hash alike and compare as 0. The overloads
 * without a comparer use F#'s generic comparer or equality comparer, or call the id's own Equals.
 * ToString prints the value with F#'s "%+A" formatting.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences
{
    [Serializable]
    public sealed class UserCreated : IEquatable<UserCreated>, IStructuralEquatable, IComparable<UserCreated>, IComparable, IStructuralComparable
    {
        internal global::Absents.UserId userId;

        public global::Absents.UserId UserId
        {
            get { return userId; }
        }

        public UserCreated(global::Absents.UserId userId)
        {
            this.userId = userId;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserCreated, string>>(
                new PrintfFormat<FSharpFunc<UserCreated, string>, Unit, string, string, UserCreated>("%+A")).Invoke(this);
        }

        public int CompareTo(UserCreated obj)
        {
            if (obj != null)
            {
                IComparer comparer = LanguagePrimitives.GenericComparer;
                return userId.CompareTo(obj.userId, comparer);
            }
            // A null argument gives 1, so any instance sorts after null.
            return 1;
        }

        public int CompareTo(object obj)
        {
            // The cast throws if obj is another type; null passes through and gets 1.
            return CompareTo((UserCreated)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // As in the other overload, a non-UserCreated argument makes the cast throw instead of
            // returning a result.
            UserCreated other = (UserCreated)obj;
            if (other != null)
            {
                return userId.CompareTo(other.userId, comp);
            }
            return 1;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Because hash starts at 0, both shift terms are 0, so the result is the id's hash
            // plus -1640531527. For example, an id hash of 10 gives -1640531517.
            hash = -1640531527 + (userId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(UserCreated obj, IEqualityComparer comp)
        {
            if (obj != null)
            {
                return userId.Equals(obj.userId, comp);
            }
            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Using as means another type or null gives false rather than throwing, unlike
            // CompareTo.
            UserCreated other = obj as UserCreated;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(UserCreated obj)
        {
            if (obj != null)
            {
                return userId.Equals(obj.userId);
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            UserCreated other = obj as UserCreated;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
