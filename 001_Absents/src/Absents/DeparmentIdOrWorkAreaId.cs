/*
 * Models an identifier that is either a department id or a work area id, each wrapping one int, as
 * a closed two-case union. Callers build values through NewDepartmentId or NewWorkAreaId and test
 * the case with IsDepartmentId, IsWorkAreaId or Tag. Equality, hashing and ordering all follow one
 * rule: compare the case first, with DepartmentId as 0 and WorkAreaId as 1, and then the wrapped
 * int. That lets values serve as dictionary keys or be sorted. Each case keeps its int in a
 * readonly field, so a value never changes after construction and its hash stays stable.
 */
namespace Absents {
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  
  
  [CompilationMapping(SourceConstructFlags.SumType)]
  [Serializable()]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class DepartmentIdOrWorkAreaId : IEquatable<DepartmentIdOrWorkAreaId>, System.Collections.IStructuralEquatable, IComparable<DepartmentIdOrWorkAreaId>, IComparable, System.Collections.IStructuralComparable {
    
    [DebuggerNonUserCode()]
    internal DepartmentIdOrWorkAreaId() {
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DepartmentIdOrWorkAreaId NewDepartmentId(int item) {
      return new Absents.DepartmentIdOrWorkAreaId.DepartmentId(item);
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDepartmentId {
      [DebuggerNonUserCode()]
      get {
        return (this is Absents.DepartmentIdOrWorkAreaId.DepartmentId);
      }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DepartmentIdOrWorkAreaId NewWorkAreaId(int item) {
      return new Absents.DepartmentIdOrWorkAreaId.WorkAreaId(item);
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWorkAreaId {
      [DebuggerNonUserCode()]
      get {
        return (this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId);
      }
    }
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode()]
      get {
        if ((this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId)) {
          return 1;
        }
        else {
          return 0;
        }
      }
    }
    
    [CompilerGenerated()]
    [DebuggerNonUserCode()]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Absents.DepartmentIdOrWorkAreaId, string>>(new PrintfFormat<FSharpFunc<Absents.DepartmentIdOrWorkAreaId, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// Formats through F# %A structured printing, so the output names the case together with its
    /// item.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Absents.DepartmentIdOrWorkAreaId, string>>(new PrintfFormat<FSharpFunc<Absents.DepartmentIdOrWorkAreaId, string>, Unit, string, string, Absents.DepartmentIdOrWorkAreaId>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by case first, then by item. When the cases differ it returns thisTag - otherTag, so
    /// every DepartmentId sorts before every WorkAreaId. For example, DepartmentId 100 against
    /// WorkAreaId 1 gives 0 - 1 = -1, even though 100 &gt; 1. A null argument sorts before any
    /// value, so x.CompareTo(null) returns 1.
    /// </summary>
    public int CompareTo(Absents.DepartmentIdOrWorkAreaId obj) {
      if ((this != null)) {
        if ((obj != null)) {
          int thisTag = ((this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          int otherTag = ((obj is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          if ((thisTag == otherTag)) {
            // The tags are equal here, so casting obj to the same case as this cannot fail.
            if ((this is Absents.DepartmentIdOrWorkAreaId.DepartmentId)) {
              Absents.DepartmentIdOrWorkAreaId.DepartmentId left = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(this));
              Absents.DepartmentIdOrWorkAreaId.DepartmentId right = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(obj));
              int leftItem = left.item;
              int rightItem = right.item;
              // This yields only -1, 0 or 1 instead of leftItem - rightItem. The subtraction could
              // overflow, e.g. int.MinValue - 1, and flip the sign.
              return (((leftItem > rightItem) ? 1 : 0) - ((leftItem < rightItem) ? 1 : 0));
            }
            else {
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId left = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(this));
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId right = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(obj));
              int leftItem = left.item;
              int rightItem = right.item;
              return (((leftItem > rightItem) ? 1 : 0) - ((leftItem < rightItem) ? 1 : 0));
            }
          }
          else {
            // Tags are only 0 or 1, so this difference is -1 or 1 and cannot overflow.
            return (thisTag - otherTag);
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((obj != null)) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }
    
    /// <summary>
    /// Casts obj directly, so an argument of any other type throws InvalidCastException instead of
    /// returning a result. A null argument passes the cast and reaches the null branch of the typed
    /// overload, which returns 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo(((Absents.DepartmentIdOrWorkAreaId)(obj)));
    }
    
    /// <summary>
    /// Gives the same ordering as CompareTo(DepartmentIdOrWorkAreaId). comp is never consulted,
    /// because the items are plain ints and are compared directly. The cast throws
    /// InvalidCastException for an obj that is not this union.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      Absents.DepartmentIdOrWorkAreaId other = ((Absents.DepartmentIdOrWorkAreaId)(obj));
      if ((this != null)) {
        if ((other != null)) {
          int thisTag = ((this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          int otherTag = ((other is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          if ((thisTag == otherTag)) {
            if ((this is Absents.DepartmentIdOrWorkAreaId.DepartmentId)) {
              Absents.DepartmentIdOrWorkAreaId.DepartmentId left = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(this));
              Absents.DepartmentIdOrWorkAreaId.DepartmentId right = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(other));
              int leftItem = left.item;
              int rightItem = right.item;
              return (((leftItem > rightItem) ? 1 : 0) - ((leftItem < rightItem) ? 1 : 0));
            }
            else {
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId left = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(this));
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId right = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(other));
              int leftItem = left.item;
              int rightItem = right.item;
              return (((leftItem > rightItem) ? 1 : 0) - ((leftItem < rightItem) ? 1 : 0));
            }
          }
          else {
            return (thisTag - otherTag);
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((other != null)) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }
    
    /// <summary>
    /// comp is not used. The hash depends only on the case and the item, which keeps it consistent
    /// with Equals: equal values share both and so always share a hash.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      if ((this != null)) {
        int hash = 0;
        if ((this is Absents.DepartmentIdOrWorkAreaId.DepartmentId)) {
          Absents.DepartmentIdOrWorkAreaId.DepartmentId department = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(this));
          hash = 0;
          // The hash is -1640531527 + item + (seed * 64 + seed / 4), with seed 0 for DepartmentId and
          // 1 for WorkAreaId (1 * 64 + 1 / 4 = 64). DepartmentId 5 gives -1640531522 and
          // WorkAreaId 5 gives -1640531458. DepartmentId 69 also gives -1640531458, so two cases
          // can share a hash. Equals still tells them apart by tag.
          hash = ((-1640531527 + department.item) + (((hash * 64) + (hash / 4))));
          return hash;
        }
        else {
          Absents.DepartmentIdOrWorkAreaId.WorkAreaId workArea = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(this));
          hash = 1;
          // Seed 1 marks the WorkAreaId case. The formula is the same one used in the DepartmentId
          // branch.
          hash = ((-1640531527 + workArea.item) + (((hash * 64) + (hash / 4))));
          return hash;
        }
      }
      else {
        return 0;
      }
    }
    
    /// <summary>
    /// Sealed so that neither case can override hashing and drift away from Equals.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Applies the same rule as Equals(DepartmentIdOrWorkAreaId). It uses as, so an obj of another
    /// type or null yields false instead of throwing. comp is not consulted.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      if ((this != null)) {
        Absents.DepartmentIdOrWorkAreaId other = obj as Absents.DepartmentIdOrWorkAreaId;
        if ((other != null)) {
          int thisTag = ((this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          int otherTag = ((other is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          if ((thisTag == otherTag)) {
            if ((this is Absents.DepartmentIdOrWorkAreaId.DepartmentId)) {
              Absents.DepartmentIdOrWorkAreaId.DepartmentId left = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(this));
              Absents.DepartmentIdOrWorkAreaId.DepartmentId right = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(other));
              return (left.item == right.item);
            }
            else {
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId left = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(this));
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId right = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(other));
              return (left.item == right.item);
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return (obj == null);
      }
    }
    
    /// <summary>
    /// Two values are equal only when both case and item match, so DepartmentId 5 and WorkAreaId 5
    /// are not equal. A null obj gives false.
    /// </summary>
    public bool Equals(Absents.DepartmentIdOrWorkAreaId obj) {
      if ((this != null)) {
        if ((obj != null)) {
          int thisTag = ((this is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          int otherTag = ((obj is Absents.DepartmentIdOrWorkAreaId.WorkAreaId) ? 1 : 0);
          if ((thisTag == otherTag)) {
            if ((this is Absents.DepartmentIdOrWorkAreaId.DepartmentId)) {
              Absents.DepartmentIdOrWorkAreaId.DepartmentId left = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(this));
              Absents.DepartmentIdOrWorkAreaId.DepartmentId right = ((Absents.DepartmentIdOrWorkAreaId.DepartmentId)(obj));
              return (left.item == right.item);
            }
            else {
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId left = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(this));
              Absents.DepartmentIdOrWorkAreaId.WorkAreaId right = ((Absents.DepartmentIdOrWorkAreaId.WorkAreaId)(obj));
              return (left.item == right.item);
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return (obj == null);
      }
    }
    
    /// <summary>
    /// Uses as, so null or an object of any other type returns false without reaching the typed
    /// Equals.
    /// </summary>
    public sealed override bool Equals(object obj) {
      Absents.DepartmentIdOrWorkAreaId other = (obj as Absents.DepartmentIdOrWorkAreaId);
      if ((other != null)) {
        return this.Equals(other);
      }
      else {
        return false;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [Serializable()]
    [CompilerGenerated()]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Absents.DepartmentIdOrWorkAreaId.DepartmentIdDebugTypeProxy))]
    public class DepartmentId : Absents.DepartmentIdOrWorkAreaId {
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item;
      
      [DebuggerNonUserCode()]
      internal DepartmentId(int item) {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode()]
      public int Item {
        [DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [Serializable()]
    [CompilerGenerated()]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Absents.DepartmentIdOrWorkAreaId.WorkAreaIdDebugTypeProxy))]
    public class WorkAreaId : Absents.DepartmentIdOrWorkAreaId {
      
      /// <summary>
      /// Readonly, like DepartmentId.item, so equality and hash results for a WorkAreaId never
      /// change over its lifetime.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item;
      
      [DebuggerNonUserCode()]
      internal WorkAreaId(int item) {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode()]
      public int Item {
        [DebuggerNonUserCode()]
        get {
          return this.item;
        }
      }
    }
    
    [CompilerGenerated()]
    internal sealed class DepartmentIdDebugTypeProxy {
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Absents.DepartmentIdOrWorkAreaId.DepartmentId _obj;
      
      [DebuggerNonUserCode()]
      public DepartmentIdDebugTypeProxy(Absents.DepartmentIdOrWorkAreaId.DepartmentId obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode()]
      public int Item {
        [DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }
    
    [CompilerGenerated()]
    internal sealed class WorkAreaIdDebugTypeProxy {
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Absents.DepartmentIdOrWorkAreaId.WorkAreaId _obj;
      
      [DebuggerNonUserCode()]
      public WorkAreaIdDebugTypeProxy(Absents.DepartmentIdOrWorkAreaId.WorkAreaId obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode()]
      public int Item {
        [DebuggerNonUserCode()]
        get {
          return this._obj.item;
        }
      }
    }
  }
}
