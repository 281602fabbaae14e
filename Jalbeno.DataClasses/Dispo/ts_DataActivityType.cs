using Jalbeno.DataTypes.Enums;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A type of activity: performance, rehearsal, ... (table ActivityTypes).</summary>
    [ts_Table("ActivityTypeId", "ActivityTypes", "ActivityType")]
    public class ts_DataActivityType : ts_DataBase
    {
        public int ActivityTypeId => Get<int>("ActivityTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string NameEn { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public string PrintName { get => Get<string>("PrintName"); set => Set("PrintName", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }
        /// <summary>The order of the type among the rehearsals before a premiere (0 where none is set).</summary>
        public int PremSort { get => Get<int?>("PremSort") ?? 0; set => Set("PremSort", value); }
        /// <summary>The type's colours, stored as Win32 colours (empty where none is set).</summary>
        public System.Drawing.Color BackColor { get => ToColor(Get<int?>("BackColor")); set => Set("BackColor", ToWin32(value)); }
        public System.Drawing.Color ForeColor { get => ToColor(Get<int?>("ForeColor")); set => Set("ForeColor", ToWin32(value)); }
        public bool DefaultPrintStartTime { get => Get<bool>("DefaultPrintStartTime"); set => Set("DefaultPrintStartTime", value); }
        public bool DefaultPrintEndTime { get => Get<bool>("DefaultPrintEndTime"); set => Set("DefaultPrintEndTime", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public ActivityTypeCategory Category { get => Get<ActivityTypeCategory>("Category"); set => Set("Category", (short)value); }
        /// <summary>The owner groups allowed to write activities of this type (ActivityTypeGroups), read on each use.</summary>
        public ts_DataActivityTypeGroup_C WritingOwnerGroups => new ts_DataActivityTypeGroup_C(Connection ?? Global.ts_evt.aktConnection, this);
        /// <summary>The type's colours (empty parts where none is set).</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(BackColor, ForeColor);
        private static System.Drawing.Color ToColor(int? win32) => win32.HasValue ? System.Drawing.ColorTranslator.FromWin32(win32.Value) : System.Drawing.Color.Empty;
        private static int? ToWin32(System.Drawing.Color color) => color.IsEmpty ? null : System.Drawing.ColorTranslator.ToWin32(color);
        /// <summary>Public events: public rehearsals and everything after them in the category order.</summary>
        public bool IsPublic => Category >= ActivityTypeCategory.PublicRehearsal;
        public bool IsPerformance => Category >= ActivityTypeCategory.Performance;
        /// <summary>Numbered rehearsals/performances (LfdNr).</summary>
        public bool IsNumbered { get => Get<bool>("LfdNr"); set => Set("LfdNr", value); }
        public bool LfdNr { get => IsNumbered; set => IsNumbered = value; }

        public override string ToString() => Name;

        public string ShortPrintName { get => Get<string>("ShortPrintName"); set => Set("ShortPrintName", value); }
        public string NameEN => NameEn;
        public string ShortNameEN { get => Get<string>("ShortNameEn"); set => Set("ShortNameEn", value); }
        public ActivityTypeCategory ActivityTypeCategory => Category;
        /// <summary>Casts of the type get set-up and clean-up times (role position infos).</summary>
        public bool UseSetupTimes { get => Get<bool>("UseSetupTimes"); set => Set("UseSetupTimes", value); }
        public bool IsCountDownTyp { get => Get<bool>("CountDownTyp"); set => Set("CountDownTyp", value); }
        public bool IsPremiere => Category == ActivityTypeCategory.Premiere;
        /// <summary>Whether activities of the type are milestones of the project plan.</summary>
        public bool IsMileStone { get => Get<bool>("IsMileStone"); set => Set("IsMileStone", value); }
        /// <summary>
        /// Whether an activity of the type keeps its duration when its start or end is moved. The table has no column
        /// for it: a type with a default rehearsal duration (morning or evening) keeps its duration.
        /// </summary>
        public bool KeepDuration => DefaultRehearsalDurationMorning > System.TimeSpan.Zero || DefaultRehearsalDurationEvening > System.TimeSpan.Zero;
        /// <summary>Not before an audience (everything below public rehearsals).</summary>
        public bool IsInternal => !IsPublic;
        /// <summary>A rehearsal not before an audience.</summary>
        public bool IsInternalRehearsal => IsInternal && Category >= ActivityTypeCategory.SoloRehearsal
            && !(Category >= ActivityTypeCategory.TechnicalJob && Category < ActivityTypeCategory.MiscRehearsal);
        /// <summary>A rehearsal with the performers not before an audience (no technical job or rehearsal).</summary>
        public bool IsInternalActerRehearsal => IsInternalRehearsal;
        /// <summary>Played before an audience like a performance (public rehearsals, matinees, ... and performances).</summary>
        public bool IsLikePerformance => IsPublic;
        /// <summary>An end rehearsal (end and general rehearsals, not public).</summary>
        public bool IsEndRehearsal => Category >= ActivityTypeCategory.EndRehearsal && Category < ActivityTypeCategory.PublicRehearsal;

        private ts_DataCastRule_C m_roleGroups;
        /// <summary>The type's cast rules by role type, read on first use.</summary>
        public ts_DataCastRule_C RoleGroups => m_roleGroups ??= IsNew ? new ts_DataCastRule_C(null) : new ts_DataCastRule_C(Connection ?? Global.ts_evt.aktConnection, this);
        /// <summary>Activities of the type are counted as stage rehearsals.</summary>
        public bool CountAsStageRehearsal { get => Get<bool>("CountAsStageRehearsal"); set => Set("CountAsStageRehearsal", value); }

        /// <summary>The default start of a rehearsal of the type in the morning / evening (midnight when none is set).</summary>
        public System.TimeSpan DefaultRehearsalStartMorning => Get<System.TimeOnly?>("DefaultRehearsalStartTimeMorning")?.ToTimeSpan() ?? System.TimeSpan.Zero;
        public System.TimeSpan DefaultRehearsalStartEvening => Get<System.TimeOnly?>("DefaultRehearsalStartTimeEvening")?.ToTimeSpan() ?? System.TimeSpan.Zero;
        /// <summary>The default length of a rehearsal of the type in the morning / evening (stored in minutes).</summary>
        public System.TimeSpan DefaultRehearsalDurationMorning => System.TimeSpan.FromMinutes(Get<int?>("DefaultRehearsalDurationMorning") ?? 0);
        public System.TimeSpan DefaultRehearsalDurationEvening => System.TimeSpan.FromMinutes(Get<int?>("DefaultRehearsalDurationEvening") ?? 0);

        /// <summary>Activities of the type may overlap others (no collision check).</summary>
        public bool NoOverlap { get => Get<bool>("NoOverlap"); set => Set("NoOverlap", value); }

        /// <summary>Whether the current user may write activities of the type: dbo, a type open to all groups, or a write right in one of its groups.</summary>
        public bool HasCurrentUserWritePermission()
        {
            var user = Global.ts_evt.Security?.User;
            if (user == null) return false;
            if (user.IsDbo) return true;
            var groups = WritingOwnerGroups.OwnerGroups;
            return groups.Count == 0 || System.Linq.Enumerable.Any(groups, g => user.RightInGroup(g, Security.ts_DataPermission.ts_PermissionArea.Dispo) >= Security.GroupRight.Write);
        }
        /// <summary>Countdown types make sub-activities; all other types main activities.</summary>
        /// <summary>The countdown type whose templates activities of this type get (ActivityTypes.UseCountDownTypeId).</summary>
        public ts_DataCountDownType UsedCountDownType
        {
            get => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCountDownType_C, ts_DataCountDownType>(Get<int?>("UseCountDownTypeId"));
            set => Set("UseCountDownTypeId", value?.CountDownTypeId);
        }
        public bool IsSubActivityType => IsCountDownTyp;
        public bool IsMainActivityType => !IsCountDownTyp;
        /// <summary>The resource types activities of the type use.</summary>
        public System.Collections.Generic.IList<ts_DataActivityTypeResourceType> ResourceTypes => IsNew ? new System.Collections.Generic.List<ts_DataActivityTypeResourceType>()
            : new ts_DataActivityTypeResourceType_C(Connection ?? Global.ts_evt.aktConnection, this);
    }
}
