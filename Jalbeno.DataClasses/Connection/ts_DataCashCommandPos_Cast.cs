/*
 * A stored link from a payment order position to a cast, with the cast resolved through the shared
 * data cache by CastId.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Connection
{
    /// <summary>The link of a payment order position to a cast it pays (table CashCommandPosCasts).</summary>
    [ts_Table("CashCommandPosCastId", "CashCommandPosCasts", "CashCommandPosCast")]
    public class ts_DataCashCommandPos_Cast : ts_DataBase
    {
        public int CashCommandPosCastId => Get<int>("CashCommandPosCastId");
        public int CashCommandPosId { get => Get<int>("CashCommandPosId"); set => Set("CashCommandPosId", value); }
        public int CastId { get => Get<int>("CastId"); set => Set("CastId", value); }

        public ts_DataCast Cast
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCast_C, ts_DataCast>(CastId);
            // Needs a non-null cast; only its CastId is kept.
            set => CastId = value.CastId;
        }
    }
}
