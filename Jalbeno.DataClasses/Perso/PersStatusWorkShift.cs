/*
 * Shows a person's status as an absence shift on one roster day, with the status's type, colours
 * and cancel state.
 */
using System;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A person's status (absence) on one day of the roster.</summary>
    public class PersStatusWorkShift : AbsentWorkShift
    {
        public PersStatusWorkShift(ts_DataPersStatus persStatus, Date day)
        {
            PersStatus = persStatus;
            Day = day;
        }

        public ts_DataPersStatus PersStatus { get; }
        public Date Day { get; }

        public override IAbsentStatus AbsentShift => PersStatus.StatusTyp;
        public override eAppStatus AppStatus => PersStatus.IsCanceled ? eAppStatus.Storniert : eAppStatus.Absent;
        /// <summary>
        /// Null when the status starts at or before the day's midnight, such as on the day before;
        /// a start at 10:00 on the day is kept.
        /// </summary>
        public override DateTime? Start => PersStatus.Start > Day.ToDateTime().Date ? PersStatus.Start : null;
        /// <summary>
        /// Null when the status runs to the day's last tick or later.
        /// </summary>
        public override DateTime? End => PersStatus.End < Day.ToDateTime().Date.AddDays(1).AddTicks(-1) ? PersStatus.End : null;
        public override BackAndForeColor Colors => PersStatus.Colors;
    }
}
