namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The code stored in StageDetails.AuditoriumFlooringType; the tree names none of the codes, so they print as numbers.</summary>
    public enum AuditoriumFlooringType
    {
        None = 0
    }
}
