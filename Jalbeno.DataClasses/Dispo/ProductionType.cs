/*
 * Lists the kinds a production can have, stored as a byte. Where two names share one code, either
 * name reads and writes the same stored value.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The kind of a production (Productions.ProductionType, a byte).</summary>
    public enum ProductionType : byte
    {
        Production = 0,
        /// <summary>
        /// An alias of Production, so it converts to and from the same byte, 0.
        /// </summary>
        Produktion = Production,
        SeasonProduction = 1,
        Wiederaufnahme = 2,
        Gastspiel = 3,
        Konzert = 4,
        KonzertMusical = 5,
        Event = 6,
        Veranstaltung = Event,
        AdditionalAppointment = 7,
        FreieEintragung = 8,
        Other = 9,
        Sonstige = Other,
        Virtuell = 10,
        KulTour = 11,
        MagazzinoMuseo = 12,
        Silaiqueen = 13,
    }
}
