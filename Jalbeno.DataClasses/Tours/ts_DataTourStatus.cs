/*
 * Defines a tour status row with a full name, a short name and a sort number.
 */
namespace Jalbeno.DataClasses.Tours
{
    /// <summary>A status a tour can have (table TourStatuses).</summary>
    [ts_Table("TourStatusId", "TourStatuses", "TourStatus")]
    public class ts_DataTourStatus : ts_DataBase
    {
        public int TourStatusId => Get<int>("TourStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        /// <summary>
        /// Lists and text therefore show the full name, not the short one.
        /// </summary>
        public override string ToString() => Name;
    }
}
