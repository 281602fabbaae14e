namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The code stored in StageDetails.StageRoomType; the tree names none of the codes, so they print as numbers.</summary>
    public enum StageRoomType
    {
        None = 0
    }
}
