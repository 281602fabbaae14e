using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A resource object booked for an activity: blocked from StartOffset minutes before the activity's start to
    /// EndOffset minutes after its end (table ActivitiesResourceObjects).
    /// </summary>
    [ts_Table("ActivitiesResourceObjectsId", "ActivitiesResourceObjects", "ActivitiesResourceObject")]
    public class ts_DataActivityResourceObject : ts_DataBase
    {
        public int ActivitiesResourceObjectsId => Get<int>("ActivitiesResourceObjectsId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int ResourceObjectId { get => Get<int>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public int StartOffset { get => Get<int>("StartOffset"); set => Set("StartOffset", value); }
        public int EndOffset { get => Get<int>("EndOffset"); set => Set("EndOffset", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>What the use of the object is charged.</summary>
        public double? ChargedValue { get => Get<double?>("ChargedValue"); set => Set("ChargedValue", value.HasValue ? (decimal?)value.Value : null); }

        private ts_DataActivity m_activity;
        public ts_DataActivity Activity => m_activity != null && m_activity.ActivityId == ActivityId ? m_activity
            : m_activity = ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId);
        public ts_DataResourceObject ResourceObject => ts_evt.DataCache.GetLoadedRow<ts_DataResourceObject_C, ts_DataResourceObject>(Connection, ResourceObjectId);

        /// <summary>The span the object is blocked for the activity.</summary>
        public Zeitraum BlockingPeriod
        {
            get
            {
                var a = Activity;
                return a == null ? new Zeitraum(DateTime.MinValue, DateTime.MinValue) : new Zeitraum(a.Start.AddMinutes(-StartOffset), a.End.AddMinutes(EndOffset));
            }
        }
    }
}
