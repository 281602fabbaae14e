/*
 * Holds one person's data for a date range and derives merged appointment lists from it. Every
 * derived property builds its result anew on each access. Travel steps and status entries are
 * split by length. Overnight stays and status entries longer than one day count as long. The rest
 * count as day appointments, and day appointments also take in the activity entries. Each list is
 * sorted by Start, and AllAppointments holds the union of the long and day sets.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Core.FieldConverter
{
    public class PersonAppointmentDocumentData
    {
        #region Properties

        public ts_DataPerson Person { get; set; }

        public DatePeriod DatePeriod { get; set; }

        public IEnumerable<ts_DataActivity> Activities { get; set; }

        public IEnumerable<PersonInActivity> PersonInActivities { get; set; }

        /// <summary>
        /// Recomputed on every read; Distinct uses the production type's default equality, so
        /// activities sharing one production instance contribute it once.
        /// </summary>
        public IEnumerable<ts_DataProduction> Productions => Activities.Select ( n => n.Production ).Distinct ( );

        public IEnumerable<ts_DataPersStatus> PersStatus { get; set; }

        public IEnumerable<ts_DataTravelStep> TravelSteps { get; set; }

        public IEnumerable<Framework.IAppointment> LongAppointments
        {
            get
            {
                var list = new List<Framework.IAppointment>();
                list.AddRange(TravelSteps.Where(n => n.StepType.IsOvernightStay));
                // Days > 1 here and Days <= 1 in DayAppointments split status entries with no gap
                // or overlap: a 1-day entry is a day appointment, a 2-day entry a long one.
                list.AddRange(PersStatus.Where(n => n.Days > 1));
                return list.OrderBy(c => c.Start);
            }
        }

        public IEnumerable<Framework.IAppointment> AllAppointments
        {
            get
            {
                var list = new List<Framework.IAppointment> ( );
                list.AddRange ( this.TravelSteps );
                list.AddRange ( this.PersStatus );
                list.AddRange ( this.PersonInActivities );

                // OrderBy is stable, so entries with equal Start keep the order travel steps,
                // status entries, activity entries.
                return list.OrderBy ( n => n.Start );
            }
        }

        public IOrderedEnumerable<Framework.IAppointment> DayAppointments
        {
            get
            {
                var list = new List<Framework.IAppointment>();
                list.AddRange(TravelSteps.Where(n => !n.StepType.IsOvernightStay));
                list.AddRange(PersStatus.Where(n => n.Days <= 1));
                list.AddRange(PersonInActivities);

                return list.OrderBy(n => n.Start);
            }
        }

        /// <summary>
        /// A new, empty instance is returned on every access, so changes made to one instance are
        /// not seen through the next read.
        /// </summary>
        public CommonDocumentData CommonDocumentData { get { return new CommonDocumentData ( );
            } }

        #endregion
    }
}
