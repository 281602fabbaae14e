/*
 * Wraps one contract and derives its fee totals per engagement. Fee items come from the contract
 * service once per rehearsal calculation mode and are then cached. Gross costs sum every fee item.
 * Foreign tax is a percentage of gross when the sales tax type carries the foreign-tax flag, and
 * the surcharge is a percentage of that tax when the second flag is also set. Net costs subtract
 * both from gross, using tax rates looked up for the contract's start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Contract;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using ts_DataTaxes = Jalbeno.DataClasses.ts_DataTaxes;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using IContractService = Jalbeno.Contract.IContractService;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.FieldConverter;

/// <summary>
/// The model class for the ContractConverter
/// </summary>
public class ContractConverterModel {

    // Member fields

    private readonly ts_DataContract m_contract;
    /// <summary>
    /// One cache per mode, keyed by contract engagement id; each stays null until its mode is first
    /// requested.
    /// </summary>
    private IDictionary<int, List<IFeeItem>> m_feesByEngagementByCast;
    private IDictionary<int, List<IFeeItem>> m_feesByEngagementByCount;
    private ITaxService m_taxService;
    // Constructor

    public ContractConverterModel(ts_DataContract contract) {
        m_contract = contract;
        ConverterPeriod = ts_DateTime.BaseDatePeriod;
    }

    public ContractConverterModel(ts_DataContract contract, Zeitraum period) {
        m_contract = contract;
        ConverterPeriod = period;
    }

    public Zeitraum ConverterPeriod { get; }

    // Properties

    public ts_DataContract Data => m_contract;

    [CanBeNull]
    public ts_DataContractDetails ContractDetail => m_contract?.ContractDetail;

    public double GetCosts(RehearsalCalculation mode) {
        return GetIFeeItem(mode).Sum(n => n.Value.Sum(n2 => n2.Fee));
    }

    /// <summary>
    /// Resolved on first use and then reused for every later rate lookup.
    /// </summary>
    private ITaxService TaxService => m_taxService ?? (m_taxService = Dependency.Resolve<ITaxService>());

    public double GetForeignTax(RehearsalCalculation mode) {
        if (m_contract.SalesTaxType.HasValue)
            if (m_contract.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.ForeignTaxesExpensesInsteadArtist)) {
                var val = TaxService.GetTaxValue(ts_DataTaxes.TaxType.ForeignTaxesExpensesInsteadArtist, m_contract.StartOrStartBaseDate);
                // Example: costs 1000 at rate 15 give 150.00; rounding keeps two decimals and
                // moves midpoints away from zero.
                return Math.Round(GetCosts(mode) * val / 100, 2, MidpointRounding.AwayFromZero);
            }

        return 0D;
    }

    public double GetForeignerSoli(RehearsalCalculation mode) {
        if (m_contract.SalesTaxType.HasValue)
            if (m_contract.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.ForeignTaxesExpensesInsteadArtist))
                if (m_contract.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.ForeignTaxSoli)) {
                    var val = TaxService.GetTaxValue(ts_DataTaxes.TaxType.ForeignTaxSoli, m_contract.StartOrStartBaseDate);
                    // Based on the already rounded foreign tax, so tax 150 at rate 5.5 gives 8.25.
                    return Math.Round(GetForeignTax(mode) * val / 100, 2, MidpointRounding.AwayFromZero);
                }

        return 0D;
    }

    public double GetCostsNet(RehearsalCalculation mode) {
        var costs = GetCosts(mode);

        var foreignerTax = GetForeignTax(mode);
        var costsWithoutForeignTax = costs - foreignerTax;

        var foreignerSoli = GetForeignerSoli(mode);

        // Example: 1000 - 150 - 8.25 = 841.75.
        return costsWithoutForeignTax - foreignerSoli;
    }

    public double GetCosts(ts_DataContractEngagement engagement, RehearsalCalculation mode) {
        // An engagement with no fee items in the chosen mode costs 0.
        if (GetIFeeItem(mode).TryGetValue(engagement.ContractEngagementId, out var iFeeItems))
            return iFeeItems.Sum(n => n.Fee);

        return 0D;
    }

    public IDictionary<int, List<IFeeItem>> GetIFeeItem(RehearsalCalculation mode) {
        if (mode == RehearsalCalculation.ByCast) {
            // An empty result is cached too, so the service is not asked again for this mode.
            m_feesByEngagementByCast ??= GetContractCosts(m_contract, mode);

            return m_feesByEngagementByCast;
        }

        if (mode == RehearsalCalculation.ByRehearsalCountFromContract) {
            m_feesByEngagementByCount ??= GetContractCosts(m_contract, mode);

            return m_feesByEngagementByCount;
        }

        // Any other mode gets a fresh, uncached empty dictionary, so every cost method returns 0
        // for it.
        return new Dictionary<int, List<IFeeItem>>(0);
    }

    private IDictionary<int, List<IFeeItem>> GetContractCosts(ts_DataContract contract, RehearsalCalculation rehearsalCalculation) {
        // Without both dates the service is never called and no fees exist.
        if (!contract.StartDate.HasValue || !contract.EndDate.HasValue)
            return new Dictionary<int, List<IFeeItem>>(0);

        return Dependency.Resolve<IContractService>().CalculateContractCosts(contract, contract.DatePeriod, rehearsalCalculation);
    }

}
