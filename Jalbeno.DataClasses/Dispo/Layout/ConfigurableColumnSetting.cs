namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>How a column of the scheduling view is shown: visible or not, and its width.</summary>
    public class ConfigurableColumnSetting
    {
        public bool IsVisible { get; set; } = true;
        public int Width { get; set; }
    }
}
