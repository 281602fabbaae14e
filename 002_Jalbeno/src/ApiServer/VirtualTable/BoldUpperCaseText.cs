/*
 * Holds optional text plus a flag telling whether a condition was fulfilled.
 */
namespace Jalbeno.ApiServer.VirtualTable
{
    public class BoldUpperCaseText
    {
        public string? Text { get; set; }
        public bool ConditionFulfilled { get; set; }
    }

}
