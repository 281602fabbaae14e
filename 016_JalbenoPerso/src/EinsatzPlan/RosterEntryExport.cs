/*
 * Declares an export entry point that takes a sequence of contracts.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class RosterEntryExport
    {
        public void Export(System.Collections.Generic.IEnumerable<ts_DataContract> contracts)
        {
        }
    }
}
