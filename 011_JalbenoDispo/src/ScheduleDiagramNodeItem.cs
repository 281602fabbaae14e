/*
 * Holds one row of the schedule diagram: a titled production with its genre, single appointments
 * and span block appointments.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Dispo
{
    public class ScheduleDiagramNodeItem
    {
        public ScheduleDiagramNodeItem()
        {
        }

        public string Title { get; set; }

        public IList<IAppointment> Appointments { get; set; }

        public IList<IAppointment> Blocks { get; set; }

        public ts_DataGenre Genre { get; set; }
    }
}
