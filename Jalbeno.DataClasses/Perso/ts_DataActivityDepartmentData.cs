using System.Drawing;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>What a department notes on an activity: note, colours, shift count (table ActivityDepartmentData).</summary>
    [ts_Table("ActivityDepartmentDataId", "ActivityDepartmentData", "ActivityDepartmentDatum")]
    public class ts_DataActivityDepartmentData : ts_DataBase
    {
        public int ActivityDepartmentDataId => Get<int>("ActivityDepartmentDataId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool IsNotVisible { get => Get<bool>("IsNotVisible"); set => Set("IsNotVisible", value); }
        /// <summary>The shifts the activity counts for in the department, when set by hand.</summary>
        public double? ShiftCount { get => Get<double?>("ShiftCount"); set => Set("ShiftCount", value); }
        public bool IsCanceledActivityPayLiable { get => Get<bool>("IsCanceledActivityPayLiable"); set => Set("IsCanceledActivityPayLiable", value); }
        public int BackColor { get => Get<int>("BackColor"); set => Set("BackColor", value); }
        public int ForeColor { get => Get<int>("ForeColor"); set => Set("ForeColor", value); }

        /// <summary>The department's colours for the activity; 0 stands for no colour.</summary>
        public BackAndForeColor Colors => new BackAndForeColor(
            BackColor == 0 ? Color.Empty : Color.FromArgb(BackColor), ForeColor == 0 ? Color.Empty : Color.FromArgb(ForeColor));
    }
}
