/*
 * Builds a printable A4 portrait document for one season: a heading and a five-column table with
 * one row per selected subscription. Each row shows the subscription's percentage, its summed
 * prices per seat group, its valid performances and the problems found. CreateDocument has to
 * start each use, because it stores the settings that InitializeDocument and CreateBody read from
 * fields. Each call replaces both the settings and the document. LoadData pairs each subscription
 * with its performances, and CalculatePrice turns each ticket price into its subscription share.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Properties;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Dispo.Ticketing
{
    public class PrintSubscriptionPricesDocumentBuilder
    {
        private TsDocument m_document;
        private PrintSubscriptionPricesSettings m_settings;

        public TsDocument CreateDocument(PrintSubscriptionPricesSettings settings)
        {
            m_settings = settings;
            InitializeDocument();
            CreateBody();

            return m_document;
        }

        private void InitializeDocument()
        {
            m_document = new TsDocument {OneLinePerTextElement = false};
            m_document.PageMargins.Bottom = 8;
            m_document.PageMargins.Top = 8;
            m_document.PageMargins.Right = 8;
            m_document.PageMargins.Left = 8;
            m_document.PaperKind = PaperKind.A4;
            m_document.Landscape = false;
            m_document.OneLinePerTextElement = false;
            Dependency.Resolve<IDocumentBuilder>().SetFooterDefault(m_document);
        }

        private void CreateBody()
        {
            string heading = string.Format(Resources.PrintSubscriptionPricesDocumentBuilder_Header, m_settings.Season.Name);
            m_document.Elements.Add(new TextElement(m_document, heading));

            var border = new TsBorder();
            border.SetForAllDefault();

            TsFormat format = new TsFormat {Font = ts_evt.DefaultFontTable, Border = border};

            // There is one entry per subscription, in settings order, so table row i+1 belongs to
            // entry i and row 0 is the header.
            List<Tuple<ts_DataSubscription, List <ts_DataActivitySubscription>>> subscriptions = LoadData();

            // The table has 5 columns and one row per subscription, plus the header row.
            TableElement table = new TableElement(m_document, 5, subscriptions.Count + 1) {Format = format};
            table.Cols[0].ColWidth = 20;
            table.Cols[1].ColWidth = 14;
            table.Cols[2].ColWidth = 50;
            table.Cols[3].ColWidth = 55;
            table.Cols[4].ColWidth = 55;
            table.Rows[0].Cells[0].Text = Resources.PrintSubscriptionPricesDocumentBuilder_ColumnSubscription_Caption;
            table.Rows[0].Cells[1].Text = @"+/-%";
            table.Rows[0].Cells[2].Text = Resources.PrintSubscriptionPricesDocumentBuilder_ColumnPrices_Caption;
            table.Rows[0].Cells[3].Text = Resources.PrintSubscriptionPricesDocumentBuilder_ColumnOKPerformances_Caption;
            table.Rows[0].Cells[4].Text = Resources.PrintSubscriptionPricesDocumentBuilder_ColumnInvalid_Performances_Caption;

            int counter = 0;

            // Season prices are keyed first by seating plan, then by the pair (seat group, price
            // category). ToDictionary throws if one plan holds two prices for the same pair. Plans
            // without any price are absent, and the TryGetValue below reports that case.
            Dictionary<ts_DataSeatingPlan, Dictionary<Tuple<ts_DataSeatGroup, ts_DataPriceCategory>, ts_DataTicketPrice>> allTicketPrices = new ts_DataTicketPrice_C(ts_evt.aktConnection, m_settings.Season).GroupBy(n => n.SeatGroup.SeatingPlan).ToDictionary(n => n.Key, n2 => n2.ToDictionary(n => Tuple.Create(n.SeatGroup, n.SeatingPlanPriceCategory.PriceCategory)));

            foreach (Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>> subscription in subscriptions)
            {
                counter++;

                table.Rows[counter].Cells[0].Text = subscription.Item1.Name;
                table.Rows[counter].Cells[1].Text = subscription.Item1.PricePercent.ToString("N2") + @"%";

                // Performances missing a seating plan or an effective price category go to the
                // last column. A performance missing both appears in both lists.
                string performancesWithoutSeatingPlan = subscription.Item2.Where(n => n.Activity.SeatingPlan == null).JoinToString("\n",
                    n => n.Activity.Date.ToShortDateString().AddWithSpace(n.Activity.Title).AddWithSpace(Resources.PrintSubscriptionPricesDocumentBuilder_CreateBody_NoSeatingPlan));

                performancesWithoutSeatingPlan = performancesWithoutSeatingPlan.Add(subscription.Item2.Where(n => n.Activity.EffectivPriceCategory == null).JoinToString("\n",
                    n => n.Activity.Date.ToShortDateString().AddWithSpace(n.Activity.Title).AddWithSpace(Resources.PrintSubscriptionPricesDocumentBuilder_NoPricegroup)), "\n");

                // Only performances that have both a plan and a price category feed the price sums
                // and column 3.
                List<ts_DataActivity> allPerformances = subscription.Item2.Where(n => n.Activity.SeatingPlan != null && n.Activity.EffectivPriceCategory != null).Select(n => n.Activity).ToList();
                var performancesBySeatingPlan = allPerformances.GroupBy(n => n.SeatingPlan);

                string prices = string.Empty;

                foreach (var performances in performancesBySeatingPlan)
                {
                    if (!string.IsNullOrEmpty(prices)) prices += "\n\n"; 
                    // The plan name is added as a prefix only when the subscription spans several
                    // plans. Plan sections are separated by a blank line.
                    if (performancesBySeatingPlan.Count() > 1) prices += performances.Key.Name + ": ";
                    if (performances.Key.SeatGroups.Count == 0)
                    {
                        prices = prices.AddWithSpace(string.Format(Resources.PrintSubscriptionPricesDocumentBuilder_NoSeatingPlanMessage, performances.Key.Name));
                        continue;
                    }

                    Dictionary<Tuple<ts_DataSeatGroup, ts_DataPriceCategory>, ts_DataTicketPrice> priceList;
                    if (!allTicketPrices.TryGetValue(performances.Key, out priceList))
                    {
                        prices = prices.AddWithSpace(string.Format(Resources.PrintSubscriptionPricesDocumentBuilder_NoPricesMessage, performances.Key.Name, m_settings.Season.Name));
                        continue;
                    }

                    // One sum is built per seat group, and the sums are joined with " / " in the
                    // plan's seat group order. A performance whose category has no price in that
                    // seat group adds nothing, so 3 performances with one missing price sum only 2
                    // prices.
                    foreach (ts_DataSeatGroup seatGroup in performances.Key.SeatGroups)
                    {
                        double sum = 0;
                        foreach (ts_DataActivity performance in performances)
                        {
                            ts_DataTicketPrice price;
                            if (!priceList.TryGetValue(Tuple.Create(seatGroup, performance.EffectivPriceCategory), out price))
                            {
                                continue;
                            }
                            sum += CalculatePrice(price.PriceValue, subscription.Item1.PricePercent, m_settings.Charge, m_settings.Rounding);
                        }
                        prices = prices.Add(sum.ToString("N2"), @" / ");
                    }
                }
                table.Rows[counter].Cells[2].Text = prices;

                table.Rows[counter].Cells[3].Text = allPerformances.JoinToString("\n",
                    n => n.Date.ToShortDateString().AddWithSpace(n.Title).AddWithBrackets(n.SeatingPlan.Name + @", " + n.EffectivPriceCategory.ShortName));

                // Item2 holds only regular performances with a loaded activity, so non-regular
                // ones make this count differ. A target count of 0 skips the check.
                if (subscription.Item1.SubscriptionMain.CountPerformances != 0 && subscription.Item2.Count != subscription.Item1.SubscriptionMain.CountPerformances)
                {
                    performancesWithoutSeatingPlan = performancesWithoutSeatingPlan.Add(string.Format(Resources.PrintSubscriptionPricesDocumentBuilder_PerformanceCountCheck, subscription.Item1.SubscriptionMain.CountPerformances, subscription.Item2.Count),
                        "\n");
                }
                table.Rows[counter].Cells[4].Text = performancesWithoutSeatingPlan;
            }

            m_document.Elements.Add(table);
        }

        /// <summary>
        /// Returns the subscription share of one ticket price. The charge is taken off, and the
        /// rest is reduced by the percentage.
        /// </summary>
        private double CalculatePrice(double price, double percent, double charge, Round round)
        {
            double finalPrice = price;
            // Prices at or below the charge, and any price with a zero percent, come back
            // unchanged and unrounded, charge included.
            if (price <= charge || percent == 0)
            {
                return finalPrice;
            }

            // This equals (price - charge) * (1 - percent/100). For example, price 50, charge 2
            // and percent 10 give 50 - (4.8 + 2) = 43.2 before rounding. A negative percent raises
            // the price.
            finalPrice = price - ((price - charge)*percent/100 + charge);
            finalPrice = Rounding.RoundValue(finalPrice, round);
            return finalPrice;
        }

        private List<Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>>> LoadData()
        {
            ts_evt.DataCache.AddRangeDataClass<ts_DataSubscriptionType>(m_settings.Subscriptions);
            ts_DataActivitySubscription_C list = new ts_DataActivitySubscription_C(ts_evt.aktConnection, m_settings.Subscriptions);
            list.LoadActivities(); // Aktivitäts-Objekte mitladen;

            // Drops links without an activity or with a non-regular activity, then groups the rest
            // by subscription id.
            ILookup<int, ts_DataActivitySubscription> lookup = list.Where(n => n.Activity != null && n.Activity.IsRegular).ToLookup(n => n.SubscriptionId);

            List<Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>>> result = new List<Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>>>(m_settings.Subscriptions.Count);
            foreach (ts_DataSubscription subscription in m_settings.Subscriptions)
            {
                // A subscription with no remaining links gets an empty list, because an ILookup
                // returns an empty sequence for a missing key. Performances are sorted by date.
                List<ts_DataActivitySubscription> performances = lookup[subscription.SubscriptionId].OrderBy(n => n.Activity.Date).ToList();
                result.Add(Tuple.Create(subscription, performances));
            }

            return result;
        }
    }
}
