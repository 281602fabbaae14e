namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A row of table ActivityStatus.</summary>
    [ts_Table("ActivityStatusId", "ActivityStatus", "ActivityStatuses")]
    public class ts_DataActivityStatus : ts_DataBase
    {
        public int ActivityStatusId => Get<int>("ActivityStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string PrintName { get => Get<string>("PrintName"); set => Set("PrintName", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public int? ForeColor { get => Get<int?>("ForeColor"); set => Set("ForeColor", value); }
        /// <summary>The kind of status (request, option, fixed, canceled, ...).</summary>
        public Jalbeno.DataTypes.Enums.ts_AuffStatus Status { get => Get<Jalbeno.DataTypes.Enums.ts_AuffStatus>("StatusType"); set => Set("StatusType", value); }

        public override string ToString() => Name;

        /// <summary>A status of a canceled activity (a negative status kind).</summary>
        public bool IsCancelStatus => Status < 0;
        /// <summary>A status printed as a remark: not yet settled (request, optional, unconfirmed).</summary>
        public bool IsSpecialStatus => Status > 0 && Status < Jalbeno.DataTypes.Enums.ts_AuffStatus.normal;
    
        /// <summary>The status colour: ForeColor holds a Win32 colour (0x00BBGGRR); null when none is set.</summary>
        /// <summary>The request status: what members of the EditActivityRequests role may set on their own activities (room reservations).</summary>
        public bool IsRoomReservationStatus => Status == Jalbeno.DataTypes.Enums.ts_AuffStatus.request;
        public System.Drawing.Color? ForeColorColor => ForeColor.HasValue ? System.Drawing.ColorTranslator.FromWin32(ForeColor.Value) : null;
    }
}
