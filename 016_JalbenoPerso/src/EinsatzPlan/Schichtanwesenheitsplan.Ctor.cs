using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The halves of Schichtanwesenheitsplan and Schichtanwesenheit the first commit lacks: their constructors.
    public partial class Schichtanwesenheitsplan
    {
        /// <summary>Counts the shifts of the roster the manager has loaded.</summary>
        public Schichtanwesenheitsplan([NotNull] DienstplanManager manager)
        {
            m_manager = manager;
            LoadData();
        }
    }

    public partial class Schichtanwesenheit
    {
        public Schichtanwesenheit(ts_DataWorkArea arbeitsbereich, DateTime tag)
        {
            Arbeitsbereich = arbeitsbereich;
            Tag = tag;
            PeriodCount = new Dictionary<TimeRange, int>();
        }
    }
}
