using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A person set for a role for a time (table BasicCasts): the first cast or an understudy (UnderstudyPosition 1 is
    /// the first basic cast, 2 the second, ...). An empty start or end leaves the period open.
    /// </summary>
    [ts_Table("BasicCastId", "BasicCasts", "BasicCast")]
    public class ts_DataBasicCast : ts_DataBase
    {
        public int BasicCastId => Get<int>("BasicCastId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public byte UnderstudyPosition { get => Get<byte>("UnderstudyPosition"); set => Set("UnderstudyPosition", value); }
        public short GroupPosition { get => Get<short>("GroupPosition"); set => Set("GroupPosition", value); }
        public bool IsSecret { get => Get<bool>("IsSecret"); set => Set("IsSecret", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value?.Date); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value?.Date); }

        public Zeitraum Period
        {
            get => GetPeriod("StartDate", "EndDate");
            set
            {
                StartDate = value.Start == DateTime.MinValue ? null : value.Start;
                EndDate = value.End.Date == DateTime.MaxValue.Date ? null : value.End;
            }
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

        /// <summary>The person as loaded, before an unsaved change (null for a new cast).</summary>
        public ts_DataPerson OldPerson => IsNew ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(GetOriginal<int>("PersonId"));

        /// <summary>Whether the cast was deleted.</summary>
        public bool IsDeleted { get; private set; }
        public override bool Delete()
        {
            var deleted = base.Delete();
            IsDeleted |= deleted;
            return deleted;
        }

        /// <summary>The repertoire category of the cast position (its understudy position, in the module of the role's owner group).</summary>
        public ts_DataRepertoireCategory BasicCastCategory { get => System.Linq.Enumerable.FirstOrDefault(ts_evt.DataCache.GetMasterDataList<ts_DataRepertoireCategory_C, ts_DataRepertoireCategory>(),
            n => n.UnderstudyPosition == UnderstudyPosition && (Role?.OwnerGroup == null || n.ShowInModul == Role.OwnerGroup.Modul)); set { if (value != null) UnderstudyPosition = value.UnderstudyPosition; } }
        public string BasicCastCategoryName => BasicCastCategory?.Name ?? string.Empty;
        public string BasicCastCategoryCode => BasicCastCategory?.Code ?? string.Empty;

        /// <summary>
        /// The cast's period as "start - end" in the format when it is narrower than the season (always when asked),
        /// an open side standing for the season's; empty otherwise.
        /// </summary>
        public string GetSpecialPeriodText(ts_DataSeason season, string format) => GetSpecialPeriodText(season, format, false);

        public string GetSpecialPeriodText(ts_DataSeason season, string format, bool always)
        {
            var start = StartDate ?? season.Period.Start;
            var end = EndDate ?? season.Period.End;
            if (!always && start.Date <= season.Period.Start.Date && end.Date >= season.Period.End.Date) return string.Empty;
            return $"{start.ToString(format)} - {end.ToString(format)}";
        }
    }
}
