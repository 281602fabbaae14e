/*
 * Links a person to a contact category as one row of PersonInCategories; the category itself is
 * looked up in the data cache by PersonCategoryId.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contact category a person is in (table PersonInCategories).</summary>
    [ts_Table("PersonInCategoryId", "PersonInCategories", "PersonInCategory")]
    public class ts_DataPersonInCategory : ts_DataBase
    {
        public int PersonInCategoryId => Get<int>("PersonInCategoryId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int PersonCategoryId { get => Get<int>("PersonCategoryId"); set => Set("PersonCategoryId", value); }

        /// <summary>
        /// This is null when the cache holds no category with that id.
        /// </summary>
        public ts_DataContactCategory ContactCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContactCategory_C, ts_DataContactCategory>(PersonCategoryId);
    }
}
