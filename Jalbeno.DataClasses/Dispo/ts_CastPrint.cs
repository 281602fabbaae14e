namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How a role's cast appears in print (Roles.PrintMode, a byte; Keine is the database default).</summary>
    public enum ts_CastPrint : byte
    {
        Keine = 0,
        Yes = 1,
        Optional = 2,
        AutoEmpty = 3,
        NotDisplayed = 4,
        IsPrintRole = 5,
        OnlyForInternalUse = 6,
        Rehearsal = 7,
    }
}
