namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The code stored in StageDetails.AuditoriumFloorFlatnessType; the tree names none of the codes, so they print as numbers.</summary>
    public enum AuditoriumFloorFlatnessType
    {
        None = 0
    }
}
