/*
 * Exposes cost centers under the "costcenter." prefix: "Number" gives the number, while "Name" and
 * "Description" both return the description text. Two sub-converters follow links from a center:
 * "MainCostCenter." recurses into this same converter for the parent center, and "PersonInCharge."
 * passes the responsible person to a ContactConverter. Both lookups are static and
 * case-insensitive, and every instance shares them.
 */
using Jalbeno.Framework.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    public class CostCenterConverter : ConverterBase<ts_DataCostCenter>
    {
        private static readonly Dictionary<string, IConverterField> m_fields = new IConverterField[]
        {
            new DynamicConverterField<ts_DataCostCenter>("Number", (center, setting) => center.Number),
            new DynamicConverterField<ts_DataCostCenter>("Name", (center, setting) => center.Description),
            new DynamicConverterField<ts_DataCostCenter>("Description", (center, setting) => center.Description)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, Func<ts_DataCostCenter, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataCostCenter, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
             ["MainCostCenter."] = cc =>
             {
                 // A null center still gets a converter over no record, and a center without a
                 // parent gets an EmptyConverter. The IConverter casts give both conditional
                 // branches one type.
                 var converter = cc == null
                    ? (IConverter)new CostCenterConverter(null)
                    : cc.ParentCostCenter == null 
                        ? (IConverter)new EmptyConverter() 
                        : new CostCenterConverter(cc.ParentCostCenter);
                 // SuggestKeyOnly is set on whichever converter was chosen, including the
                 // EmptyConverter.
                 converter.SuggestKeyOnly = true;
                 return converter;
             },
            ["PersonInCharge."] = cc =>
            {
                // This is the same three-way choice as for the parent center, and the null cast
                // picks ContactConverter's person overload.
                var converter = cc == null
                    ? (IConverter)new ContactConverter(null as ts_DataPerson, false)
                    : cc.PersonInCharge == null
                        ? (IConverter)new EmptyConverter()
                        : new ContactConverter(cc.PersonInCharge, false);
                converter.SuggestKeyOnly = true;
                return converter;
            }
        };

        public CostCenterConverter([CanBeNull] ts_DataCostCenter costCenter)
            : base(costCenter)
        {
        }

        public override string FieldNamePrefix => "costcenter.";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        public override Dictionary<string, Func<ts_DataCostCenter, IConverter>> SubConverter => SubConverterLookup;
    }
}
