/*
 * Carries the cash day and running file number that BsoHeaderRecord writes into its header line.
 */
using System;

namespace Jalbeno.Perso.Export.BSO
{
    public class HeaderData
    {
        public DateTime CashDay { get; set; }
        public int FileNumber { get; set; }
    }
}
