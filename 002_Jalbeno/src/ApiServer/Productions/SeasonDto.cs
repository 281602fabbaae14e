/*
 * Pairs a season's integer id with an optional name for transfer.
 */
namespace Jalbeno.ApiServer.Productions
{
    public class SeasonDto
    {
        public int SeasonId { get; set; }
        public string? Name { get; set; }
    }

}
