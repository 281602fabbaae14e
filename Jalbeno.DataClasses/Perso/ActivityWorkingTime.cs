using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>An activity a person works in during a work shift.</summary>
    public class ActivityWorkingTime
    {
        public ActivityWorkingTime(ts_DataActivity activity)
        {
            Activity = activity;
        }

        public ts_DataActivity Activity { get; }
    }
}
