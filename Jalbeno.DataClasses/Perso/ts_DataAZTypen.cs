using System.Linq;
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
        /// <summary>The print name, else the name (<see cref="PrintName"/> under the roster print's name).</summary>
        public string PrintNameOrName => PrintName;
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

        public TimeSpan? StartTimeDefault2 => Get<TimeSpan?>("StartTimeDefault2");
        public TimeSpan? EndTimeDefault2 => Get<TimeSpan?>("EndTimeDefault2");
        public TimeSpan? StartTimeDefault3 => Get<TimeSpan?>("StartTimeDefault3");
        public TimeSpan? EndTimeDefault3 => Get<TimeSpan?>("EndTimeDefault3");
        public int? DepartmentId { get => Get<int?>("DepartmentId"); set => Set("DepartmentId", value); }
        /// <summary>The only department the type is shown in; null when it is shown in all.</summary>
        public ts_DataDepartment ShowInDepartment => DepartmentId is int id ? Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(id) : null;

        private static Jalbeno.Framework.Tools.Zeitraum? DefaultTimes(TimeSpan? start, TimeSpan? end)
            => start is { } s ? new Jalbeno.Framework.Tools.Zeitraum(Jalbeno.Framework.Tools.ts_DateTime.BaseDatePeriod.Start, s, end ?? s) : null;
        /// <summary>The default times of shift 1 to 3 of the template, on the base date; null where none is set.</summary>
        public Jalbeno.Framework.Tools.Zeitraum? DefaultTimes1 => DefaultTimes(StartTimeDefault1, EndTimeDefault1);
        public Jalbeno.Framework.Tools.Zeitraum? DefaultTimes2 => DefaultTimes(StartTimeDefault2, EndTimeDefault2);
        public Jalbeno.Framework.Tools.Zeitraum? DefaultTimes3 => DefaultTimes(StartTimeDefault3, EndTimeDefault3);
        public bool HasDefaultWorkingTimes => DefaultTimes1.HasValue || DefaultTimes2.HasValue || DefaultTimes3.HasValue;

        /// <summary>Whether exactly one shift of the template has default times; <paramref name="period"/> then holds them.</summary>
        public bool IsSingleArbeitszeit(out Jalbeno.Framework.Tools.Zeitraum? period)
        {
            var times = new[] { DefaultTimes1, DefaultTimes2, DefaultTimes3 }.Where(n => n.HasValue).ToList();
            period = times.Count == 1 ? times[0] : null;
            return times.Count == 1;
        }

        /// <summary>The shift type a shift planned with the template gets: the type itself.</summary>
        public ts_DataAZTypen PlaningType => this;

        /// <summary>The colours of the type (BackColor/ForeColor).</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(BackColor, ForeColor);

        /// <summary>Whether the type may be used in the department: types of no department are used in all.</summary>
        public bool IsVisibleInDepartment(ts_DataDepartment department) => DepartmentId == null || DepartmentId == department?.DepartmentId;

        /// <summary>Whether a sick shift of the type keeps the times of the shift it replaces (sick account settings of the contract).</summary>
        public bool IsSickKeepWorkingTimePeriod(Personal.ts_DataContract contract)
            => TimeAccount?.GetTimeAccountTarifSettings<TimeAccountSettings.SickAccountSettings>(contract)?.KeepWorkingTimePeriod ?? false;

        /// <summary>The planning state of a shift booked through an absence approval of the state given.</summary>
        public static ts_DataDutyRoster.PlanningStatus ConvertStatus(Jalbeno.DataTypes.Enums.eStatusStatus status) => (ts_DataDutyRoster.PlanningStatus)(byte)status;

        /// <summary>How available a person with a status of the type is (ShiftTypes.AvailableStatus; none when not stored).</summary>
        public Personal.AvailableStatus AvailableStatus { get => Get<Personal.AvailableStatus>("AvailableStatus"); set => Set("AvailableStatus", value); }
        /// <summary>Whether the type is an absence: a person with it is unavailable.</summary>
        public bool IsAbsent => AvailableStatus == Personal.AvailableStatus.Unavailable;
        /// <summary>The type's name in exports (wage and cash command files).</summary>
        public string ExportName { get => Get<string>("ExportName"); set => Set("ExportName", value); }
    }
}
