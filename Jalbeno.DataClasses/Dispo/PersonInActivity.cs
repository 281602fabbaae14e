/*
 * Presents a person's casts in one activity as a single calendar appointment. Start, end, period
 * and key come from the first cast, while subject, location, category and colours come from that
 * cast's activity. The description joins the distinct non-empty role names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A person's part in one activity as an appointment: the person's casts there with the same period (roles joined).</summary>
    public class PersonInActivity : IAppointment
    {
        public PersonInActivity(List<ts_DataCast> castedList) { CastedList = castedList; }

        /// <summary>The casts, at least one, all of one activity and period.</summary>
        public List<ts_DataCast> CastedList { get; }
        /// <summary>
        /// Every member reading First needs a non-empty list.
        /// </summary>
        private ts_DataCast First => CastedList[0];
        private ts_DataActivity Activity => First.Activity;

        public DateTime Start => First.Start;
        public DateTime End => First.End;
        public Zeitraum Period => First.Period;
        public string AppointmentSubject => Activity?.Title;
        /// <summary>The roles played, separated by ", ".</summary>
        public string Description => string.Join(", ", CastedList.Select(n => n.Role?.ToString()).Where(n => !string.IsNullOrEmpty(n)).Distinct());
        public string Location => ((IAppointment)Activity)?.Location;
        public string Category => ((IAppointment)Activity)?.Category;
        /// <summary>
        /// Cancelled only when every cast is cancelled: with one cancelled and one active cast, the
        /// activity's own status applies, or Normal without an activity.
        /// </summary>
        public eAppStatus AppStatus => CastedList.All(n => n.IsCanceled) ? eAppStatus.Storniert : ((IAppointment)Activity)?.AppStatus ?? eAppStatus.Normal;
        /// <summary>
        /// The key follows the first cast's id, so it changes if the list's order changes.
        /// </summary>
        public string Key => "Cast" + First.CastId;
        public BackAndForeColor Colors => ((IAppointment)Activity)?.Colors ?? new BackAndForeColor();
        public bool Highlight => false;
        public bool AllDay => false;
        public System.Drawing.Image AppointmentImage => null;
        /// <summary>
        /// Subscribers are discarded, so no change notice is ever raised.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        public string ToString(string format, IFormatProvider formatProvider) => ToString();
        public override string ToString() => $"{Start:g} {AppointmentSubject}";
    }
}
