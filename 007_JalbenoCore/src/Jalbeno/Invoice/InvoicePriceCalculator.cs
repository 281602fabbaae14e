/*
 * Sums the positions of one invoice into tax, net and tax-inclusive totals. This happens once, in
 * the constructor, so the totals do not follow later changes to the invoice.
 */
using Jalbeno.DataClasses;
using System.Linq;
using Jalbeno.DataTypes;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Invoice
{
    public class InvoicePriceCalculator
    {
        public InvoicePriceCalculator([NotNull] ts_DataInvoice invoice)
        {
            // Each += starts from the property's default of 0, so it acts as a plain assignment;
            // an invoice without positions gives 0 for every total.
            TaxTotal += (double)invoice.InvoicePositions.Sum(n => n.TaxValue);
            TaxTotalStandard += (double)invoice.InvoicePositions.Sum(n => n.TaxValueStandard);
            TaxTotalReduced += (double)invoice.InvoicePositions.Sum(n => n.TaxValueReduced);
            TaxTotalForeign += (double)invoice.InvoicePositions.Sum(n => n.TaxValueForeign);

            // Positions whose total is null are filtered out before summing, so they add nothing.
            NetTotal += (double)invoice.InvoicePositions.Where(n => n.TotalNetPrice.HasValue).Sum(
                    n => n.TotalNetPrice.Value);

            EndPriceTotal += (double)invoice.InvoicePositions.Where(n => n.TotalTaxPrice.HasValue).Sum(
                    n => n.TotalTaxPrice.Value);
        }

        public double TaxTotal { get; private set; }

        public double TaxTotalStandard { get; private set; }

        public double TaxTotalReduced { get; private set; }

        public double TaxTotalForeign { get; private set; }

        public double NetTotal { get; private set; }

        public double EndPriceTotal { get; private set; }
    }
}
