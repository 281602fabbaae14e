using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A person's service in an activity as an artistic roster shows it: the person's casts in the activity, or none
    /// for a possible cast (a date the person could be cast on). One per person and activity.
    /// </summary>
    public class CastShift : IShift
    {
        public CastShift(ts_DataPerson person, ts_DataActivity activity)
        {
            Person = person;
            Activity = activity;
        }

        public ts_DataPerson Person { get; }
        public ts_DataActivity Activity { get; }
        public List<ts_DataCast> Casts { get; set; } = new List<ts_DataCast>();
        public string Description { get; set; }
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
        /// <summary>The breaks within the service; null when none are known.</summary>
        public List<ts_DataDutyRoster.BreakData> Breaks { get; set; }

        /// <summary>A date the person could be cast on, without a cast.</summary>
        public bool IsPossibleCast => Casts.Count == 0;
        /// <summary>All the person's casts in the activity are cancelled.</summary>
        public bool IsCanceled => Casts.Count > 0 && Casts.All(n => n.IsCanceled);

        /// <summary>From the first cast's start to the last cast's end; the activity's times for a possible cast.</summary>
        public Zeitraum? Period => Activity == null ? null
            : Casts.Count > 0 ? new Zeitraum(Casts.Min(n => n.Start), Casts.Max(n => n.End)) : new Zeitraum(Activity.Start, Activity.End);
        public DateTime? Start => Period?.Start;
        public DateTime? End => Period?.End;
        public int WorkingMinutes => Period is { } p ? (int)(p.End - p.Start).TotalMinutes : 0;

        public override bool Equals(object obj) => obj is CastShift other && Equals(other.Person, Person) && Equals(other.Activity, Activity);
        public override int GetHashCode() => HashCode.Combine(Person, Activity);
        public override string ToString() => $"{Person} {Activity}";

        // A service as a shift of the day (the artistic rosters list them with the shifts): it has the activity's times
        // and no slot, type or account; its note is its description.
        Zeitraum? IShift.Period { get => Period; set => throw new NotSupportedException("A service takes its times from the activity."); }
        string IShift.Note { get => Description; set => Description = value; }
        Interfaces.IAbsentStatus IShift.AbsentShift => null;
        string IShift.DisplayString => ToString();
        ts_DataTimeAccount IShift.TimeAccount => null;
        ts_DataAZTypen IShift.ShiftType => null;
        bool IShift.IsWorkingTime => Period.HasValue;
        ts_Schicht IShift.Shift => default;
    }
}
