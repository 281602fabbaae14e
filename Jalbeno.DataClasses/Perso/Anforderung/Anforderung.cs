using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Perso.Anforderung
{
    /// <summary>
    /// A staff demand of one role type for a time span of a day (Von to Bis): how many persons are required (SollZahl)
    /// and how many are cast (IstZahl), with the activity, job and role it comes from.
    /// </summary>
    public class Anforderung
    {
        public ts_DataActivity Activity { get; set; }
        public ts_DataRoleType RoleType { get; set; }
        public ts_DataTechnicalJob TechnicalJob { get; set; }
        public ts_DataRole Role { get; set; }
        public DateTime Von { get; set; }
        public DateTime Bis { get; set; }
        /// <summary>The day of the demand (the day Von falls on).</summary>
        public DateTime Date => Von.Date;
        public bool ContainsJourneyTimes { get; set; }
        public int SollZahl { get; set; }
        public int IstZahl { get; set; }
        public string Info { get; set; }
        /// <summary>The names of the cast staff, comma separated.</summary>
        public string TechnicalCast { get; set; }
    }
}
