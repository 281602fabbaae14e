/*
 * Fills region-based mail-merge fields of an Aspose Words document with tour costs, tour
 * activities, and bonus data that is grouped by contract, grouped by contract and cost unit, or
 * summed per department. Each method builds a fresh filter handler and node-changing handler. It
 * then passes MailMergeWithRegions a region name and a lambda that wraps a domain converter in a
 * FieldConverterDataSource under that same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Tours;

public static class TourPrintingManager
{
    /// <summary>
    /// Merges three regions in turn: the caller-named region with every tour cost, then the fixed
    /// regions Revenues and Expenses, all sharing one pair of handler instances.
    /// </summary>
    private static void MergeTourCosts(ts_DataTour tour, Document document, string field)
    {
        var filterMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
        var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
        document.MailMergeWithRegions(field, () => new FieldConverterDataSource(new TourCostConverter(tour.TourCosts), field), filterMergeFieldHandler, nodeChangingHandler);
        // Revenues gets only costs whose CostType is flagged Income, and Expenses below gets only
        // those flagged Cost; the Where filter is deferred, so it runs whenever the sequence is
        // enumerated.
        document.MailMergeWithRegions("Revenues", () => new FieldConverterDataSource(new TourCostTypeRevenuesConverter(tour.TourCosts.Where(t => t.CostType.CostOrIncome == CostIncome.Income)), "Revenues"), filterMergeFieldHandler, nodeChangingHandler);
        document.MailMergeWithRegions("Expenses", () => new FieldConverterDataSource(new TourCostTypeExpensesConverter(tour.TourCosts.Where(t => t.CostType.CostOrIncome == CostIncome.Cost)), "Expenses"), filterMergeFieldHandler, nodeChangingHandler);
    }

    private static void MergeTourActivities(ts_DataTour tour, Document document, string field)
    {
        var filterMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
        var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
        // Unlike the cost merge, only the caller-named region is filled, from the tour's activity
        // list.
        document.MailMergeWithRegions(field, () => new FieldConverterDataSource(new ActivityConverter(tour.Activities), field), filterMergeFieldHandler, nodeChangingHandler);
    }

    /// <summary>
    /// The caller groups the bonus roster entries by contract beforehand; the converter only
    /// receives the groups.
    /// </summary>
    private static void MergeGroupedBonusesList(IEnumerable<IGrouping<ts_DataContract, ts_DataBonusRosterData>> bonusGroups, Document document, string field)
    {
        var filterMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
        var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
        document.MailMergeWithRegions(field, () => new FieldConverterDataSource(new BonusGroupConverter(bonusGroups), field), filterMergeFieldHandler, nodeChangingHandler);
    }

    /// <summary>
    /// Works like the contract grouping, but each group key is a contract and cost-unit pair.
    /// </summary>
    private static void MergeGroupedBonusesListByPersonAndCostUnit(IEnumerable<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>> bonusGroups, Document document, string field)
    {
        var filterMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
        var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
        document.MailMergeWithRegions(field, () => new FieldConverterDataSource(new BonusGroupByContractAndCostUnitConverter(bonusGroups), field), filterMergeFieldHandler, nodeChangingHandler);
    }

    /// <summary>
    /// Takes precomputed per-department bonus sums rather than raw roster entries.
    /// </summary>
    private static void MergeDepartmentBonusSums(IList<DepartmentBonusSum> bonusGroups, Document document, string field)
    {
        var filterMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
        var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
        document.MailMergeWithRegions(field, () => new FieldConverterDataSource(new DepartmentBonusSumConverter(bonusGroups), field), filterMergeFieldHandler, nodeChangingHandler);
    }
}
