namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How the start time of a scene is printed (ActivityScenes.StartFormatOption).</summary>
    public enum PrintStart
    {
        /// <summary>Not published (the unset value).</summary>
        NoTime = 0,
        Time = 1,
        Beginning = 2,
    }
}
