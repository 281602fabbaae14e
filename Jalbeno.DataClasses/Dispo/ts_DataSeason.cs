using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A season (table Seasons).</summary>
    [ts_Table("SeasonId", "Seasons", "Season")]
    public class ts_DataSeason : ts_DataBase
    {
        public int SeasonId => Get<int>("SeasonId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");
        public System.DateTime Start => Period.Start;
        public System.DateTime Ende => Period.End;

        public override string ToString() => Name;
    }
}
