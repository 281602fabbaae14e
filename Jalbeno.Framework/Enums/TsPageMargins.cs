namespace Jalbeno.Framework.Enums
{
    /// <summary>
    /// Page margins in millimetres.
    /// </summary>
    public class TsPageMargins
    {
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
    }
}
