using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Timers;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Data
{
    /// <summary>
    /// Klasse zur Verwendung von Datumszeiträumen.
    /// </summary>
    public struct DateOnlyPeriod : IComparable<DateOnlyPeriod>, IComparable, IFormattable
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod Klasse.
        /// </summary>
        /// <param name="start">Wert für das Basedatum.</param>
        /// <param name="end">Wert für enddate.</param>
        /// <param name="caption">Wert für caption.</param>
        public DateOnlyPeriod(DateOnly start, DateOnly end, string? caption = null)
        {
            // Both bounds are assigned before the check, but the throw leaves no instance behind,
            // so every constructed period has Start <= End; Start == End is a one-day period.
            Start = start;
            End = end;
            if (start > end)
            {
                throw new ArgumentException($"{start}<{end}");
            }
            Caption = caption;
        }

        /// <summary>
        /// Period of nullable bounds as the models store them: a missing start or end leaves that side open.
        /// </summary>
        public DateOnlyPeriod(DateOnly? start, DateOnly? end)
            : this(start ?? DateOnly.MinValue, end ?? DateOnly.MaxValue)
        {
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod Klasse.
        /// </summary>
        /// <param name="period">Wert für period.</param>
        public DateOnlyPeriod(DateOnlyPeriodBase period)
            : this(period.StartDate, period.EndDate)
        {
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod Klasse.
        /// </summary>
        /// <param name="start">Wert für start.</param>
        /// <param name="end">Wert für end.</param>
        /// <param name="orderStartEnd">Wert für orderStartEnd.</param>
        public DateOnlyPeriod(DateOnly start, DateOnly end, bool orderStartEnd)
            : this((start > end) && orderStartEnd ? end : start, (start > end) && orderStartEnd ? start : end)
        {
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod Klasse für einen Zeitraum, der aus einem Anfangsdatum (<see cref="DateOnly"/>) und einer anzugebenden Anzahl an Tagen (<see cref="System.Int32"/> wert) besteht.
        /// </summary>
        /// <param name="start">Wert für start.</param>
        /// <param name="daysCount">Wert für daysCount.</param>
        public DateOnlyPeriod(DateOnly start, int daysCount)
        {
            // Zero or negative counts throw; a count of 1 yields a single day, e.g. start 5.8.
            // with 3 days ends on 7.8.
            if (daysCount <= 0)
                throw new ArgumentException($"Die Anzahl der Tage muss mindestens 1 sein! ({daysCount})");

            Start = start;
            // End is inclusive, hence the minus one; AddDays throws if the end would pass
            // DateOnly.MaxValue.
            End = start.AddDays(daysCount - 1);
            Caption = null;
        }
        #endregion // Constructors

        #region Factory Methods

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="datePeriod">Wert für datePeriod (<see cref="Zeitraum"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodFromDateTimePeriod(Zeitraum datePeriod)
        {
            // FromDateTime drops the time of day, so an exclusive end at midnight of the next day
            // becomes an extra included day here.
            return new DateOnlyPeriod(DateOnly.FromDateTime(datePeriod.Start), DateOnly.FromDateTime(datePeriod.End));
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="start">Wert für start (<see cref="DateOnly"/>)</param>
        /// <param name="end">Wert für end (<see cref="DateOnly"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodOrToday(DateOnly? start, DateOnly? end)
        {
            // A missing bound defaults to today, and reversed bounds are swapped instead of
            // throwing, e.g. (null, yesterday) gives yesterday-today.
            return new DateOnlyPeriod(start ?? DateOnly.FromDateTime(DateTime.Today), end ?? DateOnly.FromDateTime(DateTime.Today), true);
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="datePeriod">Wert für datePeriod (<see cref="Zeitraum"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodFromDateTimePeriod(Zeitraum? datePeriod)
        {
            // A null input yields default, which IsEmpty reports as empty (both bounds
            // DateOnly.MinValue).
            if (datePeriod != null)
            {
                return new DateOnlyPeriod(DateOnly.FromDateTime(datePeriod.Value.Start), DateOnly.FromDateTime(datePeriod.Value.End));
            }
            return default(DateOnlyPeriod);
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="start">Wert für start (<see cref="DateTime"/>)</param>
        /// <param name="end">Wert für end (<see cref="DateTime"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodFromDateTime(DateTime start, DateTime end)
        {
            return new DateOnlyPeriod(DateOnly.FromDateTime(start), DateOnly.FromDateTime(end));
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="start">Wert für start (<see cref="DateTime"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodFromDateTime(DateTime start)
        {
            return new DateOnlyPeriod(DateOnly.FromDateTime(start), DateOnly.FromDateTime(start));
        }

        /// <summary>
        /// Initialisiert eine Instanz der DateOnlyPeriod-Klasse.
        /// </summary>
        /// <param name="start">Wert für start (<see cref="DateTime"/>)</param>
        /// <param name="end">Wert für end (<see cref="DateTime"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>
        public static DateOnlyPeriod GetDatePeriodFromDateTime(DateTime? start, DateTime? end)
        {
            // A missing bound becomes DateOnly.MinValue; a missing end with a present start
            // therefore throws, because end would come before start.
            return new DateOnlyPeriod(start != null ? DateOnlyFromDate((DateTime)start) : DateOnly.MinValue, end != null ? DateOnlyFromDate((DateTime)end) : DateOnly.MinValue);
        }

        /// <summary>
        /// Gibt die DateOnly aus einer DateTime zurück.
        /// </summary>
        /// <param name="datetime">Wert für datetime (<see cref="DateTime"/>)</param>
        /// <returns><see cref="DateOnly"/></returns>
        private static DateOnly DateOnlyFromDate(DateTime datetime)
        {
            return new DateOnly(datetime.Year, datetime.Month, datetime.Day);
        }
        #endregion // Factory Methods

        #region Properties

        /// <summary>
        /// Gets the DateOnly-Instanz. mit dem Basedatum <see cref="DateOnly"/>
        /// </summary>
        public DateOnly Start { get; }

        /// <summary>
        /// Rückgabeschlüssel für die DateOnly-Instanz. mit dem Enddatum <see cref="DateOnly"/>
        /// </summary>
        public DateOnly End { get; }

        /// <summary>
        /// Datumsüberschrift
        /// </summary>
        public string? Caption { get; set; }

        /// <summary>
        /// Allgemeiner Datumzeitraum mit den Basedaten
        /// Start: <see cref="DateOnly.MinValue"/>,
        /// Ende: <see cref="DateOnly.MaxValue"/>
        ///  <see cref="DateOnly"/>
        /// </summary>
        public static DateOnlyPeriod BaseDatePeriod
        {
            // Start MinValue and End MaxValue mark an unbounded period; ToString prints it as
            // "Unbekannt" and IsBaseOrEmpty treats it as base.
            get { return new DateOnlyPeriod(DateOnly.MinValue, DateOnly.MaxValue); }
        }

        /// <summary>
        /// Gets die Gesammtanzahl der tage
        /// </summary>
        public int TotalDays
        { get { return End.ToDateTime(TimeOnly.MinValue).Subtract(Start.ToDateTime(TimeOnly.MinValue)).Days + 1; } }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Rückgabeschlüssel der Tage aus den Beiden <see cref="DateOnly"/>
        /// </summary>
        /// <returns>Rückgabeschlüssel (<see cref="IEnumerable{DateOnly}"/>)</returns>
        public IEnumerable<DateOnly> GetDays()
        {
            // A period open at either end yields no days at all, so the loop cannot run up to
            // MaxValue, where AddDays would throw.
            if (Start != DateOnly.MinValue && End != DateOnly.MaxValue)
                for (DateOnly day = Start; day <= End; day = day.AddDays(1))
                    yield return day;
        }

        /// <summary>
        /// Überprüft den <see cref="DateOnly">Datumszeitraum</see> auf Überschneidung der <see cref="DateOnly"/>
        /// </summary>
        /// <param name="period">datePeriod</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool OverlapsWith(DateOnlyPeriod period)
        {
            // Inclusive on both ends: periods sharing only one day count as overlapping.
            return Start <= period.End && End >= period.Start;
        }
        /// <summary>
        /// Überprüft den <see cref="DateOnly">Datumszeitraum</see> auf Überschneidung der <see cref="DateOnly"/>
        /// </summary>
        /// <param name="dateTimePeriod">dateTimePeriod</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool OverlapsWith(Zeitraum dateTimePeriod)
        {
            // The Zeitraum is compared as half-open, with this period's end moved to midnight of
            // the following day, so a Zeitraum ending exactly at Start does not overlap.
            if (Start.ToDateTime(TimeOnly.MinValue) < dateTimePeriod.End)
            {
                return dateTimePeriod.Start - End.ToDateTime(TimeOnly.MinValue) < TimeSpan.FromDays(1);
            }
            return false;
        }

        /// <summary>
        /// Gibt den überschneidung des <see cref="DateOnly">Datumszeitraum</see> 
        /// <para>wenn keine überscheinung gibt gib NULL zurück.</para>
        /// </summary>
        /// <param name="datePeriod">datePeriod</param>
        /// <para>Rückgabeschlüssel (<see cref="DateOnlyPeriod?"/>)</para>
        public DateOnlyPeriod? GetOverlappingPeriod(DateOnlyPeriod datePeriod)
        {
            // The overlap is the later start and the earlier end; if these cross, the periods are
            // disjoint and null is returned.
            DateOnly overlapStartDate = Start;
            DateOnly overlapEndDate = End;
            if (datePeriod.Start > overlapStartDate) overlapStartDate = datePeriod.Start;
            if (datePeriod.End < overlapEndDate) overlapEndDate = datePeriod.End;
            if (overlapEndDate < overlapStartDate)
                return null;
            else
                return new DateOnlyPeriod(overlapStartDate, overlapEndDate);
        }
        /// <summary>
        /// Gibt den überschneidung des <see cref="DateOnly">Datumszeitraum</see> 
        /// <para>wenn keine überscheinung gibt gib NULL zurück.</para>
        /// </summary>
        /// <param name="dateTimePeriod">dateTimePeriod</param>
        /// <para>Rückgabeschlüssel (<see cref="Zeitraum?"/>)</para>
        public Zeitraum? GetOverlappingPeriod(Zeitraum dateTimePeriod)
        {
            DateTime overlapStartDate = Start.ToDateTime(TimeOnly.MinValue);
            // End is extended to midnight after the last day (DateTimePeriod) so the whole final day
            // can intersect with time ranges.
            DateTime overlapEndDate = DateTimePeriod().End;
            if (dateTimePeriod.Start > overlapStartDate) overlapStartDate = dateTimePeriod.Start;
            if (dateTimePeriod.End < overlapEndDate) overlapEndDate = dateTimePeriod.End;
            if (overlapEndDate < overlapStartDate)
                return null;
            else
                return new Zeitraum(overlapStartDate, overlapEndDate);
        }

        /// <summary> 
        /// Überprüft ob der Datumszeitraum einen anderen Datumszeitraum vollständig beinhaltet.
        /// </summary> 
        /// <param name="datePeriod">Der Datumszeitraum</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool ContainsPeriod(DateOnlyPeriod datePeriod)
        {
            return Start <= datePeriod.Start && End >= datePeriod.End;
        }

        /// <summary> 
        /// Ermittelt, ob der Datumszeitraum den angegebenen Datumszeitraum vollständig enthält.
        /// </summary> 
        /// <param name="dateTimePeriod">Der Datumszeitraum</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool ContainsPeriod(Zeitraum dateTimePeriod)
        {
            // End is compared as midnight after the last day, so a Zeitraum ending at that
            // midnight still counts as contained.
            return Start.ToDateTime(TimeOnly.MinValue) <= dateTimePeriod.Start && dateTimePeriod.End - End.ToDateTime(TimeOnly.MinValue) <= TimeSpan.FromDays(1);
        }

        /// <summary> 
        /// Ermittelt, ob die übergebene Datumsangabe innehalb des Datumszeitraum ist.
        /// </summary> 
        /// <param name="date">Datumsangabe (<see cref="DateOnly"/>)</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool ContainsDate(DateOnly date)
        {
            return Start <= date && End >= date;
        }

        /// <summary> 
        /// Ermittelt, ob die übergebene Datumsangabe innehalb des Datumszeitraum ist.
        /// </summary> 
        /// <param name="date">Datumsangabe (<see cref="DateOnly"/>)</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool ContainsDate(DateOnly? date)
        {
            if (date == null)
            {
                return false;
            }
            return ContainsDate((DateOnly)date);
        }

        /// <summary> 
        /// Ermittelt, ob die übergebene Datumsangabe innehalb des Datumszeitraum ist.
        /// </summary> 
        /// <param name="dateTime">Datumsangabe (<see cref="DateTime"/>)</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool ContainsDate(DateTime dateTime)
        {
            // The upper bound is inclusive at midnight after End, so exactly that midnight is
            // reported as contained.
            return Start.ToDateTime(TimeOnly.MinValue) <= dateTime && dateTime - End.ToDateTime(TimeOnly.MinValue) <= TimeSpan.FromDays(1);
        }

        /// <summary> 
        /// Ermittelt die anzahl der wochentage aus dem Datumszeitraum <see cref="Start"/>/<see cref="End"/>
        /// </summary> 
        /// <returns><see cref="Dictionary{DayOfWeek,int}"/></returns>
        public Dictionary<DayOfWeek, int> GetWeekdays()
        {
            // Zaehler ermittlung der wochentage
            int week = 0;

            // vollständige wochen zählen
            DateTime firstMonday = Start.ToDateTime(TimeOnly.MinValue).GetNextWeekday(DayOfWeek.Monday); // der erste Montag nach StartDate (5.8. -> 8.8.)

            // der letzte Sonntag vor EndDate (5.8. -> 3.8.)
            DateTime lastSonndag = End.ToDateTime(TimeOnly.MinValue).GetLastWeekday(DayOfWeek.Sunday);

            // vollständige wochen zählen
            if (firstMonday < lastSonndag) // zeitraum zwischen den oberen datum
            {
                // Counts whole Monday-to-Sunday weeks between the two boundaries; each weekday
                // starts from this count, and the partial weeks at both ends are added afterwards.
                week = (lastSonndag.Subtract(firstMonday).Days + 1) / 7;
            }

            // Zaehler ermittlung setzten
            Dictionary<DayOfWeek, int> counter =
            Enum.GetValues(typeof(DayOfWeek)).OfType<DayOfWeek>().ToDictionary(n => n, n2 => week);

            // Ohne vollständige Woche werden die Tage direkt gezählt.
            if (firstMonday > lastSonndag)
            {
                for (DateOnly day = Start; day <= End; day = day.AddDays(1)) counter[day.DayOfWeek]++;
                return counter;
            }

            // Tage vor firstMonday
            int days = firstMonday.Subtract(Start.ToDateTime(TimeOnly.MinValue)).Days;
            // Days before the first Monday are counted backwards from Sunday, so 2 leftover days
            // add one Saturday and one Sunday.
            if (days > 0) counter[DayOfWeek.Sunday]++; // sonntag
            if (days > 1) counter[DayOfWeek.Saturday]++; // samstag
            if (days > 2) counter[DayOfWeek.Friday]++; // freitag
            if (days > 3) counter[DayOfWeek.Thursday]++; // donnerstag
            if (days > 4) counter[DayOfWeek.Wednesday]++; // mittwoch
            if (days > 5) counter[DayOfWeek.Tuesday]++; // dienstag
            if (days > 6) counter[DayOfWeek.Monday]++; // montag

            // Tage nach lastSonndag
            int tage = End.ToDateTime(TimeOnly.MinValue).Subtract(lastSonndag).Days;
            // Days after the last Sunday are counted forwards from Monday, so 3 leftover days add
            // Monday, Tuesday and Wednesday.
            if (tage > 0) counter[DayOfWeek.Monday]++;
            if (tage > 1) counter[DayOfWeek.Tuesday]++;
            if (tage > 2) counter[DayOfWeek.Wednesday]++;
            if (tage > 3) counter[DayOfWeek.Thursday]++;
            if (tage > 4) counter[DayOfWeek.Friday]++;
            if (tage > 5) counter[DayOfWeek.Saturday]++;
            if (tage > 6) counter[DayOfWeek.Sunday]++;

            return counter;
        }



        /// <summary> 
        /// Rückgabeschlüssel der Schriftlichen Datumsdarstellung
        /// </summary> 
        /// <param name="format">Wert für format.</param>
        /// <param name="formatProvider">Wert für formatProvider.</param>
        /// <returns>Ergebnis (<see cref="string"/>)</returns>
        public string ToString(string? format, IFormatProvider? formatProvider)
        {
            // Format and provider are ignored; output always uses the default rules below and the
            // current culture.
            return ToString();
        }

        /// <summary> 
        /// Rückgabeschlüssel der Schriftlichen Datumsdarstellung
        /// </summary> 
        /// <returns>Ergebnis (<see cref="string"/>)</returns>
        public override string ToString()
        {
            return ToString(null);
        }


        public string ToString(string? format, Dictionary<string, string>? words = null)
        {
            // A non-empty caption overrides every computed text.
            if (!string.IsNullOrEmpty(this.Caption))
            {
                return Caption;
            }
            // fall unendlich
            if (End == DateOnly.MaxValue && Start == DateOnly.MinValue)
            {
                string wort;
                // The optional words dictionary can replace the "unknown" text only; all other
                // texts stay German.
                if (words != null && words.TryGetValue("unknown", out wort))
                {
                    return wort;
                }
                return "Unbekannt";
            }

            // wenn kein format übergeben wurde -> datum
            if (string.IsNullOrEmpty(format)) format = "d";

            // wenn start nicht definiert
            if (Start == DateOnly.MinValue)
            {
                return $"bis {End.ToString(format)}";
            }

            // wenn ende nicht definiert
            if (End == DateOnly.MaxValue)
            {
                return $"ab {Start.ToString(format)}";
            }

            // wenn start und ende gleich sind
            if (Start == End)
            {
                return Start.ToString(format);
            }

            // wenn start und ende derselbe monat sind
            if (Start.Year == End.Year && Start.Day == 1 && Start.Month == End.Month && End.Day == DateTime.DaysInMonth(End.Year, End.Month))
            {
                return Start.ToString("MMMM yyyy");
            }

            // wenn start und ende dasselbe jahr sind
            if (Start.Day == 1 && Start.Month == 1 && End.Day == 31 && End.Month == 12 && Start.Year == End.Year)
            {
                return Start.ToString("yyyy");
            }
            // A Monday-to-Sunday period is printed as a calendar week, e.g. "KW 1/2025".
            if (Start.DayOfWeek == DayOfWeek.Monday && Start.AddDays(6) == End)
            {
                int week = Start.ToDateTime(TimeOnly.MinValue).GetKWfromDate();
                int year = Start.Year;
                // Week 1 starting in December belongs to the next year, so the year is raised to
                // match the week.
                if (week == 1)
                {
                    if (Start.Month == 12)
                    {
                        year++;
                    }
                }
                return $"KW {week}/{year}";
            }
            return Start.ToString(format) + "-" + End.ToString(format);
        }

        /// <summary> 
        /// Überprüft ob das angegebene Datum identisch ist
        /// </summary> 
        /// <param name="obj">zu überprüfende Wert</param>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            DateOnlyPeriod periodTemp;
            if (obj is DateOnlyPeriod)
            {
                periodTemp = (DateOnlyPeriod)obj;
            }
            else
            {
                return false;
            }
            if (!this.Start.Equals(periodTemp.Start))
            {
                return false;
            }
            if (!this.End.Equals(periodTemp.End))
            {
                return false;
            }
            return true;
        }

        /// <summary> 
        /// Gibt die eindeutige Zahlenkennung dieses Datum-Objekts zurück.
        /// </summary> 
        /// <returns>Ergebnis (<see cref="int"/>)</returns>
        public override int GetHashCode()
        {
            // Only Start and End are hashed, consistent with Equals, which ignores Caption.
            return (this.Start.GetHashCode() << 16) | this.End.GetHashCode();
        }

        /// <summary> 
        /// Vergleicht den aktuellen Datumszeitraum mit dem Datumszeitraum
        /// </summary>
        public int CompareTo(DateOnlyPeriod other)
        {
            // overgesstellt startDate
            if (this.Start < other.Start)
            {
                return -1;
            }
            else if (this.Start > other.Start)
            {
                return 1;
            }
            // vorangestellt endDate
            else if (this.End < other.End)
            {
                return -1;
            }
            else if (this.End > other.End)
            {
                return 1;
            }
            return 0;
        }

        /// <summary> 
        /// Vergleicht ob die Angegebenen Werte Identisch oder nicht Identisch sind
        /// </summary> 
        public static bool operator ==(DateOnlyPeriod d1, DateOnlyPeriod d2)
        {
            return d1.Equals(d2);
        }

        /// <summary>
        /// Equality compares Start and End only; periods with different captions are equal.
        /// </summary>
        public static bool operator !=(DateOnlyPeriod d1, DateOnlyPeriod d2)
        {
            return !d1.Equals(d2);
        }

        /// <summary> 
        /// Vergleicht den aktuellen Datumszeitraum mit dem angegebenen <see cref="DateOnlyPeriod"/>.
        /// </summary>
        public int CompareTo(object? obj)
        {
            if (obj is DateOnlyPeriod)
            {
                DateOnlyPeriod other = (DateOnlyPeriod)obj;
                return CompareTo(other);
            }

            // Any non-period object, including null, compares as equal.
            return 0;
        }

        /// <summary> 
        /// Gibt an, ob eine angegebene <see cref="DateOnlyPeriod"/> langer ist.
        /// </summary> 
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public static bool operator >(DateOnlyPeriod lhs, DateOnlyPeriod rhs)
        {
            // The relational operators compare only TotalDays, so two different periods of equal
            // length are neither < nor > each other, while == is false.
            return lhs.TotalDays > rhs.TotalDays;
        }
        /// <summary> 
        /// Gibt an, ob eine angegebene <see cref="DateOnlyPeriod"/> kürzer ist.
        /// </summary> 
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public static bool operator <(DateOnlyPeriod lhs, DateOnlyPeriod rhs)
        {
            return lhs.TotalDays < rhs.TotalDays;
        }
        /// <summary> 
        /// Gibt an, ob eine angegebene <see cref="DateOnlyPeriod"/> langer oder identisch ist.
        /// </summary> 
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public static bool operator >=(DateOnlyPeriod lhs, DateOnlyPeriod rhs)
        {
            return lhs.TotalDays >= rhs.TotalDays;
        }
        /// <summary> 
        /// Gibt an, ob eine angegebene <see cref="DateOnlyPeriod"/> kürzer oder identisch ist.
        /// </summary> 
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public static bool operator <=(DateOnlyPeriod lhs, DateOnlyPeriod rhs)
        {
            return lhs.TotalDays <= rhs.TotalDays;
        }

        #region  zusatz

        /// <summary> 
        /// Ermittelt, ob das angegebene Datum vor dem Wert in der Eigenschaft <see cref="Start"/> bzw. 
        /// nach dem Wert in der Eigenschaft <see cref="End"/> liegt. In diesem Fall wird der Datumszeitraum um das angegebene Datum erweitert.
        /// </summary> 
        /// <param name="date">Datumsangabe (<see cref="DateOnly"/>)</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>	
        public DateOnlyPeriod ExtendTo(DateOnly date)
        {
            if (date < this.Start)
            {
                // Only one side can move because date is either before Start or after End; a date
                // already inside returns the period unchanged.
                return new DateOnlyPeriod(date, this.End);
            }
            else if (date > this.End)
            {
                return new DateOnlyPeriod(this.Start, date);
            }
            return this;
        }




        /// <summary>
        /// Gibt zurück ob dieses Datum Leer ist
        /// </summary>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool IsEmpty
        {
            // True only for the default value, where both bounds are DateOnly.MinValue; a real
            // one-day period on MinValue is also reported as empty.
            get { return this == default(DateOnlyPeriod); }
        }

        /// <summary>
        /// Gibt zurück ob dieses Datum Leer oder mit Systemschalter ist
        /// </summary>
        /// <returns>Ergebnis (<see cref="bool"/>)</returns>
        public bool IsBaseOrEmpty
        {
            get { return (this == default(DateOnlyPeriod)) || (Start == DateOnly.MinValue && End == DateOnly.MaxValue); }
        }

        /// <summary> 
        /// Gibt den erweiterten Zeitraum der beiden Daten zurück
        /// </summary> 
        /// <param name="zeitraum">Datumszeitraum</param>
        /// <returns>Ergebnis (<see cref="DateOnlyPeriod"/>)</returns>   
        public DateOnlyPeriod Expand(DateOnlyPeriod zeitraum)
        {
            // Empty periods are skipped so that the default value does not pull Start back to
            // MinValue.
            if (this.IsEmpty)
                return zeitraum;
            if (zeitraum.IsEmpty)
                return this;
            return new DateOnlyPeriod(this.Start < zeitraum.Start ? this.Start : zeitraum.Start, this.End > zeitraum.End ? this.End : zeitraum.End);
        }

        #endregion // zusatz

        public Zeitraum ToDate_DateTimePeriod()
        {
            // End is taken as midnight of the last day, so the last day itself is not covered;
            // DateTimePeriod below covers it.
            return new Zeitraum(this.Start.ToDateTime(TimeOnly.MinValue), this.End.ToDateTime(TimeOnly.MinValue));
        }


        public Zeitraum DateTimePeriod()
        {
            // End is exclusive midnight after the last day, so 1.8.-3.8. becomes 1.8. 00:00 to
            // 4.8. 00:00.
            return new Zeitraum(Start.ToDateTime(TimeOnly.MinValue), End == DateOnly.MaxValue ? DateTime.MaxValue : this.End.AddDays(1).ToDateTime(TimeOnly.MinValue));
        }

        #endregion // Methods

    }
}
