using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity as one department sees it: the department's note, colours and shift count. Without data of the
    /// department the shift count comes from the service and the rest is empty; setting a value creates the data.
    /// </summary>
    public class ActivityDepartmentInformation
    {
        private readonly Lazy<IActivityDepartmentInformationService> m_service;
        private ts_DataActivityDepartmentData m_data;

        public ActivityDepartmentInformation(Lazy<IActivityDepartmentInformationService> service, ts_DataActivity activity, ts_DataDepartment department, ts_DataActivityDepartmentData data)
        {
            m_service = service;
            Activity = activity;
            Department = department;
            m_data = data;
        }

        public ts_DataActivity Activity { get; }
        public ts_DataDepartment Department { get; }

        private ts_DataActivityDepartmentData Data
            => m_data ??= new ts_DataActivityDepartmentData { Connection = Activity.Connection, ActivityId = Activity.ActivityId, DepartmentId = Department.DepartmentId };

        public string Note { get => m_data?.Note; set => Data.Note = value; }
        public bool IsCanceledActivityPayLiable { get => m_data?.IsCanceledActivityPayLiable ?? false; set => Data.IsCanceledActivityPayLiable = value; }
        public BackAndForeColor Colors => m_data?.Colors ?? new BackAndForeColor();
        /// <summary>The shift count set for the department; null when the service's count applies.</summary>
        public double? ShiftCount => m_data?.ShiftCount;
        public bool HasSpecialShiftCount => ShiftCount.HasValue;

        public double GetShiftCount() => ShiftCount ?? m_service.Value.GetShiftCount(Activity, Department);

        public void SetShiftCount(double? shiftCount) => Data.ShiftCount = shiftCount;
    }
}
