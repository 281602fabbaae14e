using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataTimeAccount_C : ts_DataBase_C<ts_DataTimeAccount>
    {
        public ts_DataTimeAccount_C(TsDBA connection) : base(connection) { }
        public ts_DataTimeAccount_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The free-day account (formula FreieTage; the first by key when several have it); null when there is none.</summary>
        public static ts_DataTimeAccount GetFreeDay()
            => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(
                Global.ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>(), n => n.TimeAccountId), n => n.Formula == ts_DataTimeAccount.eFormula.FreieTage);

        /// <summary>The account of public holidays (formula Feiertage; the first by key); null when there is none.</summary>
        public static ts_DataTimeAccount GetBankHoliday()
            => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(
                Global.ts_evt.DataCache.GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>(), n => n.TimeAccountId), n => n.Formula == ts_DataTimeAccount.eFormula.Feiertage);
    }
}
