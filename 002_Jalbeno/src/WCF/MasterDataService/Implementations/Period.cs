/*
 * Holds a start and end DateTime pair; neither is checked, so End may precede Start.
 */
namespace Jalbeno.WCF.MasterDataService.Implementations
{
    public class Period
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
