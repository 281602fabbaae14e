using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The change of a record with a period, as saved: whether it is new or deleted, and its period before (null for
    /// a new record) and after the change.
    /// </summary>
    public class DataClassWithPeriodChangesModel
    {
        public bool IsNew { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime StartCurrent { get; set; }

        public DateTime EndCurrent { get; set; }

        public DateTime? StartOld { get; set; }

        public DateTime? EndOld { get; set; }

        public Zeitraum PeriodCurrent => new Zeitraum(StartCurrent, EndCurrent);

        /// <summary>Whether the period differs from the one before the change.</summary>
        public bool IsDirty => StartOld != StartCurrent || EndOld != EndCurrent;

        public bool StartTakesPlaceEarlier => StartOld.HasValue && StartCurrent < StartOld.Value;

        public bool EndTakesPlaceLater => EndOld.HasValue && EndCurrent > EndOld.Value;
    }
}
