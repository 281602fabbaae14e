namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How the end time of a scene is printed (ActivityScenes.EndFormatOption).</summary>
    public enum PrintEnd
    {
        /// <summary>Not published (the unset value).</summary>
        NoTime = 0,
        Time = 1,
        Open = 2,
    }
}
