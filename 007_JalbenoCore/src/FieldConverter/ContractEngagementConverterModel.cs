/*
 * Computes cost figures for one contract engagement from the contract model's cost calculation and
 * tax rates looked up for the contract's start date. GetForeignTax takes a percentage of the
 * costs, GetForeignerSoli takes a percentage of that foreign tax, and GetCostsNet subtracts both
 * from the costs. Each tax step yields 0 unless the contract's sales tax type carries the flags it
 * needs.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using System;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    public class ContractEngagementConverterModel
    {
        private readonly ContractConverterModel m_contractConverterModel;
        private readonly ts_DataContractEngagement m_engagement;
        
        /// <summary>
        /// Resolved on the first TaxService access and then reused for the rest of this instance's
        /// life.
        /// </summary>
        private ITaxService m_taxService;
        private ITaxService TaxService
        {
            get { return m_taxService ?? (m_taxService = Dependency.Resolve<ITaxService>()); }
        }

        public ContractEngagementConverterModel(ContractConverterModel contractConverterModel, ts_DataContractEngagement engagement)
        {
            m_contractConverterModel = contractConverterModel;
            m_engagement = engagement;
        }

        /// <summary>
        /// The engagement held by this instance is passed to the shared contract model, which does
        /// the actual cost calculation.
        /// </summary>
        public double GetCosts(Jalbeno.Contract.RehearsalCalculation model)
        {
            return m_contractConverterModel.GetCosts(m_engagement, model);
        }

        /// <summary>
        /// Returns 0 without a sales tax type or without the Foreign flag; otherwise costs times
        /// the rate in percent, rounded to two places with halves away from zero, e.g. costs 1000
        /// at rate 15 give 150.
        /// </summary>
        public double GetForeignTax(Jalbeno.Contract.RehearsalCalculation mode)
        {
            if (!m_contractConverterModel.Data.SalesTaxType.HasValue)
                return 0;
            if (!m_contractConverterModel.Data.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.Foreign)) return 0;
            var tax = TaxService.GetTaxValue(ts_DataTaxes.TaxType.Foreign, m_contractConverterModel.Data.StartOrStartBaseDate);
            return Math.Round(GetCosts(mode) * tax / 100, 2, MidpointRounding.AwayFromZero);
        }

        public double GetForeignerSoli(Jalbeno.Contract.RehearsalCalculation mode)
        {
            if (!m_contractConverterModel.Data.SalesTaxType.HasValue)
                return 0;
            if (!m_contractConverterModel.Data.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.Foreign)) return 0;
            // Needs both the Foreign and Solidarity flags, because its base is the foreign tax
            // rather than the costs.
            if (!m_contractConverterModel.Data.SalesTaxType.Value.IsFlaggedWith(ts_DataTaxes.TaxType.Solidarity)) return 0;
            var tax = TaxService.GetTaxValue(ts_DataTaxes.TaxType.Solidarity, m_contractConverterModel.Data.StartOrStartBaseDate);
            // Example: foreign tax 150 at a 5.5 percent rate gives 8.25.
            return Math.Round(GetForeignTax(mode) * tax / 100, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Continuing the example, 1000 minus 150 minus 8.25 gives 841.75; GetCosts is evaluated
        /// again inside each tax helper.
        /// </summary>
        public double GetCostsNet(Jalbeno.Contract.RehearsalCalculation mode)
        {
            var costs = GetCosts(mode);
            var tax = GetForeignTax(mode);
            var preResult = costs - tax;
            var sol = GetForeignerSoli(mode);
            return preResult - sol;
        }

        public ts_DataContractEngagement Data { get { return m_engagement; } }
    }
}
