/*
 * Exposes bonus roster entries grouped by contract alone. Each group offers a "Bonuses" list field
 * and a "Sum" of bonus values, plus a "contract." sub-converter built from the group key. A
 * "bonusentries" child converter wraps the current group's entries. The shared field and
 * sub-converter tables are built once in the static constructor.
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

namespace Jalbeno.Core.FieldConverter.Converter
{


    /// <summary>
    /// Data items are IGrouping instances whose Key is the contract itself.
    /// </summary>
    public class BonusGroupConverter : ConverterBase<IGrouping<ts_DataContract, ts_DataBonusRosterData>>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup;
        private static readonly Dictionary<string, Func<IGrouping<ts_DataContract, ts_DataBonusRosterData>, IConverter>> SubConverterFunctions;



        public BonusGroupConverter(IGrouping<ts_DataContract, ts_DataBonusRosterData> data) : base(data)
        {
        }

        public BonusGroupConverter(IList<IGrouping<ts_DataContract, ts_DataBonusRosterData>> data) : base(data)
        {
        }

        public BonusGroupConverter(IEnumerable<IGrouping<ts_DataContract, ts_DataBonusRosterData>> data) : base(data)
        {
        }
        
        public override string FieldNamePrefix => "BonusGroup.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<IGrouping<ts_DataContract, ts_DataBonusRosterData>, IConverter>> SubConverter => SubConverterFunctions;

        static BonusGroupConverter()
        {
            // Same field layout as the contract-and-cost-unit grouping: an empty group sums to 0,
            // and values 3 and 2.5 render as "5.50".
            FieldsLookup = new IConverterField[]
                           {
                               new BonusListConverterField<IGrouping<ts_DataContract, ts_DataBonusRosterData>>(
                                   "Bonuses",
                                   (data) => data.ToList()),
                               new DynamicNumberConverterField<IGrouping<ts_DataContract, ts_DataBonusRosterData>>(
                                   "Sum",
                                   Properties.Resources.BonusGroupConverter_Sum_Description,
                                   (data) => data.Sum(bonus => bonus.BonusValue),
                                   "N2")
                           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            // Only the contract sub-converter exists here, and it reads data.Key directly.
            SubConverterFunctions = new Dictionary<string, Func<IGrouping<ts_DataContract, ts_DataBonusRosterData>
                , IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "contract.",
                    data => data == null ? new ContractConverter((ts_DataContract)null) : new ContractConverter(data.Key)
                }
            };
        }

        /// <summary>
        /// A fresh dictionary is built on each call, and the lambda reads CurrentItem when invoked,
        /// not when the dictionary is created. With no current group, the child is a
        /// BonusEntryConverter over a single null entry rather than over an empty list.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter() =>
            new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"bonusentries", () => CurrentItem == null ? new BonusEntryConverter((ts_DataBonusRosterData)null) :new BonusEntryConverter(CurrentItem.ToList()) }
            };


    }
}
