using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A shift or absence type (table ShiftTypes): what a duty-roster entry or a person status is.</summary>
    [ts_Table("ShiftTypeId", "ShiftTypes", "ShiftType")]
    public class ts_DataAZTypen : ts_DataBase, Interfaces.IAbsentStatus
    {
        public int ShiftTypeId => Get<int>("ShiftTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>The short name shown in roster cells.</summary>
        public string Code { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string ShortCut => Code;
        /// <summary>The name on printouts; the name when none is set.</summary>
        public string PrintName => string.IsNullOrEmpty(Get<string>("PrintName")) ? Name : Get<string>("PrintName");
        public int? Sort { get => Get<int?>("Sort"); set => Set("Sort", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public TimeSpan? StartTimeDefault1 => Get<TimeSpan?>("StartTimeDefault1");
        public TimeSpan? EndTimeDefault1 => Get<TimeSpan?>("EndTimeDefault1");
        public bool NoPauseDefault { get => Get<bool>("NoPauseDefault"); set => Set("NoPauseDefault", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        /// <summary>The code on printouts; the code when none is set.</summary>
        public string PrintCode => string.IsNullOrEmpty(Get<string>("PrintCode")) ? Code : Get<string>("PrintCode");
        public System.Drawing.Color BackColor => Get<int?>("BackColor") is { } back ? System.Drawing.Color.FromArgb(back) : System.Drawing.Color.Empty;
        public System.Drawing.Color ForeColor => Get<int?>("ForeColor") is { } fore ? System.Drawing.Color.FromArgb(fore) : System.Drawing.Color.Empty;

        public ts_DataTimeAccount TimeAccount => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);

        public override string ToString() => Name;

        /// <summary>How available a person with a status of the type is (ShiftTypes.AvailableStatus; none when not stored).</summary>
        public Personal.AvailableStatus AvailableStatus { get => Get<Personal.AvailableStatus>("AvailableStatus"); set => Set("AvailableStatus", value); }
    }
}
