namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A function (staff position) of a Bühnenjahrbuch subdivision; contracts name it by their BJB task number.</summary>
    [ts_Table("FunctionId", "BuehnenJahrbuchFunctions", "BJBFunctions")]
    public class ts_DataBuehnenJahrbuchFunction : ts_DataBase
    {
        public int FunctionId => Get<int>("FunctionId");
        public int SubdivisionId { get => Get<int>("SubdivisionId"); set => Set("SubdivisionId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        /// <summary>Whether the persons of the function are listed by gender.</summary>
        public bool SortByGender { get => Get<bool>("SortByGender"); set => Set("SortByGender", value); }

        public override string ToString() => Name;
    }
}
