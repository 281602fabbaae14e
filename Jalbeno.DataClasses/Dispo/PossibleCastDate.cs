/*
 * Wraps a person and an activity as a read-only appointment. Times, place, category, status and
 * colours come from the activity, while the key joins both ids, so the same activity shows once
 * for each person.
 */
using System;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An activity a person could be cast in (through a role of the basic cast) but is not; Description names the role.</summary>
    public class PossibleCastDate : IAppointment
    {
        public PossibleCastDate(ts_DataPerson person, ts_DataActivity activity, string description)
        {
            Person = person;
            Activity = activity;
            Description = description;
        }

        public ts_DataPerson Person { get; }
        public ts_DataActivity Activity { get; }
        public string Description { get; }

        #region IAppointment (the activity's appointment, described by the role)
        public DateTime Start => Activity.Start;
        public DateTime End => Activity.End;
        public Zeitraum Period => Activity.Period;
        public string AppointmentSubject => Activity.Title;
        public string Location => ((IAppointment)Activity).Location;
        public string Category => ((IAppointment)Activity).Category;
        public eAppStatus AppStatus => ((IAppointment)Activity).AppStatus;
        /// <summary>
        /// Example: person 7 and activity 42 give PossibleCast7_42.
        /// </summary>
        public string Key => "PossibleCast" + Person.PersonId + "_" + Activity.ActivityId;
        public BackAndForeColor Colors => ((IAppointment)Activity).Colors;
        public bool Highlight => false;
        public bool AllDay => false;
        public System.Drawing.Image AppointmentImage => null;
        /// <summary>
        /// Add and remove do nothing, so no change notice is ever raised.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        /// <summary>
        /// Ignores the format and the provider and returns ToString: the start in short date and
        /// time form, then the title.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => ToString();
        public override string ToString() => $"{Start:g} {AppointmentSubject}";
        #endregion
    }
}
