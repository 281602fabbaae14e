namespace Jalbeno.Perso.Export.Telvalix
{
    /// <summary>
    /// The numbers are written into the file as record type codes, so they must not be changed.
    /// </summary>
    public enum Satzart
    {
        /// <summary>
        /// Monatszeitsalden
        /// </summary>
        Monatszeitsalden = 15,

        /// <summary>
        /// Lohnarten
        /// </summary>
        Lohnarten = 17
    }
}
