/*
 * Maps one Subscriptions row. Scalar columns are read and written through the base Get and Set,
 * and Season, SubscriptionMain and ContactPerson look up their stored ids in the shared data
 * cache. Colors turns the stored BackColor and ForeColor values into drawing colours anew on every
 * read.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A subscription of a season (table Subscriptions).</summary>
    [ts_Table("SubscriptionId", "Subscriptions", "Subscription")]
    public class ts_DataSubscription : ts_DataBase
    {
        public int SubscriptionId => Get<int>("SubscriptionId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string LongName { get => Get<string>("LongName"); set => Set("LongName", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public int SeasonId { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        /// <summary>
        /// The type id is nullable; when it is unset, SubscriptionMain gives null without a cache
        /// lookup.
        /// </summary>
        public int? SubscriptionTypeId { get => Get<int?>("SubscriptionTypeId"); set => Set("SubscriptionTypeId", value); }
        /// <summary>
        /// The percentage is stored and returned unchanged; nothing here applies it to a price.
        /// </summary>
        public double PricePercent { get => Get<double>("PricePercent"); set => Set("PricePercent", value); }
        /// <summary>
        /// Places reads and writes the PersonCount column.
        /// </summary>
        public short? Places { get => Get<short?>("PersonCount"); set => Set("PersonCount", value); }
        public int? ContactPersonId { get => Get<int?>("ContactPersonId"); set => Set("ContactPersonId", value); }
        public ts_DataSeason Season => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSeason_C, ts_DataSeason>(SeasonId);
        /// <summary>The subscription's type.</summary>
        public ts_DataSubscriptionType SubscriptionMain => SubscriptionTypeId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSubscriptionType_C, ts_DataSubscriptionType>(SubscriptionTypeId.Value);
        /// <summary>
        /// A null ContactPersonId gives null without touching the cache.
        /// </summary>
        public ts_DataPerson ContactPerson => ContactPersonId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(ContactPersonId.Value);

        /// <summary>The subscription's colours (Win32 colours in BackColor/ForeColor; empty parts where none is set).</summary>
        public Jalbeno.Framework.BackAndForeColor Colors => new Jalbeno.Framework.BackAndForeColor(
            GetValue("BackColor") is { } back ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(back)) : System.Drawing.Color.Empty,
            GetValue("ForeColor") is { } fore ? System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(fore)) : System.Drawing.Color.Empty);

        public override string ToString() => Name;
    }
}
