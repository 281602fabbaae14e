/*
 * Models a value that holds either a person identifier or a user identifier, as an abstract base
 * with one nested subclass per case. NewPersonId and NewUserId build the cases. Tag is 0 for a
 * person and 1 for a user, and it drives equality, hashing and ordering: each of these compares
 * tags first and only then delegates to the wrapped identifier of the matching case. Inside the
 * class the nested names PersonId and UserId shadow the outer identifier types, which is why those
 * types carry the Absents prefix.
 */
using Microsoft.FSharp.Core;

namespace Absents;

/// <summary>
/// Union type representing either a person (PersonId) or a user (UserId).
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.RequireQualifiedAccess]
[System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
public abstract class UserOrPersonId : System.IEquatable<UserOrPersonId>, System.Collections.IStructuralEquatable, System.IComparable<UserOrPersonId>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Internal, so no type outside this assembly can derive from the base.
    /// </summary>
    internal UserOrPersonId() {
    }

    public static UserOrPersonId NewPersonId(Absents.PersonId item) {
        return new PersonId(item);
    }

    public bool IsPersonId {
        get { return this is PersonId; }
    }

    public static UserOrPersonId NewUserId(Absents.UserId item) {
        return new UserId(item);
    }

    public bool IsUserId {
        get { return this is UserId; }
    }

    public int Tag {
        // Any instance that is not a UserId counts as tag 0, the person case.
        get { return this is UserId ? 1 : 0; }
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserOrPersonId, string>>(
            new PrintfFormat<FSharpFunc<UserOrPersonId, string>, Unit, string, string, UserOrPersonId>("%+A")).Invoke(this);
    }

    public int CompareTo(UserOrPersonId obj) {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj) {
        return CompareTo((UserOrPersonId)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp) {
        return CompareTo((UserOrPersonId)obj, comp);
    }

    private int CompareTo(UserOrPersonId other, System.Collections.IComparer comp) {
        if (other is null) {
            return 1;
        }
        int thisTag = Tag;
        int otherTag = other.Tag;
        if (thisTag != otherTag) {
            // Different cases order by tag, so every person identifier sorts before every user
            // identifier, whatever the wrapped values.
            return thisTag - otherTag;
        }
        // The tags match at this point, so casting other to the same case cannot fail.
        if (this is PersonId person) {
            return person.item.CompareTo(((PersonId)other).item, comp);
        }
        return ((UserId)this).item.CompareTo(((UserId)other).item, comp);
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp) {
        int tag = Tag;
        int itemHash = this is PersonId person
            ? person.item.GetHashCode(comp)
            : ((UserId)this).item.GetHashCode(comp);
        // Mixes the tag into the item hash and then adds a fixed offset. A user case adds (1 << 6)
        // + (1 >> 2) = 64 to its item's hash, and a person case adds 0.
        return -1640531527 + (itemHash + ((tag << 6) + (tag >> 2)));
    }

    public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(UserOrPersonId obj, System.Collections.IEqualityComparer comp) {
        // Differing tags mean different cases, so a person and a user are never equal, whatever
        // they wrap.
        if (obj is null || Tag != obj.Tag) {
            return false;
        }
        if (this is PersonId person) {
            return person.item.Equals(((PersonId)obj).item, comp);
        }
        return ((UserId)this).item.Equals(((UserId)obj).item, comp);
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        UserOrPersonId other = obj as UserOrPersonId;
        if (other != null) {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(UserOrPersonId obj) {
        if (obj is null || Tag != obj.Tag) {
            return false;
        }
        if (this is PersonId person) {
            // Unlike the comparer overload, this path uses the wrapped identifier's own Equals.
            return person.item.Equals(((PersonId)obj).item);
        }
        return ((UserId)this).item.Equals(((UserId)obj).item);
    }

    public sealed override bool Equals(object obj) {
        UserOrPersonId other = obj as UserOrPersonId;
        if (other != null) {
            return Equals(other);
        }
        return false;
    }

    [System.Serializable]
    public class PersonId : UserOrPersonId {
        internal readonly Absents.PersonId item;

        internal PersonId(Absents.PersonId item) {
            this.item = item;
        }

        public Absents.PersonId Item {
            get { return item; }
        }
    }

    [System.Serializable]
    public class UserId : UserOrPersonId {
        internal readonly Absents.UserId item;

        internal UserId(Absents.UserId item) {
            this.item = item;
        }

        public Absents.UserId Item {
            get { return item; }
        }
    }
}
