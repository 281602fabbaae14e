namespace Jalbeno.DataClasses.Global
{
    /// <summary>A German federal state (the house's region, e.g. for its public holidays).</summary>
    public enum Land
    {
        BadenWuerttemberg,
        Bayern,
        Berlin,
        Brandenburg,
        Bremen,
        Hamburg,
        Hessen,
        MecklenburgVorpommern,
        Niedersachsen,
        NordrheinWestfalen,
        RheinlandPfalz,
        Saarland,
        Sachsen,
        SachsenAnhalt,
        SchleswigHolstein,
        Thueringen,
    }
}
