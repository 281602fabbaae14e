using Jalbeno.DataTypes.Enums;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Bounds within the activity type categories.</summary>
    public static class ts_DataActivityTypeCategory
    {
        /// <summary>
        /// The last category of the rehearsal range: the public general rehearsal. Public activities up to it are
        /// numbered in order in the cast matrix report, the ones above (matinees, performances, ...) are not.
        /// </summary>
        public const ActivityTypeCategory RemainRehersalRange = ActivityTypeCategory.PublicRehearsal;
    }
}
