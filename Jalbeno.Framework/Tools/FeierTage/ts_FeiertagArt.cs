namespace Jalbeno.Framework.Tools.FeierTage
{
    /// <summary>
    /// Kind of a public holiday.
    /// </summary>
    public enum ts_FeiertagArt
    {
        Gesetzlicher_Feiertag = 0,
        Kirchlicher_Feiertag = 1,
    }
}
