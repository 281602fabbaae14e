using System;
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    /// <summary>What a month calendar document shows: the period, how appointments are loaded and titled, the header.</summary>
    public class AppointmentMonthCalenderSettings
    {
        public Zeitraum OutputPeriod { get; set; }

        /// <summary>Loads the appointments of a period (a month page).</summary>
        public Func<Zeitraum, IEnumerable<IAppointment>> LoadFunction { get; set; }

        /// <summary>The format an appointment's subject is written with.</summary>
        public string AppointmentSubjectFormat { get; set; }

        public ShowTimes ShowTimes { get; set; }

        public string Header { get; set; }

        public bool PageBreakPerMonth { get; set; }
    }
}
