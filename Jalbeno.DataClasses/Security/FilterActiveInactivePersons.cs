namespace Jalbeno.DataClasses.Security
{
    /// <summary>Which persons a person filter keeps by their inactive flag; the several names of each choice are the callers'.</summary>
    public enum FilterActiveInactivePersons
    {
        Both = 0,
        All = Both,
        ActiveOnly = 1,
        Active = ActiveOnly,
        Activ = ActiveOnly,
        Actives = ActiveOnly,
        Aktive = ActiveOnly,
        OnlyActive = ActiveOnly,
        AllowActive = ActiveOnly,
        InactiveOnly = 2,
    }
}
