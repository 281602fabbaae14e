namespace Jalbeno.Perso.Export.BSO
{
    /// <summary>The record type of a BSO wage data line.</summary>
    public enum BsoSatzart
    {
        Lohnartendaten = 17,
    }
}
