namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The period overtime is computed for.</summary>
    public enum OvertimeTypes
    {
        Daily = 0,
        Monthly4_348 = 1,
    }
}
