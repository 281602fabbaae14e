/*
 * Row of the CountDownTypes table, holding a name and the AddPerformanceCountDown flag through the
 * base column accessors; ToString gives the name.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A kind of countdown (table CountDownTypes).</summary>
    [ts_Table("CountDownTypeId", "CountDownTypes", "CountDownType")]
    public class ts_DataCountDownType : ts_DataBase
    {
        public int CountDownTypeId => Get<int>("CountDownTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public bool AddPerformanceCountDown { get => Get<bool>("AddPerformanceCountDown"); set => Set("AddPerformanceCountDown", value); }

        public override string ToString() => Name;
    }
}
