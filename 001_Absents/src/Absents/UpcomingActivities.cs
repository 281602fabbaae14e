/*
 * Immutable value pairing a DateOnly start point with an ActivityTypeCategory, used as a
 * QueryEntitiesSpecification<Activity>. Equality, hashing and ordering look only at these two
 * fields, so two instances built from the same date and category are interchangeable as dictionary
 * keys or in sorted sets. Ordering compares the date first and uses the category only to break
 * ties. ToString prints the value through the F# %+A formatter, which lists each field by name.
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
    public sealed class UpcomingActivities : QueryEntitiesSpecification<Activity>, IEquatable<UpcomingActivities>, IStructuralEquatable, IComparable<UpcomingActivities>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Both backing fields are readonly and set only in the constructor, so the hash code and
        /// the sort position of an instance cannot change after it is built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DateOnly since;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ActivityTypeCategory activityTypeCategory;
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateOnly Since => this.since;
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ActivityTypeCategory ActivityTypeCategory => this.activityTypeCategory;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UpcomingActivities))]
        public UpcomingActivities(DateOnly since, ActivityTypeCategory activityTypeCategory)
        {
          this.since = since;
          this.activityTypeCategory = activityTypeCategory;
        }
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UpcomingActivities, string>>(new PrintfFormat<FSharpFunc<UpcomingActivities, string>, Unit, string, string, UpcomingActivities>("%+A")).Invoke(this);
        public int CompareTo(UpcomingActivities obj)
        {
          // When obj is null, this instance compares greater and the method returns 1.
          if (this != null)
            if (obj != null)
            {
              // The date decides first: an earlier since sorts before a later one whatever the
              // categories are, and the code reaches the category only on equal dates.
              int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateOnly>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.since, obj.since);
              if (num < 0)
                return num;
              if (num > 0)
                return num;
              ActivityTypeCategory current = this.activityTypeCategory;
              ActivityTypeCategory other = obj.activityTypeCategory;
              // Turns the category order into -1, 0 or 1 using two comparisons instead of
              // subtracting the raw values, so it cannot overflow. For example, current 3 and
              // other 1 give 1 - 0 = 1.
              return ((int) current > (int) other ? 1 : 0) - ((int) current < (int) other ? 1 : 0);
            }
            else
              return 1;
          else if (obj != null)
            return -1;
          else
            return 0;
        }
        /// <summary>
        /// The cast runs first, so an argument of another type throws InvalidCastException instead
        /// of returning a result. A null argument passes the cast and gives 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((UpcomingActivities) obj);
        public int CompareTo(object obj, IComparer comp)
        {
          UpcomingActivities upcomingActivities = (UpcomingActivities) obj;
          if (this != null)
            if ((UpcomingActivities) obj != null)
            {
              // Same order as the typed CompareTo, except that dates go through the caller's comp
              // instead of the F# generic comparer.
              int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateOnly>(comp, this.since, upcomingActivities.since);
              if (num < 0)
                return num;
              if (num > 0)
                return num;
              ActivityTypeCategory current = this.activityTypeCategory;
              ActivityTypeCategory other = upcomingActivities.activityTypeCategory;
              return ((int) current > (int) other ? 1 : 0) - ((int) current < (int) other ? 1 : 0);
            }
            else
              return 1;
          else if ((UpcomingActivities) obj != null)
            return -1;
          else
            return 0;
        }
        public int GetHashCode(IEqualityComparer comp)
        {
          if (this != null)
          {
            int hash = 0;
            short category = (short) (int) this.activityTypeCategory;
            // The category is cut to 16 bits and copied into both halves of the int before mixing.
            // With the hash starting at 0 and category 2, this gives -1640531527 + 131074 =
            // -1640400453.
            hash = -1640531527 + (((ushort) category | category << 16) + ((hash << 6) + (hash >> 2)));
            // The previous hash is spread by (h<<6)+(h>>2) and added to the date's hash from comp,
            // so the result depends on both fields. Equal values still hash alike, because the
            // category and the date are each combined in the same fixed order.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateOnly>(comp, this.since) + ((hash << 6) + (hash >> 2)));
            return hash;
          }
          else
            return 0;
        }
        /// <summary>
        /// The parameterless hash passes the F# generic equality comparer to the comparer-taking
        /// overload.
        /// </summary>
        public override sealed int GetHashCode() => this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(UpcomingActivities obj, IEqualityComparer comp)
        {
          if (this != null)
            if (obj != null)
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateOnly>(comp, this.since, obj.since) && this.activityTypeCategory == obj.activityTypeCategory;
            else
              return false;
          else
            return !(obj != null);
        }
        /// <summary>
        /// Any object that is not an UpcomingActivities, null included, gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is UpcomingActivities other && this.Equals(other, comp);
        public bool Equals(UpcomingActivities obj)
        {
          if (this != null)
            return obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateOnly>(this.since, obj.since) && this.activityTypeCategory == obj.activityTypeCategory;
          else
            return !(obj != null);
        }
        public override sealed bool Equals(object obj) => obj is UpcomingActivities objB && this.Equals(objB);
    }
}
