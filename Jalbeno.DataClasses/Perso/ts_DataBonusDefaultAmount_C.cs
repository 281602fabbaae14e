/*
 * Loads ts_DataBonusDefaultAmount rows, either unrestricted or only those whose BonusId matches
 * the given bonus, which must not be null.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataBonusDefaultAmount_C : ts_DataBase_C<ts_DataBonusDefaultAmount>
    {
        public ts_DataBonusDefaultAmount_C(TsDBA connection) : base(connection) { }
        public ts_DataBonusDefaultAmount_C(TsDBA connection, ts_DataBonus bonus) : base(connection, new ByColumn("BonusId", bonus.BonusId), null) { }
    }
}
