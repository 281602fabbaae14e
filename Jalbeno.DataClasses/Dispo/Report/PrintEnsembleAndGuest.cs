namespace Jalbeno.DataClasses.Dispo.Report
{
    /// <summary>
    /// The contract type a confirmation letter is printed for (ensemble members, guests). Stored as its number; no
    /// caller names a value.
    /// </summary>
    public enum PrintEnsembleAndGuest
    {
    }
}
