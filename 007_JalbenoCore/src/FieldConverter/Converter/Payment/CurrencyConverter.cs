/*
 * Exposes a currency under the "currency." prefix as its name, symbol, ISO code and default rate,
 * with the rate formatted with "N2".
 */
using Jalbeno.DataClasses.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    public class CurrencyConverter : ConverterBase<ts_DataCurrency>
    {
        public CurrencyConverter(ts_DataCurrency currency)
                : base(currency) 
        {
            // Unlike the other converters, this table is built in the instance constructor, so
            // each new CurrencyConverter replaces the static FieldsLookup that all instances
            // return from Fields. Keys match case-insensitively, so "ISOCODE" finds the ISO code.
            FieldsLookup = new IConverterField[] {
                new DynamicConverterField<ts_DataCurrency>("name" , (item, setting) => item.CurrencyName),
                new DynamicConverterField<ts_DataCurrency>("symbol" , (item, setting) => item.CurrencySymbol),
                new DynamicConverterField<ts_DataCurrency>("isoCode" , (item, setting) => item.CurrencyISOCode),
                new DynamicNumberConverterField<ts_DataCurrency>("defaultrate" , (item) => item.DefaultCurrencyRate, "N2")

            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }
        public override string FieldNamePrefix => "currency.";
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        private static Dictionary<string, IConverterField> FieldsLookup;
    }
}
