#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;

#endregion

namespace Jalbeno.Core
{
  /// <summary>
  /// A class for structuring week day behavior.
  /// </summary>
  /// <remarks>
  /// The corresponding <see cref="T:System.DayOfWeek"/> is structured with a structure used for comparison.
  /// </remarks>
  /// <example>
  /// In more ways than one culture's first day of week is different from Sunday:
  /// In Western Asia Sunday is often the first day of the week, in Iran it's Saturday. Islamic countries often see Friday
  /// as the first day of the week, in Israel it should be considered Sunday. <see cref="GetComparer(CultureInfo)" />
  /// </example>
  /// <example>
  /// When creating a <see cref="DayOfWeek" /> array, e.g., for the correct set up of the select options in a GUI,
  /// using the right comparer in the sort algorithm is essential. Do not simply call: <code>Array.Sort(a)</code> use
  /// <see cref="GetComparer(CultureInfo)" />.
  /// </example>
  public class WeekDay : IFormattable, IComparable<WeekDay>, IComparable
  {
    /// <summary>
    /// The <see cref="DayOfWeek" />.
    /// </summary>
    public DayOfWeek DayOfWeek { get; }

    /// <summary>
    /// The constructor is private, so only the seven static instances below exist, and reference
    /// equality matches day equality.
    /// </summary>
    private WeekDay(DayOfWeek dayOfWeek)
    {
      DayOfWeek = dayOfWeek;
    }

    /// <summary>Returns the <see cref="DayOfWeek" /> using the <see cref="DateTime.DayOfWeek" /> property for the given
    /// <see cref="DateTime" />.</summary>
    /// <param name="date">The <see cref="DateTime" />.</param>
    /// <returns>The <see cref="DayOfWeek" />.</returns>
    public static WeekDay ForDate(DateTime date)
    {
      // Maps the date's day onto one of the shared instances, so no new WeekDay is ever created.
      return ForDayOfWeek(date.DayOfWeek);
    }

    /// <summary>Returns the respective <see cref="WeekDay" /> structure.</summary>
    /// <param name="dayOfWeek">The <see cref="DayOfWeek" />.</param>
    /// <returns>The respective <see cref="WeekDay" /> structure.</returns>
    /// <exception cref="T:Jalbeno.DataClasses.UnexpectedEnumValueException">Unexpected enum value.</exception>
    public static WeekDay ForDayOfWeek(DayOfWeek dayOfWeek)
    {
      switch (dayOfWeek)
      {
        case DayOfWeek.Sunday:
          return Sunday;
        case DayOfWeek.Monday:
          return Monday;
        case DayOfWeek.Tuesday:
          return Tuesday;
        case DayOfWeek.Wednesday:
          return Wednesday;
        case DayOfWeek.Thursday:
          return Thursday;
        case DayOfWeek.Friday:
          return Friday;
        case DayOfWeek.Saturday:
          return Saturday;
        default:
          // Reached only for values outside the seven defined DayOfWeek members, such as a cast
          // integer like (DayOfWeek)9.
          throw UnexpectedEnumValueException.Build(dayOfWeek);
      }
    }

    /// <summary>
    /// Returns all enum's member sorted by the default <see cref="DefaultDayOfWeekComparer" /> which considers <see cref="CultureInfo" />.
    /// </summary>
    /// <remarks>First day of week in <see cref="DateTimeFormatInfo" /> might imply <see cref="DayOfWeek.Saturday" /> or <see cref="DayOfWeek.Sunday" />.</remarks>
    public static WeekDay[] AllDays()
    {
      // The starting order does not matter, because the sort below fully reorders the array by the
      // default comparer.
      WeekDay[] a = [Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday];
      // The order follows the culture that was current when the type was initialized. With a
      // Sunday-first culture the result is Sunday, Monday, …, Saturday.
      Array.Sort(a, DefaultDayOfWeekComparer);
      return a;
    }

    /// <summary>The Monday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Monday = new WeekDay(DayOfWeek.Monday);

    /// <summary>The Tuesday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Tuesday = new WeekDay(DayOfWeek.Tuesday);

    /// <summary>The Wednesday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Wednesday = new WeekDay(DayOfWeek.Wednesday);

    /// <summary>The Thursday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Thursday = new WeekDay(DayOfWeek.Thursday);

    /// <summary>The Friday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Friday = new WeekDay(DayOfWeek.Friday);

    /// <summary>The Saturday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Saturday = new WeekDay(DayOfWeek.Saturday);

    /// <summary>The Sunday <see cref="WeekDay" />.</summary>
    public static readonly WeekDay Sunday = new WeekDay(DayOfWeek.Sunday);

    /// <summary>The default and predefined <see cref="DayOfWeek" /> comparer.</summary>
    /// <remarks>
    /// Considers the first day of week of the culture that is current at initialization.
    /// It is used for sorting the <see cref="M:Jalbeno.Core.WeekDay.AllDays" /> array.
    /// </remarks>
    public static System.Collections.Generic.Comparer<WeekDay> DefaultDayOfWeekComparer { get; } =
      new DayOfWeekRelationalComparer(CultureInfo.CurrentCulture);

    /// <summary>
    /// The <see cref="DefaultDayOfWeekComparer" /> implementation.
    /// </summary>
    private sealed class DayOfWeekRelationalComparer : Comparer<WeekDay>
    {
      /// <summary>
      /// The culture info.
      /// </summary>
      private readonly CultureInfo m_cultureInfo;

      /// <summary>
      /// Initializes a new instance of the <see cref="DayOfWeekRelationalComparer" /> class.
      /// </summary>
      /// <param name="cultureInfo">The culture info.</param>
      public DayOfWeekRelationalComparer(CultureInfo cultureInfo)
      {
        // The culture is stored once, so later changes to the thread's culture do not change this
        // comparer's order.
        m_cultureInfo = cultureInfo;
      }

      /// <summary>
      /// Compares two <see cref="WeekDay"/> structures.
      /// </summary>
      /// <param name="x">The first one.</param>
      /// <param name="y">The second one.</param>
      /// <returns>
      /// An integer indicating the order – cf. <see cref="CompareTo(WeekDay)"/>.
      /// </returns>
      public override int Compare(WeekDay x, WeekDay y)
      {
        // Null sorts before any day, and two nulls compare equal, which lets Compare handle null
        // on either side.
        if (ReferenceEquals(x, y))
        {
          return 0;
        }

        if (y == null)
        {
          return 1;
        }

        if (x == null)
        {
          return -1;
        }

        // Returns the zero-based position of the day within the culture's week.
        int GetDayOfWeekForCulture(CultureInfo cultureInfo, WeekDay weekDay)
        {
          // This is the day's offset from the culture's first day. The +7 keeps the left side
          // non-negative, because C# % returns a negative result for a negative left operand.
          // Example: Sunday in a Monday-first culture gives (0 - 1 + 7) % 7 = 6, so Sunday is
          // last. Monday in a Sunday-first culture gives (1 - 0 + 7) % 7 = 1.
          var a = ((int)weekDay.DayOfWeek - (int)cultureInfo.DateTimeFormat.FirstDayOfWeek + 7) % 7;
          return a;
        }

        var result = GetDayOfWeekForCulture(m_cultureInfo, x).CompareTo(GetDayOfWeekForCulture(m_cultureInfo, y));
        return result;
      }
    }

    /// <inheritdoc />
    public override string ToString()
    {
      return ToString(null, null);
    }

    /// <summary>
    /// Converts the numeric value of this instance to its equivalent string representation using the specified format and culture-specific format information.
    /// </summary>
    /// <param name="format">
    /// A format string.
    /// N and n stand for <see cref="DateTimeFormatInfo.DayNames" />, as also implied for <see langword="null"/>.
    /// A and a stand for <see cref="DateTimeFormatInfo.AbbreviatedDayNames" />,
    /// S and s for <see cref="DateTimeFormatInfo.ShortestDayNames" />.
    /// </param>
    /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
    /// <returns>
    /// The string representation of the value of this instance as specified by <paramref name="format" /> and <paramref name="formatProvider" />.
    /// </returns>
    public string ToString([CanBeNull]string format, [CanBeNull]IFormatProvider formatProvider)
    {
      // A DateTimeFormatInfo, a CultureInfo or any provider supplying a DateTimeFormatInfo is used.
      // A null or unsupported provider falls back to the current culture's format.
      var dateTimeFormatInfo = DateTimeFormatInfo.GetInstance(formatProvider);
      switch (format)
      {
        case "N":
        case "n":
        // The default branch covers a null format and any unrecognized format, so both give the
        // full day name.
        default:
          return dateTimeFormatInfo.GetDayName(DayOfWeek);
        case "A":
        case "a":
          return dateTimeFormatInfo.GetAbbreviatedDayName(DayOfWeek);
        case "S":
        case "s":
          return dateTimeFormatInfo.GetShortestDayName(DayOfWeek);
      }
    }

    /// <summary>
    /// The name of this <see cref="DayOfWeek" />, according to the current culture.
    /// </summary>
    public string Name => CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DayOfWeek);

    /// <summary>
    /// The abbreviation of this <see cref="DayOfWeek" />, according to the current culture.
    /// </summary>
    public string Abbreviation => CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(DayOfWeek);

    /// <summary>
    /// The shortest name of this <see cref="DayOfWeek" />, according to the current culture.
    /// </summary>
    public string ShortestName => CultureInfo.CurrentCulture.DateTimeFormat.GetShortestDayName(DayOfWeek);

    /// <summary>Returns a culture specific day of week comparer.</summary>
    /// <param name="cultureInfo">
    /// The <see cref="CultureInfo" /> to take into account.
    /// If <see langword="null" /> the <see cref="DefaultDayOfWeekComparer" /> is returned.
    /// </param>
    /// <returns>A new instance of <see cref="Comparer{WeekDay}" />.</returns>
    /// <example>
    /// In more ways than one culture's first day of week is different from Sunday:
    /// In Western Asia Sunday is often the first day of the week, in Iran it's Saturday. Islamic countries often see Friday
    /// as the first day of the week, in Israel it should be considered Sunday.
    /// </example>
    public static Comparer<WeekDay> GetComparer([CanBeNull]CultureInfo cultureInfo)
    {
      // A null culture returns the shared default instance rather than a new comparer.
      return cultureInfo == null ? DefaultDayOfWeekComparer : new DayOfWeekRelationalComparer(cultureInfo);
    }

    protected bool Equals(WeekDay other)
    {
      // The caller must pass a non-null other. Equals(object) checks this before calling here.
      return DayOfWeek == other.DayOfWeek;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      // An exact type match is required, so an instance of a derived type never equals a WeekDay.
      if (obj.GetType() != GetType())
      {
        return false;
      }

      return Equals((WeekDay)obj);
    }

    /// <summary>
    /// The hash is the enum value, 0 to 6. Equal days always share a hash.
    /// </summary>
    public override int GetHashCode()
    {
      return (int)DayOfWeek;
    }

    public int CompareTo(WeekDay other)
    {
      if (ReferenceEquals(this, other))
      {
        return 0;
      }

      if (other == null)
      {
        return 1;
      }

      // The order comes from the culture's week, not from the enum's numeric order. Under a
      // Monday-first culture, Sunday compares greater than Saturday.
      return DefaultDayOfWeekComparer.Compare(this, other);
    }

    public int CompareTo(object obj)
    {
      if (obj == null)
      {
        return 1;
      }

      if (ReferenceEquals(this, obj))
      {
        return 0;
      }

      // A non-null value of any other type throws instead of returning an ordering.
      if (!(obj is WeekDay))
      {
        throw new ArgumentException("Object must be of type WeekDay");
      }

      return CompareTo((WeekDay)obj);
    }

    /// <summary>
    /// These operators go through the comparer, so null operands are allowed and null counts as
    /// less than any day.
    /// </summary>
    public static bool operator <(WeekDay left, WeekDay right)
    {
      return DefaultDayOfWeekComparer.Compare(left, right) < 0;
    }

    public static bool operator >(WeekDay left, WeekDay right)
    {
      return DefaultDayOfWeekComparer.Compare(left, right) > 0;
    }

    public static bool operator <=(WeekDay left, WeekDay right)
    {
      return DefaultDayOfWeekComparer.Compare(left, right) <= 0;
    }

    public static bool operator >=(WeekDay left, WeekDay right)
    {
      return DefaultDayOfWeekComparer.Compare(left, right) >= 0;
    }
  }
}
