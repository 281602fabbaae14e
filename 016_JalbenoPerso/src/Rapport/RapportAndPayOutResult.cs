/*
 * Holds the figures of one report column: input, time-account, pay-out, transfer and output
 * values. AccountSum and ToString both report only ColumnOutputValue.
 */
namespace Jalbeno.Perso.Rapport
{
    public class RapportAndPayOutResult
    {
        public double ColumnInputValue { get; set; }

        public double TimeAccountValue { get; set; }
        public double OtherTimeAccountValue { get; set; }
        public double PayOutBeforeFactorValue { get; set; }

        public double PayOutAfterFactorValue { get; set; }

        public double ColumnOutputValue { get; set; }

        public double OutgoingTransferToValue { get; set; }

        public double IncomingTransferFromValue { get; set; }

        /// <summary>
        /// True when any of these six values is non-zero. ColumnInputValue and
        /// OtherTimeAccountValue are not checked, so a result with only those two set counts as
        /// empty.
        /// </summary>
        public bool HasValues =>
            TimeAccountValue != 0 ||
            PayOutAfterFactorValue != 0 ||
            PayOutBeforeFactorValue != 0 ||
            ColumnOutputValue != 0 ||
            OutgoingTransferToValue != 0 ||
            IncomingTransferFromValue != 0;

        public double AccountSum => ColumnOutputValue;

        public override string ToString()
        {
            return AccountSum.ToString();
        }
    }
}
