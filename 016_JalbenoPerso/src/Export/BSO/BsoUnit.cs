namespace Jalbeno.Perso.Export.BSO
{
    /// <summary>The unit of a BSO wage data line: hours, days, or an amount in euros (counts too).</summary>
    public enum BsoUnit
    {
        Stunden = 1,
        Tage = 2,
        Euro = 3,
    }
}
