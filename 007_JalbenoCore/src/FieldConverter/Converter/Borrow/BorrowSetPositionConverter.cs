/*
 * Turns borrow data into named fields, formatted for output. BorrowSetPositionConverter exposes
 * one borrow position (number, quantity, fees, dates) under "BorrowSetPosition." and routes
 * "resourceObject." and "resource." to converters for the borrowed object and its resource.
 * BorrowSetPriceCalculator computes a whole set's totals once, in its constructor, from all
 * positions and the set's discount, tax and deposit percentages, rounding each derived amount to
 * cents. BorrowSetSumConverter exposes those totals as "Sum." fields formatted "N2". The lookup
 * tables are static and shared across instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Borrow
{
    public class BorrowSetPositionConverter : ConverterBase<ts_DataResourceObjectBorrow>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        static BorrowSetPositionConverter()
        {
            // m_subConverter is declared further down without an initializer, so this assignment
            // is its only value.
            m_subConverter = new Dictionary<string, Func<ts_DataResourceObjectBorrow, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                 {
                                     { "resourceObject.", GetResourceObjectConverter },
                                     { "resource.", GetResourceConverter }
                                 };

            // "pos" uses "N0" (no decimals), while quantity and money use "N2". Only "description"
            // uses null-conditional access and yields null when the position or its ResourceObject
            // is missing; the other lambdas read data directly. The date fields pass no format
            // string.
            FieldsLookup = new IConverterField[]
                               {
                                   new DynamicConverterField<ts_DataResourceObjectBorrow>("pos", string.Empty, (data, sett, dict) => data.Position.ToString("N0")),
                                   new DynamicNumberConverterField<ts_DataResourceObjectBorrow>("quantity", string.Empty, data => (double?) data.Quantity, "N2"),
                                   new DynamicConverterField<ts_DataResourceObjectBorrow>("description", string.Empty, (data, sett, dict) => data?.ResourceObject?.ToString()),
                                   new DynamicConverterField<ts_DataResourceObjectBorrow>("note", string.Empty, (data, sett, dict) => data.Note),
                                   new DynamicNumberConverterField<ts_DataResourceObjectBorrow>("price", string.Empty, data => (double?) data.RentalFee, "N2"),
                                   new DynamicNumberConverterField<ts_DataResourceObjectBorrow>("cleaningprice", string.Empty, data => (double?) data.CleaningCost, "N2"),
                                   new DynamicNumberConverterField<ts_DataResourceObjectBorrow>("priceTotal", string.Empty, data => (double?) data.TotalNetPrice, "N2"),
                                   new DynamicNumberConverterField<ts_DataResourceObjectBorrow>("cleaningpriceTotal", string.Empty, data => (double?) data.TotalNetCleaningPrice, "N2"),
                                   new DynamicDateTimeConverterField<ts_DataResourceObjectBorrow>("startDate", n => n.StartDate),
                                   new DynamicDateTimeConverterField<ts_DataResourceObjectBorrow>("endDate", n => n.EndDate),
                                   new DynamicDateTimeConverterField<ts_DataResourceObjectBorrow>("expectedEndDate", n => n.ExpectedEndDate)
                               }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }

        public BorrowSetPositionConverter([CanBeNull] ts_DataResourceObjectBorrow data)
            : base(data)
        {
        }

        public BorrowSetPositionConverter([CanBeNull] IList<ts_DataResourceObjectBorrow> data)
            : base(data)
        {
        }

        public BorrowSetPositionConverter([CanBeNull] IEnumerable<ts_DataResourceObjectBorrow> data)
            : base(data)
        {
        }

        /// <summary>
        /// With no resource object, an EmptyConverter is returned, so "resource." keys do not reach
        /// a null resource. objectBorrow itself is dereferenced and must be non-null.
        /// </summary>
        private static IConverter GetResourceConverter(ts_DataResourceObjectBorrow objectBorrow)
        {
            if (objectBorrow.ResourceObject == null)
            {
                return new EmptyConverter();
            }
            return new ResourceConverter(objectBorrow.ResourceObject?.Resource);
        }

        /// <summary>
        /// Same guard as GetResourceConverter, but the converter is built for the resource object
        /// itself.
        /// </summary>
        private static IConverter GetResourceObjectConverter(ts_DataResourceObjectBorrow objectBorrow)
        {
            if (objectBorrow.ResourceObject == null)
            {
                return new EmptyConverter();
            }
            return new ResourceObjectConverter(objectBorrow.ResourceObject);
        }

        public override string FieldNamePrefix { get; } = "BorrowSetPosition.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Assigned in the static constructor above.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataResourceObjectBorrow, IConverter>> m_subConverter;

        public override Dictionary<string, Func<ts_DataResourceObjectBorrow, IConverter>> SubConverter => m_subConverter;
    }

    public class BorrowSetPriceCalculator
    {
        public BorrowSetPriceCalculator([NotNull] ts_DataResourceObjectBorrowSet borrowSet)
        {
            // Although the parameter is marked NotNull, null is handled by returning early. Every
            // amount then stays 0 and DepositPercentage stays null.
            if (borrowSet == null)
            {
                return;
            }
            // Only positions that have a TotalNetPrice are summed, and nulls are skipped. The sum
            // is rounded to cents away from zero: positions 12.50, null and 7.255 sum to 19.755,
            // which becomes 19.76.
            ListPrice = Math.Round(borrowSet.BorrowSetPositions.Where(n => n.TotalNetPrice.HasValue).Sum(n => n.TotalNetPrice.Value), 2, MidpointRounding.AwayFromZero);
            ListCleaningPrice = Math.Round(borrowSet.BorrowSetPositions.Where(n => n.TotalNetCleaningPrice.HasValue).Sum(n => n.TotalNetCleaningPrice.Value), 2, MidpointRounding.AwayFromZero);

            if (borrowSet.DiscountPercentage != null)
            {
                DiscountPercentage = borrowSet.DiscountPercentage.Value;
                // The discount applies to the list price: 19.76 × 10 / 100 = 1.976, which rounds
                // to 1.98.
                DiscountValue = Math.Round(ListPrice * borrowSet.DiscountPercentage.Value / 100, 2, MidpointRounding.AwayFromZero);
            }
            if (borrowSet.TaxPercentage != null)
            {
                TaxPercentage = borrowSet.TaxPercentage.Value;
                // Tax is charged on the discounted list price, so DiscountValue must already be
                // set: (19.76 − 1.98) × 19 / 100 = 3.3782, which rounds to 3.38. Without a
                // discount percentage, DiscountValue is 0 and the tax falls on the full list
                // price.
                PositionTax = Math.Round((ListPrice - DiscountValue) * borrowSet.TaxPercentage.Value / 100, 2, MidpointRounding.AwayFromZero);
            }

            if (borrowSet.DepositPercentage != null)
            {
                // The deposit is taken on the undiscounted list price: 19.76 × 20 / 100 = 3.952,
                // which rounds to 3.95.
                DepositValue = Math.Round(ListPrice * borrowSet.DepositPercentage.Value / 100, 2, MidpointRounding.AwayFromZero);
                DepositPercentage = borrowSet.DepositPercentage.Value;
            }
            if (borrowSet.TaxPercentage != null)
            {
                // The cleaning price is taxed at the same percentage and is not discounted: 5.00 ×
                // 19 / 100 = 0.95.
                LumpSumTax = Math.Round(ListCleaningPrice * borrowSet.TaxPercentage.Value / 100, 2, MidpointRounding.AwayFromZero);
            }
        }

        public decimal ListCleaningPrice { get; }

        public decimal ListPrice { get; }

        public decimal DiscountValue { get; }

        public decimal DiscountPercentage { get; }

        /// <summary>
        /// With the example figures: 19.76 − 1.98 = 17.78.
        /// </summary>
        public decimal PositionNet => ListPrice - DiscountValue;

        public decimal PositionTax { get; }

        /// <summary>
        /// Adds the undiscounted cleaning price: 17.78 + 5.00 = 22.78.
        /// </summary>
        public decimal TotalNet => PositionNet + ListCleaningPrice;

        public decimal LumpSumTax { get; }

        public decimal TaxPercentage { get; }

        /// <summary>
        /// 3.38 + 0.95 = 4.33.
        /// </summary>
        public decimal TotalTax => PositionTax + LumpSumTax;

        /// <summary>
        /// Price without deposit: 22.78 + 4.33 = 27.11.
        /// </summary>
        public decimal Total => TotalNet + TotalTax;
        
        /// <summary>
        /// Stays null when the set has no deposit percentage, while the other percentages default
        /// to 0.
        /// </summary>
        public decimal? DepositPercentage { get; }
        public decimal DepositValue { get; }
        /// <summary>
        /// Adds the deposit on top of the taxed total: 27.11 + 3.95 = 31.06. The deposit itself is
        /// not taxed.
        /// </summary>
        public decimal TotalEnd => TotalNet + TotalTax + DepositValue;
    }
    public class BorrowSetSumConverter : ConverterBase<BorrowSetPriceCalculator>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        static BorrowSetSumConverter()
        {
            // Each amount is cast from decimal to double? for the number field, and the second
            // argument is the field's description text. DepositPercentage is already nullable, so
            // depositPercentage can be empty while the other fields always have a value.
            FieldsLookup = new IConverterField[]
                               {
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("listPrice", "Listenpreis der Positionen", data => (double?) data.ListPrice,"N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("CleaninglistPrice", "Reinigungspreispreis der Positionen", data => (double?) data.ListCleaningPrice,"N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("discountValue", "Rabatt Wert", data => (double?) data.DiscountValue, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("discountPercentage", "Rabatt %", data => (double?) data.DiscountPercentage, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("positionsNetPrice", "Nettopreis der Positionen (rabattiert)", data => (double?) data.PositionNet, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("positionsTax", "Steuer auf Positionen", data => (double?) data.PositionTax, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("lumpSumTax", "Steuer auf Reinigungspreis", data => (double?) data.LumpSumTax, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("netPrice", "Nettopreis", data => (double?) data.TotalNet, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("totalTaxValue", "Steuer Wert", data => (double?) data.TotalTax, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("taxPercentage", "Steuer %", data => (double?) data.TaxPercentage, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("price", "Preis ohne Kaution", data => (double?) data.Total, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("depositValue", "Kaution Wert", data => (double?) data.DepositValue, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("depositPercentage", "Kaution % (auf Listenpreis)", data => (double?)data.DepositPercentage, "N2"),
                                   new DynamicNumberConverterField<BorrowSetPriceCalculator>("endPrice", "Preis mit Kaution", data => (double?) data.TotalEnd, "N2")
                               }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Takes a calculator that was already computed for a borrow set, and may be null.
        /// </summary>
        public BorrowSetSumConverter([CanBeNull] BorrowSetPriceCalculator data)
            : base(data)
        {
        }

        /// <summary>
        /// Prefix that the sum field names are placed under.
        /// </summary>
        private readonly string m_fieldNamePrefix = "Sum.";

        public override string FieldNamePrefix => m_fieldNamePrefix;

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
