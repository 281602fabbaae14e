/*
 * Ties a person to a production, with a free note, as a row of ProductionPartners; the person is
 * fetched from the data cache by PersonId.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A person partnering in a production (table ProductionPartners).</summary>
    [ts_Table("ProductionPartnerId", "ProductionPartners", "ProductionPartner")]
    public class ts_DataProductionPartner : ts_DataBase
    {
        public int ProductionPartnerId => Get<int>("ProductionPartnerId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>
        /// This is looked up again on each read, so a changed PersonId takes effect at once; it is
        /// null when the cache has no such person.
        /// </summary>
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
    }
}
