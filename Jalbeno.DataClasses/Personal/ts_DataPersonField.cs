namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A configurable person field (table PersonFields).</summary>
    [ts_Table("PersonFieldId", "PersonFields", "PersonField")]
    public class ts_DataPersonField : ts_DataBase
    {
        public int PersonFieldId => Get<int>("PersonFieldId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }

        public override string ToString() => Name;
    }
}
