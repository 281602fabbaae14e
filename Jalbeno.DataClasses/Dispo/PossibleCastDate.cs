using System;
using System.ComponentModel;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity a person could play through a standing (basic) cast but is not cast in; shown as the activity's
    /// appointment. Exports leave it out by its type.
    /// </summary>
    public class PossibleCastDate : IAppointment
    {
        public PossibleCastDate(ts_DataActivity activity, Personal.ts_DataPerson person = null)
        {
            Activity = activity;
            Person = person;
        }

        public ts_DataActivity Activity { get; }

        /// <summary>The person who could play.</summary>
        public Personal.ts_DataPerson Person { get; }

        private IAppointment Appointment => Activity;

        public DateTime Start => Appointment.Start;
        public DateTime End => Appointment.End;
        public Zeitraum Period => Appointment.Period;
        public string AppointmentSubject => Appointment.AppointmentSubject;
        public string Description => Appointment.Description;
        public string Location => Appointment.Location;
        public string Category => Appointment.Category;
        public eAppStatus AppStatus => Appointment.AppStatus;
        public string Key => "Possible" + Appointment.Key;
        public BackAndForeColor Colors => Appointment.Colors;
        public bool Highlight => false;
        public bool AllDay => Appointment.AllDay;
        public System.Drawing.Image AppointmentImage => null;

        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public string ToString(string format, IFormatProvider formatProvider) => Appointment.ToString(format, formatProvider);

        public override string ToString() => Activity.ToString();
    }
}
