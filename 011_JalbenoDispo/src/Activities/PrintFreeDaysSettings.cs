/*
 * Holds the choices for the free-days printout: stages, owner groups, the period, and the
 * Performance and Internal flags that select activity categories.
 */
namespace Jalbeno.Dispo.Activities
{
    using System.Collections.Generic;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Security;
    using Jalbeno.Framework.Tools;

    public class PrintFreeDaysSettings
    {
        public IList<ts_DataLocation> Stages { get; set; }

        public bool Performance { get; set; }

        public bool Internal { get; set; }

        public Zeitraum Period { get; set; }

        public IList<ts_DataOwnerGroup> Groups { get; set; }
    }
}
