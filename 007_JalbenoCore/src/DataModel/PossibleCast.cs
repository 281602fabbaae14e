namespace Jalbeno.Core.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataClasses.Plan;
    using Jalbeno.Framework.Guard;
    using System.ComponentModel.DataAnnotations;
    using Jalbeno.DataClasses;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Tools;

    public partial class PossibleCast : ICast
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PossibleCast"/> class.
        /// </summary>
        /// <param name="cast">The cast.</param>
        public PossibleCast([NotNull] ts_DataCast cast)
            : this(cast.Activity, cast)
        {
        }

        /// <summary>
        /// Gets the activity.
        /// </summary>
        /// <value>
        /// The activity.
        /// </value>
        [NotNull]
        public ts_DataActivity Activity { get; }

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        [NotNull]
        public ts_DataRole Role { get; }

        /// <summary>
        /// Gets the person.
        /// </summary>
        /// <value>
        /// The person.
        /// </value>
        [NotNull]
        public ts_DataPerson Person { get; }

        /// <summary>
        /// Gets the cast id.
        /// </summary>
        /// <value>
        /// The cast id.
        /// </value>
        public int CastId
        {
            get
            {
                // Zero stands for "no cast record": a possible cast taken only from the basic cast
                // has no cast id yet.
                return this.Cast != null ? this.Cast.CastId : 0;
            }
        }

        /// <summary>
        /// Gets the period of the possible cast.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public Zeitraum Period
        {
            get
            {
                // With a cast record the cast's own period wins; without one the whole activity
                // period is used.
                if (this.Cast != null)
                {
                    return this.Cast.Period;
                }

                return this.Activity.Period;
            }
        }

        /// <summary>
        /// Gets the period with offsets.
        /// </summary>
        /// <value>
        /// The period with offsets.
        /// </value>
        public Zeitraum PeriodWithOffsets
        {
            get
            {
                // Without a cast record there are no offsets, so the plain activity period stands
                // in for the period with offsets.
                if (this.Cast != null)
                {
                    return this.Cast.PeriodWithOffsets;
                }

                return this.Activity.Period;
            }
        }

        /// <summary>
        /// Gets the effective start mask time minutes of the possible cast.
        /// </summary>
        /// <value>
        /// The effective start mask time minutes.
        /// </value>
        public int? StartMaskTimeMinutes
        {
            get
            {
                // Null means no mask time applies; a possible cast from the basic cast never has
                // one.
                return this.Cast == null ? null : this.Cast.StartMaskTimeMinutes;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the possible cast is canceled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is canceled; otherwise, <c>false</c>.
        /// </value>
        public bool IsCanceled
        {
            get
            {
                // A possible cast without a cast record is never canceled and never a cover.
                return this.Cast != null && this.Cast.IsCanceled;
            }
        }

        public bool IsCover
        {
            get { return this.Cast != null && this.Cast.IsCover; }
        }

        /// <summary>
        /// Gets the cast status of the possible cast.
        /// </summary>
        /// <value>
        /// The cast status.
        /// </value>
        [CanBeNull]
        public ts_DataCastStatus CastStatus
        {
            get
            {
                // Null when there is no cast record, so callers must check before reading the
                // status.
                if (this.Cast != null)
                {
                    return this.Cast.CastStatus;
                }

                return null;
            }
        }


        /// <summary>
        /// Gets the cast.
        /// </summary>
        /// <value>
        /// The cast.
        /// </value>
        [CanBeNull]
        public ts_DataCast Cast { get; set; }

        /// <summary>
        /// Gets the print internal effective.
        /// </summary>
        /// <value>
        /// The print internal effective.
        /// </value>
        public ts_CastPrint PrintInternalEffective
        {
            get
            {
                // The role's print setting is the fallback when no cast record exists.
                if (this.Cast != null)
                {
                    return this.Cast.PrintInternalEffective;
                }

                return this.Role.Print;
            }
        }



        /// <summary>
        /// Gets the contract.
        /// </summary>
        /// <value>
        /// The contract.
        /// </value>
        [CanBeNull]
        public ts_DataContract Contract { get { return this.Cast?.Contract; } }

        public int CastOrderIndex { get; }

        /// <summary>
        /// Only people whose ids are in comparisonIds are returned, whichever comparison type is
        /// used.
        /// </summary>
        private static IList<ICast> GetPossibleCast(ts_DataActivity activity, CastComparisionType compType, Dictionary<int, List<ts_DataBasicCast>> basicCastDict, HashSet<int> comparisonIds, bool withSecretCast, Zeitraum? castTimePeriod = null)
        {
            switch (compType)
            {
                case CastComparisionType.Cast:
                    return AddByCast(activity, comparisonIds, withSecretCast, castTimePeriod).ToList();
                case CastComparisionType.BasicCast:
                    return AddByBasicCast(activity, basicCastDict, withSecretCast, comparisonIds, false).ToList();
                // Combined adds the basic cast only for internal activity types, and only for
                // slots not already filled by an active cast.
                case CastComparisionType.Combined:
                    IEnumerable<ICast> tmpList = AddByCast(activity, comparisonIds, withSecretCast, castTimePeriod);
                    if (activity.ActivityType.IsInternal)
                    {
                        // Union removes duplicates by the equality of ICast, so a person found
                        // both ways should appear once if equality says so.
                        tmpList = tmpList.Union(AddByBasicCast(activity, basicCastDict, withSecretCast, comparisonIds, true));
                    }
                    return tmpList.ToList();
                default:
                    // Any comparison type not handled above fails here rather than returning an
                    // empty list.
                    throw new InvalidEnumArgumentException();
            }
        }

        private static IEnumerable<ICast> AddByCast(ts_DataActivity activity, HashSet<int> comparisonIds, bool withSecretCast, Zeitraum? castTimePeriod)
        {
            // A cast is kept only if its person is compared, it overlaps the optional time window,
            // it is not secret (unless secrets are wanted) and it is not canceled.
            return activity.Cast.Where(c => comparisonIds.Contains(c.PersonId) && (castTimePeriod == null || GetTimePeriod(c.PeriodWithOffsets).OverlapsWith(castTimePeriod.Value, PeriodComparisonType.Overlaps)) && (!c.IsSecret || withSecretCast) && !c.IsCanceled);
        }

        private static Zeitraum GetTimePeriod(Zeitraum period)
        {
            // Times are moved onto a shared base date so that casts from different days can be
            // compared by time of day alone.
            var startDate = ts_DateTime.BaseDatePeriod.Start.AddTime(period.Start);
            // The end is pushed forward by NumDays - 1 days, so a period that spans 3 days ends 2
            // days after the base date.
            var endDate = ts_DateTime.BaseDatePeriod.Start.AddTime(period.End).AddDays(period.NumDays - 1);
            return new Zeitraum(startDate, endDate);
        }

        private static IEnumerable<ICast> AddByBasicCast(ts_DataActivity activity, Dictionary<int, List<ts_DataBasicCast>> basicCastDict, bool withSecretCast, HashSet<int> comparisionIds, bool notIfInCast)
        {
            // With no role groups on the activity type no basic cast can match, so the result is
            // empty.
            if (activity.ActivityType.RoleGroups.RoleGroupDictionary.Count == 0)
            {
                return new List<PossibleCast>(0);
            }

            IEnumerable<PossibleCast> retList = Enumerable.Empty<PossibleCast>();

            foreach (var prod in activity.Production.ProductionParts)
            {
                // Production parts with no entry in the dictionary add nothing.
                if (basicCastDict.TryGetValue(prod.ChildProductionId, out var bcList))
                {
                    // Each filter is lazy: the final Where/Select run only when the caller lists
                    // the result.
                    retList = retList.Union(
                        bcList.Where(bc => bc.Period.ContainsDate(activity.Date2))
                            .Where(bc => activity.ActivityType.RoleGroups.RoleGroupDictionary.ContainsKey(bc.Role.RoleTypeId))
                            .Where(bc => !bc.IsSecret || withSecretCast)
                            .Where(
                                bc => !notIfInCast
                                      || !activity.Cast.Any(
                                          n => n.RoleId == bc.RoleId && bc.GroupPosition == n.CastOrderIndex && !n.IsCanceled))
                            .Where(p => comparisionIds.Contains(p.PersonId))
                            .Select(p => new PossibleCast(activity, p.Role, p.Person, p.GroupPosition)));
                }
            }

            return retList;
        }
    }
}
