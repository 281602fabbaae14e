using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// An activity in a day based plan (master plan, calendar): the activity as calendar entry, with what the
    /// production plan check found for it (overlapping casts and persons, the persons still available).
    /// </summary>
    public class MasterPlanActivityModel : IAppointment
    {
        public MasterPlanActivityModel(ts_DataActivity activity)
        {
            Activity = activity ?? throw new ArgumentNullException(nameof(activity));
        }

        public ts_DataActivity Activity { get; }

        /// <summary>The current (not cancelled) casts of the activity with one of the plan's persons.</summary>
        public IList<ts_DataCast> OverlappingCast { get; set; }
        /// <summary>The casts and possible casts of the activity that overlap the production's activities.</summary>
        public IList<ICast> OverlappingPossibleCast { get; set; }
        public IList<ts_DataPerson> OverlappingPersons { get; set; }
        /// <summary>The plan's persons not completely blocked during the activity (production activities only).</summary>
        public IList<AvailablePerson> AvailablePersons { get; set; }

        /// <summary>The activities of the filter, each as a plan entry.</summary>
        public static IEnumerable<MasterPlanActivityModel> LoadActivities(ActivityFilter filter, DayBasedActivityPlanSettings settings)
        {
            return new ts_DataActivity_C(ts_evt.aktConnection, filter).Select(a => new MasterPlanActivityModel(a)).ToList();
        }

        private IAppointment App => Activity;

        public DateTime Start => Activity.Start;
        public DateTime End => Activity.End;
        public Zeitraum Period => Activity.Period;
        public string AppointmentSubject => App.AppointmentSubject;
        public string Description => App.Description;
        public string Location => App.Location;
        public string Category => App.Category;
        public eAppStatus AppStatus => App.AppStatus;
        public string Key => App.Key;
        public BackAndForeColor Colors => App.Colors;
        public bool Highlight => App.Highlight;
        public bool AllDay => App.AllDay;
        public Image AppointmentImage => App.AppointmentImage;

        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public string ToString(string format, IFormatProvider formatProvider) => App.ToString(format, formatProvider);
        public override string ToString() => Activity.ToString();

        /// <summary>A person of the plan for an activity, with the absences and other casts that overlap it in part.</summary>
        public class AvailablePerson
        {
            public AvailablePerson(ts_DataPerson person, ts_DataActivity activity)
            {
                Person = person;
                Activity = activity;
            }

            public ts_DataPerson Person { get; }
            public ts_DataActivity Activity { get; }
            public IList<ts_DataPersStatus> PersStatus { get; } = new List<ts_DataPersStatus>();
            public IList<ICast> OverlappingCasts { get; } = new List<ICast>();
        }
    }
}
