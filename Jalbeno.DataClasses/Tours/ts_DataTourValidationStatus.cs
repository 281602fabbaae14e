/*
 * Maps one row of TourValidationStatuses to properties read and written by column name through the
 * base class's Get and Set. Through IValidationStatus it exposes the tour status and group, both
 * looked up in the data cache by key, and passes the edit and export flags on as CanChangeData and
 * CanExportData.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>A step of the approval of tours of an owner group (table TourValidationStatuses): the status, the group that may set it.</summary>
    [ts_Table("TourValidationStatusId", "TourValidationStatuses", "TourValidationStatus")]
    public class ts_DataTourValidationStatus : ts_DataBase, IValidationStatus
    {
        public int TourValidationStatusId => Get<int>("TourValidationStatusId");
        public int TourStatusId { get => Get<int>("TourStatusId"); set => Set("TourStatusId", value); }
        public int GroupId { get => Get<int>("GroupId"); set => Set("GroupId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool IsEditable { get => Get<bool>("IsEditable"); set => Set("IsEditable", value); }
        public bool IsExportable { get => Get<bool>("IsExportable"); set => Set("IsExportable", value); }

        /// <summary>
        /// Looked up again by TourStatusId on each read, so it follows any change to that key.
        /// </summary>
        public ts_DataTourStatus TourStatus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTourStatus_C, ts_DataTourStatus>(TourStatusId);
        /// <summary>
        /// The same row as TourStatus, typed as object for IValidationStatus.
        /// </summary>
        public object ObjectStatus => TourStatus;
        /// <summary>
        /// A group is a ts_DataUser row, found in the cache by GroupId.
        /// </summary>
        public ts_DataUser Group => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(GroupId);
        public bool CanChangeData => IsEditable;
        /// <summary>Whether tours in this status may be exported.</summary>
        public bool CanExportData => IsExportable;
    }
}
