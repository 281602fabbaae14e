using System;
using System.Drawing;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>An absence shown on a roster day beside the shifts (artistic rosters): its type, state, times and look.</summary>
    public abstract class AbsentWorkShift
    {
        /// <summary>The absence's type; null when unknown.</summary>
        public abstract IAbsentStatus AbsentShift { get; }
        public abstract eAppStatus AppStatus { get; }
        /// <summary>The absence's start on the day; null when it began before the day.</summary>
        public abstract DateTime? Start { get; }
        /// <summary>The absence's end on the day; null when it lasts beyond the day.</summary>
        public abstract DateTime? End { get; }
        public abstract BackAndForeColor Colors { get; }
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;

        public ts_DataTimeAccount TimeAccount => AbsentShift?.TimeAccount;
        /// <summary>The type makes the person unavailable.</summary>
        public bool IsAbsenceType => AbsentShift is ts_DataAZTypen type && type.AvailableStatus == AvailableStatus.Unavailable;

        public override string ToString() => AbsentShift?.Code ?? string.Empty;
    }
}
