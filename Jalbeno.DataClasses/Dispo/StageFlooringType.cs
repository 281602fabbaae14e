namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The code stored in StageDetails.StageFlooringType; the tree names none of the codes, so they print as numbers.</summary>
    public enum StageFlooringType
    {
        None = 0
    }
}
