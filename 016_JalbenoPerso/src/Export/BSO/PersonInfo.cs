/*
 * Pairs a person id with a personnel number that may be null.
 */
namespace Jalbeno.Perso.Export.BSO
{
    public struct PersonInfo
    {
        public int PersonId { get; set; }
        public long? Personalnummer { get; set; }
    }
}
