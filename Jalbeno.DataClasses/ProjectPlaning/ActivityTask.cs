using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A milestone activity as a row of the project plan, under the task of <see cref="ParentTaskIdentifier"/> when set.</summary>
    public class ActivityTask : IProductionTask
    {
        public ActivityTask(ts_DataActivity activity, bool readOnly)
        {
            Activity = activity;
            ReadOnly = readOnly;
        }

        public ts_DataActivity Activity { get; }
        /// <summary>Whether the user may not change the activity.</summary>
        public bool ReadOnly { get; }
        /// <summary>The <see cref="ts_DataProjectTask.TaskIdentifier"/> of the task the row hangs under; null at production level.</summary>
        public string ParentTaskIdentifier { get; set; }

        public DateTime StartDateTime => Activity.Start;
        public DateTime EndDateTime => Activity.End;
        public DateTime StartDate => Activity.Start.Date;
        public DateTime EndDate => Activity.End.Date;
        public ts_DataProjectTaskType ProjectTaskType => null;

        public override string ToString() => Activity.ToString();
    }
}
