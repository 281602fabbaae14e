using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An activity: a performance, rehearsal, ... of a production on a stage (table Activities).</summary>
    [ts_Table("ActivityId", "Activities", "Activity")]
    public class ts_DataActivity : ts_DataBase, IActivity, Jalbeno.Framework.IAppointment
    {
        private List<ts_DataCast> m_cast;

        public int ActivityId => Get<int>("ActivityId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        public int ActivityTypeId { get => Get<int>("ActivityTypeId"); set => Set("ActivityTypeId", value); }
        public int ActivityStatusId { get => Get<int>("ActivityStatusId"); set => Set("ActivityStatusId", value); }
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public Date Date2 => new Date(Date);
        /// <summary>The start; setting it sets the activity's day (Date) too, as an activity made with only its start gets its day.</summary>
        public DateTime Start { get => Get<DateTime>("StartTime"); set { Set("StartTime", value); Date = value; } }
        public DateTime End { get => Get<DateTime>("EndTime"); set => Set("EndTime", value); }
        public Zeitraum Period => new Zeitraum(Start, End);
        public bool PrintStartTime { get => Get<bool>("PrintStartTime"); set => Set("PrintStartTime", value); }
        public bool PrintEndTime { get => Get<bool>("PrintEndTime"); set => Set("PrintEndTime", value); }
        public string ArtisticNote { get => Get<string>("ArtisticNote"); set => Set("ArtisticNote", value); }
        public string TechnicalNote { get => Get<string>("TechnicalNote"); set => Set("TechnicalNote", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public int? LinkedActivityId { get => Get<int?>("LinkedActivityId"); set => Set("LinkedActivityId", value); }

        public ts_DataProduction Production { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId); set => ProductionId = value?.ProductionId ?? 0; }
        public ts_DataActivityType ActivityType { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId); set => ActivityTypeId = value?.ActivityTypeId ?? 0; }
        public ts_DataActivityStatus ActivityStatus
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityStatus_C, ts_DataActivityStatus>(ActivityStatusId);
            set => ActivityStatusId = value.ActivityStatusId;
        }
        public ts_DataLocation Stage { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(LocationId); set => LocationId = value?.LocationId ?? 0; }
        /// <summary>The season the activity's date falls in.</summary>
        public ts_DataSeason Season => ts_evt.DataCache.GetMasterDataList<ts_DataSeason_C, ts_DataSeason>().FirstOrDefault(n => n.Period.ContainsDate(Date));
        public string Title => Production?.Title;

        /// <summary>The activity's casts, read on first use.</summary>
        public IList<ts_DataCast> Cast { get => m_cast ??= IsNew ? new List<ts_DataCast>() : new ts_DataCast_C(Connection ?? ts_evt.aktConnection, new CastFilter(this)).ToList(); set => m_cast = value as List<ts_DataCast> ?? value?.ToList(); }
        /// <summary>What the departments noted on the activity (note, colours, shift count), one entry a department.</summary>
        public IList<Perso.ts_DataActivityDepartmentData> DepartmentDetails => IsNew ? new List<Perso.ts_DataActivityDepartmentData>()
            : new Perso.ts_DataActivityDepartmentData_C(Connection ?? ts_evt.aktConnection, ActivityId);

        /// <summary>
        /// The running number of a numbered activity type: how many activities of the same production and type
        /// lie on or before this one in its season ("" for unnumbered types).
        /// </summary>
        public string ProbenNr()
        {
            if (IsNew || ActivityType?.IsNumbered != true) return string.Empty;
            var season = Season;
            var filter = new ActivityFilter { ProductionId = ProductionId, ActivityTypeId = ActivityTypeId, End = Start, Start = season?.Period.Start };
            var con = Connection ?? ts_evt.aktConnection;
            return new ts_DataActivity_C(con, filter).Count(n => n.Start < Start || n.Start == Start && n.ActivityId <= ActivityId).ToString();
        }

        /// <summary>The activity's times as "start - end".</summary>
        public string Times() => Start.ToShortTimeString() + " - " + End.ToShortTimeString();
        /// <summary>The activity's times as "start - end" in the time format.</summary>
        public string Times(Jalbeno.Framework.Tools.ts_TimeFormat format) => Jalbeno.Framework.Tools.ts_DateTime.TimeFormat(Start, format) + " - " + Jalbeno.Framework.Tools.ts_DateTime.TimeFormat(End, format);
        /// <summary>What the department noted on the activity; null when it noted nothing.</summary>
        public Perso.ts_DataActivityDepartmentData GetDepartmendDetails(Perso.ts_DataDepartment department) => DepartmentDetails.FirstOrDefault(d => d.DepartmentId == department.DepartmentId);

        /// <summary>The start time alone: its callers set the day themselves (Date), some with the time on the base date.</summary>
        public DateTime StartTime { get => Start; set => Set("StartTime", value); }
        public DateTime EndTime { get => End; set => End = value; }
        public int VariantId { get => Get<int>("VariantId"); set => Set("VariantId", value); }
        public ts_DataVariant Variant { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataVariant_C, ts_DataVariant>(VariantId); set => VariantId = value?.VariantId ?? 0; }

        private ts_DataActivityDetails m_details;

        /// <summary>The activity's sale and publishing details (a new row, saved with them, when it has none).</summary>
        public ts_DataActivityDetails AuffDetails { get => m_details ??= (IsNew ? null : new ts_DataActivityDetails_C(Connection ?? ts_evt.aktConnection, ActivityId).Find(_ => true))
            ?? new ts_DataActivityDetails { Connection = Connection ?? ts_evt.aktConnection, ActivityId = ActivityId }; set => m_details = value; }
        public int? SaleStateId => AuffDetails.SaleStateId;
        public int? PriceCategoryId => AuffDetails.PriceCategoryId;
        public string ExterneSpielplanID => AuffDetails.ExterneSpielplanID;
        public ts_DataCostUnit CostUnit => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(AuffDetails.CostUnitId);

        public bool PrintStart => PrintStartTime;
        public bool PrintEnd => PrintEndTime;
        public DateTime? StartWeb => AuffDetails.StartWeb;
        public DateTime? StartVK => AuffDetails.StartVK;
        /// <summary>The activity is published on the web / sold in advance: a start date for it is set.</summary>
        public bool PublishWeb => StartWeb.HasValue;
        public bool PublishVK => StartVK.HasValue;
        /// <summary>The price category the activity is sold in, if any.</summary>
        public ts_DataPriceCategory EffectivPriceCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPriceCategory_C, ts_DataPriceCategory>(PriceCategoryId);
        /// <summary>The latest change of the activity, its details or its casts.</summary>
        public DateTime LastModifiedOnWholeActivity => new[] { LastModified, AuffDetails.IsNew ? DateTime.MinValue : AuffDetails.LastModified }
            .Concat(Cast.Select(c => c.LastModified)).Max();

        private List<ts_DataActivitySubscription> m_subscriptions;

        /// <summary>The subscriptions the activity belongs to, read on first use.</summary>
        public IList<ts_DataActivitySubscription> Subscriptions => m_subscriptions ??= IsNew ? new List<ts_DataActivitySubscription>()
            : new ts_DataActivitySubscription_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The activity's cast without the cancelled entries.</summary>
        public IList<ts_DataCast> GetCastWithoutCanceled() => Cast.Where(c => !c.IsCanceled).ToList();

        /// <summary>
        /// The jobs the activity needs: per role of the production whose role type is one of roleTypes (null: the role
        /// types of the technical jobs already planned for the activity), with its planned technical job and the cast
        /// staffing that job.
        /// </summary>
        public IList<ActivityJob> GetActivityJobs(ICollection<ts_DataRoleType> roleTypes = null)
        {
            var planned = IsNew ? new List<ts_DataTechnicalJob>() : new ts_DataTechnicalJob_C(Connection ?? ts_evt.aktConnection, this).ToList();
            var typeIds = roleTypes != null ? roleTypes.Select(t => t.RoleTypeId).ToHashSet() : planned.Select(j => j.RoleTypeId).ToHashSet();
            var jobs = new List<ActivityJob>();
            foreach (var role in Production.Roles.Where(r => !r.IsInactive && typeIds.Contains(r.RoleTypeId)).OrderBy(r => r.Pos))
            {
                var existing = planned.FirstOrDefault(j => j.RoleId == role.RoleId);
                var job = new ActivityJob(this, role, existing);
                if (existing != null)
                {
                    var staff = Cast.Where(c => c.GetValue("ActivityJobId") is { } id && Convert.ToInt32(id) == existing.TechnicalJobId).ToList();
                    job.TechnicalCast = staff.Count > 0 ? staff : null;
                }
                jobs.Add(job);
            }
            return jobs;
        }

        #region IAppointment (an activity in a calendar: its production's title at its stage, coloured by its type)
        public string AppointmentSubject => Title;
        string Jalbeno.Framework.IAppointment.Description => ArtisticNote;
        string Jalbeno.Framework.IAppointment.Location => Stage?.Name;
        public string Category => ActivityType?.Name;
        public Jalbeno.Framework.eAppStatus AppStatus => ActivityStatus?.Status < 0 ? Jalbeno.Framework.eAppStatus.Storniert : Jalbeno.Framework.eAppStatus.Normal;
        public string Key => "Activity" + ActivityId;
        public Jalbeno.Framework.BackAndForeColor Colors => ActivityType?.Colors ?? new Jalbeno.Framework.BackAndForeColor();
        public bool Highlight => false;
        public bool AllDay => false;
        public System.Drawing.Image AppointmentImage => null;
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged { add { } remove { } }
        string IFormattable.ToString(string format, IFormatProvider formatProvider) => ToString();

        /// <summary>
        /// The activity by a format of space-separated parts: "times" (its times), "stage.shortname" (its stage's
        /// short name), "title"; other parts are written as they are.
        /// </summary>
        public string ToString(string format)
            => string.Join(" ", (format ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(part => part.ToLowerInvariant() switch
            {
                "times" => Period.ToString("t"),
                "stage.shortname" => Stage?.ShortName,
                "title" => Title,
                _ => part,
            }).Where(n => !string.IsNullOrEmpty(n)));
        #endregion

        public override string ToString() => $"{Date:d} {Title}";

        /// <summary>The user who created the activity (UC).</summary>
        public Security.ts_DataUser UserCreate => GetValue("UC") is { } uc ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Security.ts_DataUser_C, Security.ts_DataUser>(Convert.ToInt32(uc)) : null;
        /// <summary>The activity this one is linked to as a sub-activity.</summary>
        public ts_DataActivity ParentActivity { get => LinkedActivityId is int id ? ts_evt.DataCache.GetLoadedRow<ts_DataActivity_C, ts_DataActivity>(Connection, id) : null; set => LinkedActivityId = value?.ActivityId; }
        /// <summary>The names of the subscriptions the activity belongs to, separated by ", ".</summary>
        /// <summary>The colours of the activity's first subscription that has any (empty when none has).</summary>
        public Jalbeno.Framework.BackAndForeColor SubscriptionColors => Subscriptions.Select(n => n.Subscription?.Colors)
            .FirstOrDefault(n => n != null && !(n.BackColor.IsEmpty && n.ForeColor.IsEmpty)) ?? new Jalbeno.Framework.BackAndForeColor();
        /// <summary>The activity's change log (ActivityHistories), newest first, read on each use.</summary>
        /// <summary>The log entries of the activity the current user has not confirmed yet.</summary>
        public System.Collections.Generic.IList<ts_DataActivityHistory> AuffLogUnComfirmd
            => ActivityLog.Where(n => ts_dataHistoryConfirmations.GetForCurrentUser(ts_dataHistoryConfirmations.HistoryTable.TS_xactivity_history, n.XHID) == null).ToList();

        public ts_DataActivityHistory_C ActivityLog => new ts_DataActivityHistory_C(Connection ?? ts_evt.aktConnection, new HistorySettingsFilter { Activity = this }.GetActivityHistoryFilter());
        public string SubscriptionsString => string.Join(", ", Subscriptions.Select(n => n.Subscription?.Name).Where(n => !string.IsNullOrEmpty(n)));
        /// <summary>The activity's note alone (the artistic note).</summary>
        public string BemerkungOnly => ArtisticNote ?? string.Empty;
        private string m_longNote;
        /// <summary>
        /// The long note, a note apart from the artistic and the technical one (its callers set all three); the tables hold no
        /// column for it, so a note set is kept with the object only. Unset, the artistic and the technical note, one a line.
        /// </summary>
        public string LongNote { get => m_longNote ?? string.Join(Environment.NewLine, new[] { ArtisticNote, TechnicalNote }.Where(n => !string.IsNullOrEmpty(n))); set => m_longNote = value; }
        public bool IsCanceled => ActivityStatus?.IsCancelStatus == true;
        /// <summary>The project plan's links that end at the activity (set by the project plan).</summary>
        public System.Collections.Generic.IList<ProjectPlaning.ts_DataProjectTaskDependency> ProductionTaskConnection { get; set; }
        public string ProductionCode => Production?.ProductionCode;
        public string ProductionCodeFormatted => ProductionCode;
        /// <summary>The production's title alone.</summary>
        public string PureTitle => Production?.Title;
        public string PureTitleFormatted => PureTitle;
        public string TitleFormatted => Title;
        public string OriginalTitle => Production?.Originaltitle;
        /// <summary>The alternative title: the activity's field, else the production's.</summary>
        public string AlternativeTitle => GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.AlternativeTitle)
            ?? Production?.ProductionFields.FirstOrDefault(n => n.ProductionFieldType?.KnownField == ts_DataProductionFieldTypes.KnownFields.AlternativeTitle)?.DisplayText;
        /// <summary>The seats: those set for the activity, else the stage's.</summary>
        public double? EffectivPlaces => AuffDetails.NumberOfSeats ?? Stage?.Plaeze;
        /// <summary>The seating plan sold: the activity's own, else the one of its production in its season.</summary>
        public Ticketing.ts_DataSeatingPlan SeatingPlan => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Ticketing.ts_DataSeatingPlan_C, Ticketing.ts_DataSeatingPlan>(
            AuffDetails.SpecialSeatingPlanId ?? Production?.ProductionSeasons.FirstOrDefault(n => n.SeasonId == Season?.SeasonId)?.SeatingPlanId);

        public IList<Timetable.ts_DataJourneyTimetable> JourneyTimetables => IsNew ? new List<Timetable.ts_DataJourneyTimetable>() : new Timetable.ts_DataJourneyTimetable_C(Connection ?? ts_evt.aktConnection, this);
        public IList<ts_DataActivityCosts> Costs => IsNew ? new List<ts_DataActivityCosts>() : new ts_DataActivityCosts_C(Connection ?? ts_evt.aktConnection, this);
        public IList<ts_DataActivityResourceObject> ResourceObjects => IsNew ? new List<ts_DataActivityResourceObject>() : new ts_DataActivityResourceObject_C(Connection ?? ts_evt.aktConnection, this);
        public IList<Measures.ts_DataMeasureTypesInActivity> Measuretypes => IsNew ? new List<Measures.ts_DataMeasureTypesInActivity>() : new Measures.ts_DataMeasureTypesInActivity_C(Connection ?? ts_evt.aktConnection, this);

        private List<ts_DataActivityProductionFieldData> m_fields;
        /// <summary>The production field values set for the activity, read on first use.</summary>
        public IList<ts_DataActivityProductionFieldData> ActivityProductionFields => m_fields ??= IsNew ? new List<ts_DataActivityProductionFieldData>()
            : new ts_DataActivityProductionFieldData_C(Connection ?? ts_evt.aktConnection, this).ToList();
        /// <summary>The text of the activity's field with the code (null when the activity has none).</summary>
        public string GetFieldData(string code) => ActivityProductionFields.FirstOrDefault(n => string.Equals(n.ProductionFieldType?.Code, code, StringComparison.OrdinalIgnoreCase))?.DisplayText;
        /// <summary>The text of the activity's known field (null when the activity has none).</summary>
        /// <summary>The activity's value of the known field; null when it has none.</summary>
        public ts_DataActivityProductionFieldData GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields field) => ActivityProductionFields.FirstOrDefault(n => n.ProductionFieldType?.KnownField == field);
        /// <summary>The activity's field values by their field type (types compare by id).</summary>
        public IDictionary<ts_DataProductionFieldTypes, ts_DataActivityProductionFieldData> InternalActivityProductionFieldsDictionary => ActivityProductionFields
            .Where(n => n.ProductionFieldType != null).GroupBy(n => n.ProductionFieldTypeId)
            .ToDictionary(g => g.First().ProductionFieldType, g => g.First(), EqualityComparer<ts_DataProductionFieldTypes>.Create((a, b) => a?.ProductionFieldTypeId == b?.ProductionFieldTypeId, t => t.ProductionFieldTypeId));
        /// <summary>The activity this one belongs to (its linked activity).</summary>
        public int? ParentActivityId { get => LinkedActivityId; set => LinkedActivityId = value; }
        public string GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields field) => ActivityProductionFields.FirstOrDefault(n => n.ProductionFieldType?.KnownField == field)?.DisplayText;
        /// <summary>The typed value of the activity's known field (a bool for a yes/no field); null when it has none.</summary>
        public object GetKnownFieldDataValue(ts_DataProductionFieldTypes.KnownFields field) => GetKnownFieldDataObject(field)?.DataValue;

        /// <summary>
        /// The running number of the activity among the production's stage rehearsals (types counted as stage rehearsal)
        /// of its season ("" when its type is not counted).
        /// </summary>
        public string GetStageRehearsalNumber()
        {
            if (IsNew || ActivityType?.CountAsStageRehearsal != true) return string.Empty;
            var filter = new ActivityFilter { ProductionId = ProductionId, End = Start, Start = Season?.Period.Start };
            return new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, filter)
                .Count(n => n.ActivityType?.CountAsStageRehearsal == true && (n.Start < Start || n.Start == Start && n.ActivityId <= ActivityId)).ToString();
        }

        /// <summary>The running number of the activity among the production's activities of its type, in its season or over all seasons ("" for work processes).</summary>
        public string GetProductionNo(bool currentSeason)
        {
            if (IsNew || ActivityType == null || ActivityType.Category < Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal) return string.Empty;
            var filter = new ActivityFilter { ProductionId = ProductionId, ActivityTypeId = ActivityTypeId, End = Start, Start = currentSeason ? Season?.Period.Start : null };
            return new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, filter).Count(n => n.Start < Start || n.Start == Start && n.ActivityId <= ActivityId).ToString();
        }
        /// <summary>The running numbers over all seasons and in the season, joined by the separator.</summary>
        public string GetProductionNumbers(string separator) => string.Join(separator ?? "/", new[] { GetProductionNo(false), GetProductionNo(true) }.Where(n => n.Length > 0));

        private List<ts_DataActivityScene> m_castedScenes;
        /// <summary>The activity's casted scenes by start offset, read on first use.</summary>
        public IList<ts_DataActivityScene> CastedScenes => m_castedScenes ??= IsNew ? new List<ts_DataActivityScene>()
            : new ts_DataActivityScene_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.StartOffsetMinutes).ToList();

        /// <summary>The press texts set for the activity.</summary>
        public ts_DataPressetext Pressetext => new ts_DataPressetext(this);

        /// <summary>Full years from the production's premiere to the activity's day (0 before the first anniversary or without premiere).</summary>
        private int YearsSincePremiere()
        {
            var premiere = Production?.GetValue("PremiereDate") switch { DateOnly d => d.ToDateTime(TimeOnly.MinValue), DateTime t => t, _ => Production?.Premiere?.Date };
            if (premiere == null || premiere.Value.Date >= Date.Date) return 0;
            var years = Date.Year - premiere.Value.Year;
            return Date.Date < premiere.Value.Date.AddYears(years) ? years - 1 : years;
        }
        /// <summary>The years since the premiere when they are one of the anniversaries (all when none is given), else "".</summary>
        public string GetAnniversary(IList<int> anniversaries)
        {
            var years = YearsSincePremiere();
            return years > 0 && (anniversaries == null || anniversaries.Count == 0 || anniversaries.Contains(years)) ? years.ToString() : string.Empty;
        }
        /// <summary>The years since the premiere ("" before the first anniversary); only multiples of five when asked.</summary>
        public string GetAnniversary(bool onlyRoundYears)
        {
            var years = YearsSincePremiere();
            return years > 0 && (!onlyRoundYears || years % 5 == 0) ? years.ToString() : string.Empty;
        }
    
        /// <summary>The colours of the activity's title (Win32 colours in TitleBackColor/TitleForeColor; empty parts where none is set).</summary>
        public Jalbeno.Framework.BackAndForeColor ColorsTitle => new Jalbeno.Framework.BackAndForeColor(
            GetValue("TitleBackColor") is { } back ? System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(back)) : System.Drawing.Color.Empty,
            GetValue("TitleForeColor") is { } fore ? System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(fore)) : System.Drawing.Color.Empty);

        /// <summary>The countdown that created the activity (null for activities made by hand).</summary>
        public int? CreatedByCountDownId { get => Get<int?>("CreateCountDownId"); set => Set("CreateCountDownId", value); }

        private List<ts_DataActivity> m_countdowns;
        /// <summary>The activities linked to this one (its countdown and sub-activities), read on first use.</summary>
        public IList<ts_DataActivity> Countdowns => m_countdowns ??= IsNew ? new List<ts_DataActivity>()
            : new ts_DataActivity_C(Connection ?? ts_evt.aktConnection, new ActivityFilter { ParentActivities = new[] { this } }).ToList();

        /// <summary>Deletes the activities linked to this one (its countdown and sub-activities).</summary>
        public void DeleteSubActivities()
        {
            foreach (var sub in Countdowns.ToList()) sub.Delete();
            m_countdowns = null;
        }

        /// <summary>The values as loaded, before unsaved changes (null for a new activity).</summary>
        public DateTime? OriginalDate => IsNew ? null : GetOriginal<DateTime?>("Date");
        public DateTime? OriginalStartTime => IsNew ? null : GetOriginal<DateTime?>("StartTime");
        public DateTime? OriginalEndTime => IsNew ? null : GetOriginal<DateTime?>("EndTime");
        public ts_DataLocation OriginalStage => IsNew ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataLocation_C, ts_DataLocation>(GetOriginal<int>("LocationId"));
        public ts_DataActivityStatus OldActivityStatus => IsNew ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityStatus_C, ts_DataActivityStatus>(GetOriginal<int>("ActivityStatusId"));
        public ts_DataVariant OldVariant => IsNew ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataVariant_C, ts_DataVariant>(GetOriginal<int>("VariantId"));
        /// <summary>Whether the sale and publishing details have been read (or made) yet.</summary>
        public bool IsActivityDetailsInitialised => m_details != null;
        /// <summary>When the activity was created (LC).</summary>
        public DateTime CreateAt => Created;

        /// <summary>What changed since the activity was read (New for a new one).</summary>
        public ActivityChanges ActivityChanges
        {
            get
            {
                if (IsNew) return ActivityChanges.New;
                var changes = ActivityChanges.None;
                if (IsChanged("Date")) changes |= ActivityChanges.DateTime;
                if (IsChanged("StartTime") && GetOriginal<DateTime>("StartTime").TimeOfDay != Start.TimeOfDay) changes |= ActivityChanges.Start;
                if (IsChanged("EndTime") && GetOriginal<DateTime>("EndTime").TimeOfDay != End.TimeOfDay) changes |= ActivityChanges.End;
                if (IsChanged("LocationId")) changes |= ActivityChanges.Location;
                if (IsChanged("ActivityTypeId")) changes |= ActivityChanges.ActivityType;
                if (IsChanged("ActivityStatusId")) changes |= ActivityChanges.ActivityStatus;
                if (IsChanged("VariantId")) changes |= ActivityChanges.ActivityVariant;
                if (IsChanged("IsSecret")) changes |= ActivityChanges.Secret;
                return changes;
            }
        }
        /// <summary>The countdown that created the activity (null for activities made by hand).</summary>
        public Perso.PersBedarf.ts_DataCountDown CreatedByCountDown
        {
            get => CreatedByCountDownId == null ? null
                : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Perso.PersBedarf.ts_DataCountDown_C, Perso.PersBedarf.ts_DataCountDown>(CreatedByCountDownId);
            set => CreatedByCountDownId = value == null || value.IsNew ? null : value.CountDownId;
        }
        /// <summary>The activity type as loaded (the current one for a new activity).</summary>
        public ts_DataActivityType OriginalActivityType => IsNew ? ActivityType
            : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(GetOriginal<int>("ActivityTypeId"));
        /// <summary>A fixed activity is locked: it is not moved, swapped or connected.</summary>
        public bool Locked => IsLocked;
        public bool IsLocked => ActivityStatus?.Status == Jalbeno.DataTypes.Enums.ts_AuffStatus.@fixed;
        /// <summary>Orders activities by start, then by id; any other object sorts first.</summary>
        public int CompareTo(object obj) => obj is ts_DataActivity other ? (Start, ActivityId).CompareTo((other.Start, other.ActivityId)) : 1;
        /// <summary>The current user's right on the activity: write with write permission on its type.</summary>
        public Security.SQLRight Permission => ts_evt.Security?.User == null ? Security.SQLRight.None
            : ActivityType == null || ActivityType.HasCurrentUserWritePermission() ? Security.SQLRight.Write : Security.SQLRight.Read;

        /// <summary>Saves the activity, then its details (read or made through AuffDetails) under its id.</summary>
        public override bool Save(out string message)
        {
            if (!base.Save(out message)) return false;
            if (m_details == null || !m_details.IsDirty && m_details.ActivityId == ActivityId) return true;
            m_details.ActivityId = ActivityId;
            return m_details.Save(out message);
        }

        /// <summary>Whether the activity was deleted.</summary>
        public bool IsDeleted { get; private set; }
        public override bool Delete()
        {
            var deleted = base.Delete();
            IsDeleted |= deleted;
            return deleted;
        }
    }
}
