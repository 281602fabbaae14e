/*
 * Describes how long a slice of the duty roster a view shows, as a unit (week or month) and a
 * length, and turns a date into the displayed Zeitraum. Three shared instances cover the standard
 * choices, and Create hands them back for matching input while other combinations get new objects.
 * Equality, hashing and ordering all go by Unit and Length only. The caption text is built from
 * resources on first use and then cached.
 */
using System;


namespace Jalbeno.Perso.EinsatzPlan
{
    using Framework.Guard;
    using Framework.Tools;
    using Properties;


    public class DutyRosterViewPeriod : IEquatable<DutyRosterViewPeriod>, IComparable<DutyRosterViewPeriod>
    {
        public static readonly DutyRosterViewPeriod OneWeek = new DutyRosterViewPeriod { Length = 1, Unit = DutyRosterViewPeriodUnit.Week };
        public static readonly DutyRosterViewPeriod FourWeeks = new DutyRosterViewPeriod { Length = 4, Unit = DutyRosterViewPeriodUnit.Week };
        public static readonly DutyRosterViewPeriod OneMonth = new DutyRosterViewPeriod { Length = 1, Unit = DutyRosterViewPeriodUnit.Month };

        /// <summary>
        /// Deferred so the caption is built only after the object initializer has set Length and
        /// Unit; if it were built in the constructor it would see the default values.
        /// </summary>
        private Lazy<string> m_caption;

        private DutyRosterViewPeriod()
        {
            m_caption = new Lazy<string>(BuildCaption);
        }

        /// <summary>
        /// Returns a fresh array on each call, so a caller changing it does not affect later
        /// callers.
        /// </summary>
        public static DutyRosterViewPeriod[] KnownPeriods => new[] { OneWeek, FourWeeks, OneMonth };


        /// <summary>
        /// Known combinations return the shared instances, so Create(4, Week) is reference-equal to
        /// FourWeeks; any other pair, such as 2 weeks, gets a new object.
        /// </summary>
        public static DutyRosterViewPeriod Create(byte length, DutyRosterViewPeriodUnit unit)
        {
            if(unit == DutyRosterViewPeriodUnit.Month && length == 1) return OneMonth;

            if(unit == DutyRosterViewPeriodUnit.Week)
            {
                if(length == 1) return OneWeek;
                if(length == 4) return FourWeeks;
            }

            return new DutyRosterViewPeriod { Length = length, Unit = unit };
        }

        public DutyRosterViewPeriodUnit Unit { get; private set; }

        public byte Length { get; private set; }

        public string Caption => m_caption.Value;

        /// <summary>
        /// Any unit other than Month is captioned as weeks.
        /// </summary>
        internal string BuildCaption()
        {
            if(Unit == DutyRosterViewPeriodUnit.Month) return BuildMonthBasedCaption(Length);

            return BuildWeekBasedCaption(Length);
        }

        /// <summary>
        /// Picks the singular resource for exactly 1 and the plural one otherwise, passing length
        /// as format argument {0}; BuildWeekBasedCaption below follows the same rule.
        /// </summary>
        internal string BuildMonthBasedCaption(byte length)
        {
            return string.Format(length == 1 ? Resources.DutyRosterViewPeriod_BuildMonthBasedCaption_SingularPhrase : Resources.DutyRosterViewPeriod_BuildMonthBasedCaption_PluralPhrase, length);
        }

        internal string BuildWeekBasedCaption(byte length)
        {
            return string.Format(length == 1 ? Resources.DutyRosterViewPeriod_BuildWeekBasedCaption_SingularPhrase : Resources.DutyRosterViewPeriod_BuildWeekBasedCaption_PluralPhrase, length);
        }

        /// <summary>
        /// Compares by value, so an instance with Length 4 and Unit Week counts as known even if it
        /// is not the FourWeeks object.
        /// </summary>
        public bool IsKnownPeriod => Equals(OneWeek) || Equals(FourWeeks) || Equals(OneMonth);


        public override bool Equals(object obj)
        {
            if(obj == null) return false;
            if(ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a derived type never equals this one.
            if(obj.GetType() != typeof(DutyRosterViewPeriod)) return false;
            return Equals((DutyRosterViewPeriod)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: Length 4 gives 1588, which is XORed with the unit's hash; equal values
                // always produce equal hashes, matching Equals.
                return (Length * 397) ^ Unit.GetHashCode();
            }
        }

        public static bool operator ==(DutyRosterViewPeriod left, DutyRosterViewPeriod right)
        {
            // The static object.Equals handles null on either side before reaching the overridden
            // Equals.
            return Equals(left, right);
        }

        public static bool operator !=(DutyRosterViewPeriod left, DutyRosterViewPeriod right)
        {
            return !Equals(left, right);
        }

        #region IComparable<DutyRosterViewPeriod> Members

        public int CompareTo(DutyRosterViewPeriod other)
        {
            if(other == null) return 1;
            // Orders by unit first, in enum order, and only then by length, so every period of one
            // unit sorts together; any instance sorts after null.
            if(Unit != other.Unit) return Unit.CompareTo(other.Unit);
            return Length.CompareTo(other.Length);
        }
        #endregion

        #region IEquatable<DutyRosterViewPeriod> Members

        public bool Equals(DutyRosterViewPeriod other)
        {
            if(other == null) return false;
            if(ReferenceEquals(this, other)) return true;
            return other.Length == Length && Equals(other.Unit, Unit);
        }

        #endregion

        public Zeitraum CalculatePeriod(DateTime dateTime)
        {
            if(Unit == DutyRosterViewPeriodUnit.Month) return CalculateMonthBasedPeriod(dateTime, Length);

            return CalculateWeekBasedPeriod(dateTime, Length);
        }

        /// <summary>
        /// The first bound is derived from the last Monday minus one day and the second from the
        /// next Sunday plus one day; only the second is pushed by length - 1 weeks, for example 21
        /// days for length 4.
        /// </summary>
        internal static Zeitraum CalculateWeekBasedPeriod(DateTime date, byte length)
        {
            // Offset to show in calendar
            var end = date.GetLastWeekday(DayOfWeek.Monday).AddDays(-1);
            var start = date.GetNextWeekday(DayOfWeek.Sunday).AddDays(1).AddDays(7 * (length - 1));

            return new Zeitraum(end, start);
        }

        internal static Zeitraum CalculateMonthBasedPeriod(DateTime date, byte length)
        {
            var startMonth = new YearMonth(date);
            // For length 3 and a January date, endMonth is March, so the period starts from
            // January's first day and ends from March's last day, each then moved by the weekday
            // rules below.
            var endMonth = startMonth.AddMonths(length - 1);

            var start = startMonth.FirstDay;
            // When monday is first day for start month, special code needed!
            if(start.DayOfWeek == DayOfWeek.Monday) start = start.AddDays(-1);
            else start = start.GetLastWeekday(DayOfWeek.Monday);

            var end = endMonth.LastDay;
            // When sunday is last day for end month, special code needed!
            if(end.DayOfWeek == DayOfWeek.Sunday) end = end.AddDays(1);
            else end = end.GetNextWeekday(DayOfWeek.Sunday);
            return new Zeitraum(start, end);
        }
    }
}
