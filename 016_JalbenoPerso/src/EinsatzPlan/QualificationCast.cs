/*
 * Pairs a basic cast entry with an activity, both fixed at construction, and carries two flags,
 * JobIsSolved and IsCast, that callers set afterwards.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class QualificationCast
    {
        public QualificationCast(ts_DataBasicCast basicCast, ts_DataActivity activity)
        {
            BasicCast = basicCast;
            Activity = activity;

        }

        public ts_DataActivity Activity { get; private set; }

        public ts_DataBasicCast BasicCast { get; private set; }

        public bool JobIsSolved { get; set; }

        public bool IsCast { get; set; }
    }
}
