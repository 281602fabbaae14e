namespace Jalbeno.DataClasses.Perso
{
    /// <summary>One statutory break: DurationMinutes of break are due when the working time exceeds AfterWorkingMinutes.</summary>
    public class BreakRule
    {
        public int AfterWorkingMinutes { get; set; }
        public int DurationMinutes { get; set; }
    }
}
