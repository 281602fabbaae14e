using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A production (table Productions).</summary>
    [ts_Table("ProductionId", "Productions", "Production")]
    public class ts_DataProduction : ts_DataBase
    {
        /// <summary>The production type of a plan container: free entries whose text is the activity's note.</summary>
        public const byte PlanContainer = (byte)ProductionType.FreieEintragung;

        public int ProductionId => Get<int>("ProductionId");
        public string Title { get => Get<string>("Title"); set => Set("Title", value); }
        /// <summary>The roles of the production.</summary>
        public System.Collections.Generic.IList<ts_DataRole> Roles => IsNew ? new System.Collections.Generic.List<ts_DataRole>()
            : new ts_DataRole_C(Connection ?? ts_evt.aktConnection, new RoleFilter { Production = this });
        public string OriginalTitle { get => Get<string>("OriginalTitle"); set => Set("OriginalTitle", value); }
        public string ProductionCode { get => Get<string>("ProductionCode"); set => Set("ProductionCode", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int? WorkVersionId { get => Get<int?>("WorkVersionId"); set => Set("WorkVersionId", value); }
        public ProductionType ProductionType { get => Get<ProductionType>("ProductionType"); set => Set("ProductionType", (byte)value); }
        /// <summary>A production of several parts: its roles are told apart by the part's title.</summary>
        public bool IsMultiPart => WorkVersionId != null;

        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        public int GenreId { get => Get<int>("GenreId"); set => Set("GenreId", value); }
        public ts_DataGenre Genre => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataGenre_C, ts_DataGenre>(GenreId);
        /// <summary>The daily schedule section the production's rehearsals are listed in.</summary>
        public int DailyScheduleRehearsalSectionId { get => Get<int>("DailyScheduleRehearsalSectionId"); set => Set("DailyScheduleRehearsalSectionId", value); }
        public ts_DataDailyScheduleSections DailyScheduleRehearsalSection
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDailyScheduleSections_C, ts_DataDailyScheduleSections>(DailyScheduleRehearsalSectionId);

        private System.Collections.Generic.List<ts_DataProductionInSeason> m_seasons;

        /// <summary>The production's entries per season (read on first use) and the seasons they name.</summary>
        public System.Collections.Generic.IList<ts_DataProductionInSeason> ProductionSeasons => m_seasons ??= IsNew ? new System.Collections.Generic.List<ts_DataProductionInSeason>()
            : new ts_DataProductionInSeason_C(Connection ?? ts_evt.aktConnection, this).ToList();
        public System.Collections.Generic.IList<ts_DataSeason> Seasons => ProductionSeasons.Select(n => n.Season).Where(n => n != null).ToList();

        private System.Collections.Generic.List<ts_DataProductionTimeFlow> m_timeFlows;

        /// <summary>The entries of the production's time flow by position, read on first use.</summary>
        public System.Collections.Generic.IList<ts_DataProductionTimeFlow> ProductionTimeFlows => m_timeFlows ??= IsNew ? new System.Collections.Generic.List<ts_DataProductionTimeFlow>()
            : new ts_DataProductionTimeFlow_C(Connection ?? ts_evt.aktConnection, this).ToList();

        /// <summary>The parts of the production in time flow order, each once: the productions played in it and itself for its own entries.</summary>
        public System.Collections.Generic.IList<ProductionChild> ProductionParts
            => ProductionTimeFlows.GroupBy(f => f.ChildProductionId ?? ProductionId).Select(g => new ProductionChild(g.First())).ToList();

        public override string ToString() => Title;
    }
}
