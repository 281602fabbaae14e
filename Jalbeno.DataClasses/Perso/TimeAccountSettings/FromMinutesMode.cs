namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>How the threshold of daily overtime is taken: fixed, or from the day's regular working time.</summary>
    public enum FromMinutesMode
    {
        Fixed = 0,
        Dynamic = 1,
    }
}
