/*
 * Country row with its key, codes, a name and an English name.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A country (table Countries).</summary>
    [ts_Table("CountryId", "Countries", "Country")]
    public class ts_DataCountry : ts_DataBase
    {
        public int CountryId => Get<int>("CountryId");
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>
        /// The property reads and writes the column NameEn, not a column named Name_En.
        /// </summary>
        public string Name_En { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public string TwoLetterCode { get => Get<string>("TwoLetterCode"); set => Set("TwoLetterCode", value); }

        /// <summary>
        /// A country's text is its Name, which may be null.
        /// </summary>
        public override string ToString() => Name;
    }
}
