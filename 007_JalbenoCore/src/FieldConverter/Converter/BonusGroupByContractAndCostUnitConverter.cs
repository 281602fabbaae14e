/*
 * Exposes groups of bonus roster entries that share a contract and cost unit, keyed by a two-item
 * tuple. Each group offers a "Bonuses" list field that renders its entries through
 * BonusEntryConverter, and a "Sum" of their bonus values. The "contract." and "costunit."
 * sub-converters take the first and second tuple items. A "bonusentries" child converter wraps the
 * current group's entries and falls back to an empty list when no group is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Aspose;
using Jalbeno.Core.FieldConverter.Converter.Payment;

namespace Jalbeno.Core.FieldConverter.Converter
{


    /// <summary>
    /// Data items are IGrouping instances whose Key holds the contract as Item1 and the cost unit
    /// as Item2.
    /// </summary>
    public class BonusGroupByContractAndCostUnitConverter : ConverterBase<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup;
        private static readonly Dictionary<string, Func<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>, IConverter>> SubConverterFunctions;



        public BonusGroupByContractAndCostUnitConverter(IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData> data) : base(data)
        {
        }

        public BonusGroupByContractAndCostUnitConverter(IList<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>> data) : base(data)
        {
        }

        public BonusGroupByContractAndCostUnitConverter(IEnumerable<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>> data) : base(data)
        {
        }
        
        public override string FieldNamePrefix => "BonusGroupByContractAndCostUnit.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>, IConverter>> SubConverter => SubConverterFunctions;

        static BonusGroupByContractAndCostUnitConverter()
        {
            // An empty group sums to 0. A group with values 10.5 and 4.25 sums to 14.75 and is
            // formatted with "N2" as "14.75". The Bonuses field materialises the group with ToList
            // before handing it on.
            FieldsLookup = new IConverterField[]
                           {
                               new BonusListConverterField<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>>(
                                   "Bonuses",
                                   (data) => data.ToList()),
                               new DynamicNumberConverterField<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>>(
                                   "Sum",
                                   Properties.Resources.BonusGroupConverter_Sum_Description,
                                   (data) => data.Sum(bonus => bonus.BonusValue),
                                   "N2")
                           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            // A null group still produces typed converters over null rather than an
            // EmptyConverter. Otherwise the contract comes from Key.Item1 and the cost unit from
            // Key.Item2.
            SubConverterFunctions = new Dictionary<string, Func<IGrouping<Tuple<ts_DataContract, ts_DataCostUnit>, ts_DataBonusRosterData>
                , IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "contract.",
                    data => data == null ? new ContractConverter((ts_DataContract)null) : new ContractConverter(data.Key.Item1)
                },
                {
                    "costunit.",
                    data => data == null ? new CostUnitConverter((ts_DataCostUnit)null) : new CostUnitConverter(data.Key.Item2)
                }
            };
        }

        /// <summary>
        /// A missing CurrentItem yields an entry converter over an empty list.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter() =>
            new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"bonusentries", () => new BonusEntryConverter(CurrentItem?.ToList() ?? new List<ts_DataBonusRosterData>()) }
            };


    }
}
