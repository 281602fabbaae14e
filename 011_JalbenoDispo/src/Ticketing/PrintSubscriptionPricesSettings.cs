/*
 * Holds the input for PrintSubscriptionPricesDocumentBuilder: the season whose ticket prices are
 * read, the subscriptions to list, and the charge and rounding that the price calculation uses.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Ticketing
{
    public class PrintSubscriptionPricesSettings
    {
        public ts_DataSeason Season { get; set; }
        [NotNull]
        public IList<ts_DataSubscription> Subscriptions { get; set; }
        [CanBeNull]
        public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }
        public double Charge { get; set; }
        public Round Rounding { get; set; }
    }
}
