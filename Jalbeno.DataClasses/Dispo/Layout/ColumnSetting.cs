namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>The setting of a named column of the scheduling view.</summary>
    public class ColumnSetting : ConfigurableColumnSetting
    {
        public ColumnSetting() { }
        public ColumnSetting(string name) { Name = name; }
        public string Name { get; set; }
    }
}
