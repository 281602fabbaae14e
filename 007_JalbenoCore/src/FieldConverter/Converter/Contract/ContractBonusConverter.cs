/*
 * Turns contract bonus objects, and a contract bundled with its season data, into named text
 * fields and sub-converters. ContractBonusConverter offers four bonus fields under the
 * "contractbonus." prefix. It reaches the bonus's Bonus through a BonusConverter, both as its one
 * direct sub-converter and under the "bonus" key. ContractDataSheetDataConverter sends "contract."
 * to a ContractConverter and the child converter "BalancePeriodCastFormulaResults" to
 * BalancePeriodCastFormulaResultConverter over the current item's SeasonsData list. Each class
 * builds its lookups once, in static fields, and every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using static System.StringComparer;

namespace Jalbeno.Core.FieldConverter.Converter.Contract
{
    public class ContractBonusConverter : ConverterBase<ts_DataContractBonus>
    {
        /// <summary>
        /// Field names match case-insensitively, so "FixBonusValue" and "fixbonusvalue" select the
        /// same entry; a duplicate name would make ToDictionary throw on first use of the type.
        /// "activitytypes" reads FeeRuleSettings only when HasFeeRuleSettings is true and otherwise
        /// yields an empty string.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary = new IConverterField[]
        {
            new DynamicStringConverterField<ts_DataContractBonus>("note", bonus => bonus.Note),
            new DynamicNumberConverterField<ts_DataContractBonus>("fixbonusvalue", bonus => bonus.FixBonusValue, "N2"),
            new DynamicBoolConverterField<ts_DataContractBonus>("hasfeerulesettings", bonus => bonus.HasFeeRuleSettings),
            new DynamicStringConverterField<ts_DataContractBonus>("activitytypes", bonus => bonus.HasFeeRuleSettings ? bonus.FeeRuleSettings.ToString() : string.Empty)
        }.ToDictionary(f => f.Name, OrdinalIgnoreCase);

        /// <summary>
        /// Assigned in the static constructor, so it is set before any instance can read
        /// DirectSubConverter; both sub-converter tables point at the same GetBonusConverter.
        /// </summary>
        private static List<Func<ts_DataContractBonus, IConverter>> m_directSubConverterLookup;
        private static Dictionary<string, Func<ts_DataContractBonus, IConverter>> SubConverterDictionary;

        /// <summary>
        /// Runs after the static field initializers and before the first instance is created, so
        /// ConverterFieldDictionary already exists when the sub-converter tables are built.
        /// </summary>
        static ContractBonusConverter()
        {
            CreateSubConverterFunctions();
        }

        public ContractBonusConverter([CanBeNull] ts_DataContractBonus data) : base(data) { }

        public ContractBonusConverter([CanBeNull] IList<ts_DataContractBonus> data) : base(data) { }

        public ContractBonusConverter([CanBeNull] IEnumerable<ts_DataContractBonus> data) : base(data) { }

        /// <inheritdoc/>
        public override string FieldNamePrefix => "contractbonus.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => ConverterFieldDictionary;

        protected override List<Func<ts_DataContractBonus, IConverter>> DirectSubConverter => m_directSubConverterLookup;

        /// <inheritdoc/>
        public override Dictionary<string, Func<ts_DataContractBonus, IConverter>> SubConverter => SubConverterDictionary;

        private static void CreateSubConverterFunctions()
        {
            m_directSubConverterLookup = new List<Func<ts_DataContractBonus, IConverter>>
            {
                GetBonusConverter
            };

            SubConverterDictionary = new Dictionary<string, Func<ts_DataContractBonus, IConverter>>(OrdinalIgnoreCase)
            {
                {
                    "bonus",
                    GetBonusConverter
                }
            };
        }

        /// <summary>
        /// A null contract bonus still yields a BonusConverter, over no bonus. The cast to
        /// ts_DataBonus selects the single-item constructor, since a bare null would match several
        /// overloads. A non-null contract bonus passes its Bonus unchanged, even when that is null.
        /// </summary>
        private static IConverter GetBonusConverter(ts_DataContractBonus data)
        {
            if (data == null)
                return new BonusConverter((DataClasses.Perso.ts_DataBonus)null);

            return new BonusConverter(data.Bonus);
        }
    }

    public class ContractDataSheetData
    {
        public DataClasses.Personal.ts_DataContract Contract { get; set; }

        public IList<Formulas.SeasonsData> SeasonsData { get; set;} 
    }

    public class ContractDataSheetDataConverter : ConverterBase<ContractDataSheetData>
    {
        private static Dictionary<string, IConverterField> FieldsLookup = null;

        /// <summary>
        /// The key includes its trailing dot, "contract.", and matches case-insensitively.
        /// </summary>
        private static Dictionary<string, Func<ContractDataSheetData, IConverter>> SubConverterLookup = new Dictionary<string, Func<ContractDataSheetData, IConverter>>(OrdinalIgnoreCase)
        {
                  { "contract.", GetSontractConverter }
        };

        /// <summary>
        /// A null item gives a ContractConverter over no contract, whereas an item whose Contract
        /// is null gives an EmptyConverter.
        /// </summary>
        private static IConverter GetSontractConverter(ContractDataSheetData data)
        {
            if (data == null)
                return new ContractConverter((DataClasses.Personal.ts_DataContract)null);
            if (data.Contract == null)
                return new EmptyConverter();

            return new ContractConverter(data.Contract);
        }

        public ContractDataSheetDataConverter(ContractDataSheetData data) : base(data) { }

        public ContractDataSheetDataConverter([CanBeNull] IList<ContractDataSheetData> data) : base(data) { }

        public ContractDataSheetDataConverter([CanBeNull] IEnumerable<ContractDataSheetData> data) : base(data) { }

        /// <inheritdoc />
        public override string FieldNamePrefix => "ContractSheetData.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <inheritdoc/>
        public override Dictionary<string, Func<ContractDataSheetData, IConverter>> SubConverter => SubConverterLookup;

        /// <inheritdoc/>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // Each call builds a new dictionary. The lambda reads CurrentItem only when invoked,
            // so it sees whichever item is current at that moment. A null current item gives a
            // converter over a null SeasonsData; otherwise the item's SeasonsData list goes to the
            // list constructor.
            return new Dictionary<string, Func<IConverter>>(OrdinalIgnoreCase)
                   {
                       { "BalancePeriodCastFormulaResults", () => CurrentItem == null ? new Formulas.BalancePeriodCastFormulaResultConverter((Formulas.SeasonsData)null) : new Formulas.BalancePeriodCastFormulaResultConverter(CurrentItem.SeasonsData) }
                   };
        }
    }
}
