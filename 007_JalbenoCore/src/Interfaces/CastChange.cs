/*
 * Pairs a new cast with the cast it replaces. The result is new when there is no old cast and a
 * change when the two differ by reference.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
    public class CastChange : ICastChange
    {
        public CastChange(ts_DataCast newCast, ts_DataCast oldCast)
        {
            NewCast = newCast;
            OldCast = oldCast;
        }

        public ts_DataCast NewCast { get; private set; }
        public ts_DataCast OldCast { get; private set; }
        public string HistoryNote { get; set; }
        public bool ForceTimeChanged { get; set; }

        public bool IsNew => OldCast == null;

        public bool IsChange => OldCast != null && NewCast != OldCast;

        public bool HasTimeChanged
        {
            get
            {
                // NewCast must be non-null here. The time counts as changed when forced, when the
                // cast is new, or when a previous start or end was recorded.
                if (ForceTimeChanged || NewCast.IsNew || NewCast.StartOld.HasValue || NewCast.EndOld.HasValue)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
