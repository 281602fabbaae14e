namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A department of the Deutsches Bühnenjahrbuch (the yearbook's top level of staff functions).</summary>
    [ts_Table("DepartmentId", "BuehnenJahrbuchDepartments", "BJBDepartments")]
    public class ts_DataBuehnenJahrbuchDepartment : ts_DataBase
    {
        public int DepartmentId => Get<int>("DepartmentId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}
