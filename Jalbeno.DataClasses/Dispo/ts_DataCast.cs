using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A person cast in a role of an activity (table Casts).</summary>
    [ts_Table("CastId", "Casts", "Cast")]
    public class ts_DataCast : ts_DataBase, ICast, Jalbeno.Framework.IAppointment
    {
        public int CastId => Get<int>("CastId");
        public int ActivityId { get => Get<int>("ActivityId"); set => Set("ActivityId", value); }
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? ContractId { get => Get<int?>("ContractId"); set => Set("ContractId", value); }
        public int CastStatusID { get => Get<int>("CastStatusId"); set => Set("CastStatusId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public bool IsCover { get => Get<bool>("IsCover"); set => Set("IsCover", value); }
        public bool IsReplacement { get => Get<bool>("IsReplacement"); set => Set("IsReplacement", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public bool IsCanceled { get => Get<bool>("IsCanceled"); set => Set("IsCanceled", value); }
        public short CastOrderIndex { get => Get<short>("GroupPosition"); set => Set("GroupPosition", value); }
        int ICast.CastOrderIndex => CastOrderIndex;
        public short StartOffset { get => Get<short>("StartOffset"); set => Set("StartOffset", value); }
        public short? EndOffset { get => Get<short?>("EndOffset"); set => Set("EndOffset", value); }
        /// <summary>Shifts credited for the cast (Creditable); null means the default of the activity.</summary>
        public double? CreditableValue { get => Get<double?>("Creditable"); set => Set("Creditable", value.HasValue ? (float?)value.Value : null); }
        public bool IsCreditableValue { get => CreditableValue.HasValue; set { if (!value) CreditableValue = null; } }
        /// <summary>Minutes after the activity's start the cast begins.</summary>
        public int StartOffsetMinutes { get => StartOffset; set => StartOffset = (short)value; }
        /// <summary>Minutes after the activity's start the cast ends; null when it ends with the activity.</summary>
        public int? EndOffsetMinutes { get => EndOffset; set => EndOffset = (short?)value; }
        /// <summary>The cast's own start and end: the activity's times moved by the offsets.</summary>
        public DateTime Start { get => Activity.Start.AddMinutes(StartOffset); set => StartOffset = (short)(value - Activity.Start).TotalMinutes; }
        /// <summary>The start before an unsaved change of the start offset; null when it is unchanged.</summary>
        public DateTime? StartOld => IsNew || !IsChanged("StartOffset") ? null : Activity.Start.AddMinutes(GetOriginal<short>("StartOffset"));
        /// <summary>The end before an unsaved change of the end offset; null when it is unchanged.</summary>
        public DateTime? EndOld => IsNew || !IsChanged("EndOffset") ? null : GetOriginal<short?>("EndOffset") is short end ? Activity.Start.AddMinutes(end) : Activity.End;
        public DateTime End { get => EndOffset.HasValue ? Activity.Start.AddMinutes(EndOffset.Value) : Activity.End; set => EndOffset = value == Activity.End ? null : (short)(value - Activity.Start).TotalMinutes; }
        public Zeitraum Period
        {
            get
            {
                var activity = Activity;
                return new Zeitraum(activity.Start.AddMinutes(StartOffset), EndOffset.HasValue ? activity.Start.AddMinutes(EndOffset.Value) : activity.End);
            }
        }
        public Zeitraum PeriodWithOffsets => Period;
        /// <summary>How the cast appears in print; null when the role's setting applies.</summary>
        public ts_CastPrint? PrintMode { get => Get<ts_CastPrint?>("PrintMode"); set => Set("PrintMode", value.HasValue ? (byte?)value.Value : null); }
        public ts_CastPrint PrintInternalEffective => PrintMode ?? Role?.PrintMode ?? ts_CastPrint.Keine;
        /// <summary>When the cast was created (LC).</summary>
        public DateTime CreateAt => Created;
        /// <summary>The user the cast is edited for.</summary>
        public ts_DataUser UserContext { get; set; }

        public ts_DataActivity Activity
        {
            get => ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, ActivityId);
            set => ActivityId = value.ActivityId;
        }

        public int? ActivityJobId { get => Get<int?>("ActivityJobId"); set => Set("ActivityJobId", value); }
        /// <summary>The technical job the cast staffs; null for a cast in a role.</summary>
        public ts_DataTechnicalJob ActivityJob
        {
            get => ActivityJobId is int id ? ts_evt.DataCache.GetLoadedRow<ts_DataTechnicalJob_C, ts_DataTechnicalJob>(Connection, id) : null;
            set => ActivityJobId = value?.TechnicalJobId;
        }

        public ts_DataRole Role
        {
            get => ts_evt.DataCache.GetLoadedRow<ts_DataRole_C, ts_DataRole>(Connection, RoleId);
            set => RoleId = value.RoleId;
        }

        public ts_DataPerson Person
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
            set => PersonId = value.PersonId;
        }

        public ts_DataContract Contract
        {
            get => ContractId == null ? null : ts_evt.DataCache.GetLoadedRow<ts_DataContract_C, ts_DataContract>(Connection, ContractId.Value);
            set => ContractId = value?.ContractId;
        }

        private ts_DataContractDate m_contractDate;

        private bool m_contractDateAssigned;

        /// <summary>The contract date made for the cast, or null (read on first use unless one was assigned).</summary>
        public ts_DataContractDate ContractDate
        {
            get => m_contractDateAssigned ? m_contractDate : IsNew ? null
                : m_contractDate ??= new ts_DataContractDate_C(Connection ?? ts_evt.aktConnection, new ContractDateFilter { CastId = CastId }).Find(_ => true);
            set { m_contractDate = value; m_contractDateAssigned = true; }
        }

        public ts_DataCastStatus CastStatus
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCastStatus_C, ts_DataCastStatus>(CastStatusID);
            set => CastStatusID = value.CastStatusId;
        }

        /// <summary>
        /// Minutes the cast's preparation (make-up, ...) starts relative to the activity's start (negative: before), from the role's
        /// position info; null when the activity type uses no set-up times or the cast has its own start offset.
        /// </summary>
        public int? StartMaskTimeMinutes => StartOffset != 0 || Activity?.ActivityType?.UseSetupTimes != true ? null : Role?.GetStartOffsetMinutes(CastOrderIndex);
        /// <summary>Minutes of clean-up after the activity's end (0 when none applies or the cast has its own end offset).</summary>
        public int EndMaskTimeMinutes => EndOffset.HasValue || Activity?.ActivityType?.UseSetupTimes != true ? 0 : Role?.GetCleanUpMinutes(CastOrderIndex) ?? 0;
        /// <summary>When the preparation starts, if the cast has one.</summary>
        public DateTime? StartMaskTime => StartMaskTimeMinutes is int m ? Activity.Start.AddMinutes(m) : null;
        /// <summary>When the cast's work starts: the preparation start, else the cast's start.</summary>
        public DateTime StartWithOffset => StartMaskTime ?? Start;
        /// <summary>When the cast's work ends: the end plus the clean-up.</summary>
        public DateTime EndWithOffset => End.AddMinutes(EndMaskTimeMinutes);
        /// <summary>The audition held as this cast, if any.</summary>
        public ts_DataAudition Audition => IsNew ? null : new ts_DataAudition_C(Connection ?? ts_evt.aktConnection, this).Find(_ => true);
        /// <summary>The bonuses paid for the cast.</summary>
        public System.Collections.Generic.IList<ts_DataCastBonus> CastBonus => IsNew ? new System.Collections.Generic.List<ts_DataCastBonus>() : new ts_DataCastBonus_C(Connection ?? ts_evt.aktConnection, this);

        #region IAppointment (a cast in a calendar: its activity at its stage, in its role, coloured by the activity's type)
        string Jalbeno.Framework.IAppointment.AppointmentSubject => Activity?.Title;
        string Jalbeno.Framework.IAppointment.Description => Role?.Name;
        string Jalbeno.Framework.IAppointment.Location => Activity?.Stage?.Name;
        string Jalbeno.Framework.IAppointment.Category => Activity?.ActivityType?.Name;
        Jalbeno.Framework.eAppStatus Jalbeno.Framework.IAppointment.AppStatus => IsCanceled ? Jalbeno.Framework.eAppStatus.Storniert : Jalbeno.Framework.eAppStatus.Normal;
        string Jalbeno.Framework.IAppointment.Key => "Cast" + CastId;
        Jalbeno.Framework.BackAndForeColor Jalbeno.Framework.IAppointment.Colors => Activity?.ActivityType?.Colors ?? new Jalbeno.Framework.BackAndForeColor();
        bool Jalbeno.Framework.IAppointment.Highlight => false;
        bool Jalbeno.Framework.IAppointment.AllDay => false;
        System.Drawing.Image Jalbeno.Framework.IAppointment.AppointmentImage => null;
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString();
        #endregion
        /// <summary>The cast's own back color (Color.Empty: none).</summary>
        public System.Drawing.Color CastBackColor
        {
            get => Get<int?>("BackColorArgb") is int argb ? System.Drawing.Color.FromArgb(argb) : System.Drawing.Color.Empty;
            set => Set("BackColorArgb", value.IsEmpty ? null : value.ToArgb());
        }
        /// <summary>As PrintMode: the cast's own print setting (null: the role's).</summary>
        public ts_CastPrint? PrintInternal { get => PrintMode; set => PrintMode = value; }

        private bool? m_isLocked;
        /// <summary>A cast of a role locked for the season is locked (not changed or deleted) unless set otherwise.</summary>
        public bool IsLocked { get => m_isLocked ?? (!IsNew && ts_DataRole_Season.IsRoleLocked(Role)); set => m_isLocked = value; }
        /// <summary>Whether the cast was deleted.</summary>
        public bool IsDeleted { get; private set; }
        public override bool Delete()
        {
            var deleted = base.Delete();
            IsDeleted |= deleted;
            return deleted;
        }
        /// <summary>A cast can be deleted unless it is locked or an audition refers to it.</summary>
        public bool CanDelete() => IsNew || !IsLocked && Audition == null;
        /// <summary>"HH:mm - HH:mm" of the times with the set-up and clean-up offsets (with the date before them when asked).</summary>
        public string GetTimesWithOffsetPrettyString(bool withDate)
            => (withDate ? $"{StartWithOffset:d} " : string.Empty) + $"{StartWithOffset:HH:mm} - {EndWithOffset:HH:mm}";
        /// <summary>The time with set-up and clean-up offsets (travel comes with the activity's own journey legs).</summary>
        public Zeitraum PeriodWithTravelTime => new Zeitraum(StartWithOffset, EndWithOffset);
        /// <summary>A cast without a person can't be saved.</summary>
        public bool HasEmptyPersonError() => PersonId == 0;
        /// <summary>A secret cast can't be saved by a user without the write right on secret cast data of the role's owner group.</summary>
        public bool HasPermissionError()
        {
            if (!IsSecret) return false;
            var user = UserContext ?? ts_evt.Security?.User;
            return user == null || user.RightInGroup(Role?.OwnerGroup, ts_DataPermission.ts_PermissionArea.SecretCastData) < GroupRight.Write;
        }

        /// <summary>Raised after the cast was saved.</summary>
        public event EventHandler afterDataSave;
        public override bool Save(out string message)
        {
            var saved = base.Save(out message);
            if (saved) afterDataSave?.Invoke(this, EventArgs.Empty);
            return saved;
        }
    }
}
