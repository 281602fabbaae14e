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

        public override string ToString() => Title;
    }
}
