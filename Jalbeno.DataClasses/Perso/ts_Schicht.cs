namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The shift slot of a duty-roster day (1 to 3, <see cref="WorkShift.ShiftNo"/>). The other names are the same
    /// three slots as the callers name them: the first is the day's (main) work shift, then the late and the night shift.
    /// </summary>
    public enum ts_Schicht
    {
        ts_S1 = 1,
        Early = ts_S1, Frueh = ts_S1, Früh = ts_S1, Erste = ts_S1, First = ts_S1, S1 = ts_S1, Schicht_1 = ts_S1, Schicht1 = ts_S1,
        Shift1 = ts_S1, Shift_1 = ts_S1, Tagdienst = ts_S1, ts_Tag = ts_S1, TagA = ts_S1, Arbeit = ts_S1, ArbeitsschichtOrginal = ts_S1,
        ts_S2 = 2,
        Late = ts_S2, Spaet = ts_S2, Spät = ts_S2, Zweite = ts_S2, S2 = ts_S2, Schicht_2 = ts_S2, Schicht2 = ts_S2, Spaetdienst = ts_S2,
        ts_S3 = 3,
        Night = ts_S3, Nacht = ts_S3, Dritte = ts_S3, S3 = ts_S3, Schicht_3 = ts_S3, Schicht3 = ts_S3, Nachtdienst = ts_S3,
    }
}
