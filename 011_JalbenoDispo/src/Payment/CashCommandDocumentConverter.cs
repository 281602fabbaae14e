/*
 * Turns a CashCommandDocumentData item into converter output by combining sub-converters rather
 * than fields of its own. The unprefixed factory list wraps the item's cash command, and the
 * "document." prefix maps to a common document converter. GetChildConverter offers named child
 * converters for the budget item groups, their flattened cost unit groups, and the full or
 * compacted position list. Each child factory reads CurrentItem only when it is invoked, so it
 * reflects whichever item the base converter is positioned on at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.Dispo.Payment;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.Payment
{
    /// <inheritdoc />
    [UsedImplicitly]
    public class CashCommandDocumentConverter : ConverterBase<CashCommandDocumentData>
    {
        public CashCommandDocumentConverter(CashCommandDocumentData data) : base(data)
        {
        }

        public CashCommandDocumentConverter(IList<CashCommandDocumentData> data) : base(data)
        {
        }

        public CashCommandDocumentConverter(IEnumerable<CashCommandDocumentData> data) : base(data)
        {
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "cashcommanddata.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => null;

        /// <inheritdoc />
        public override Dictionary<string, Func<CashCommandDocumentData, IConverter>> SubConverter => SubConverterLookup;


        /// <summary>
        /// Factories in this list carry no prefix key, unlike those in SubConverterLookup, which
        /// are keyed by a field-name prefix; the only entry wraps the item's cash command.
        /// </summary>
        private static readonly List<Func<CashCommandDocumentData, IConverter>> DirectSubConverterList =
            new List<Func<CashCommandDocumentData, IConverter>>
            {
                GetCashCommandConverter,
            };

        private static Dictionary<string,  Func<CashCommandDocumentData, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<CashCommandDocumentData, IConverter>>
            {
                { "document.", GetDocumentConverter },
            };
      
        /// <summary>
        /// Ignores its argument and builds the converter over a newly created CommonDocumentData,
        /// so the result does not draw on the item's own data.
        /// </summary>
        private static IConverter GetDocumentConverter(CashCommandDocumentData data)
        {
            return new CommonDocumentDataConverter(new CommonDocumentData());
        }

        private static IConverter GetCashCommandConverter(CashCommandDocumentData data)
        {
            // A null item gives a converter over a null cash command, the same null form the
            // export configuration builds to list field names; an item without a cash command
            // gives an EmptyConverter instead.
            if (data == null) return new CashCommandConverter((ts_DataCashCommand)null);
            if (data.CashCommand == null) return new EmptyConverter();
            return new CashCommandConverter(data.CashCommand);
        }

        /// <inheritdoc />
        protected override  List<Func<CashCommandDocumentData, IConverter>> DirectSubConverter =>
            DirectSubConverterList;

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // A new dictionary is built on every call, with case-insensitive keys, so
            // "BudgetItemGroups" finds the same factory as "budgetItemGroups".
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "budgetItemGroups", () =>
                    {
                        return CurrentItem == null
                            ? new BudgetItemGroupConverter(null)
                            : new BudgetItemGroupConverter(CurrentItem.BudgetItemGroups);
                    }
                },
                {
                    "cashCommandCostUnitGroups", () =>
                    {
                        // Flattens the cost unit groups of every budget item group into one
                        // converter, keeping the budget item group order.
                        return CurrentItem == null
                            ? new CostUnitGroupConverter((CostUnitGroup)null)
                            : new CostUnitGroupConverter(CurrentItem.BudgetItemGroups.SelectMany(b =>  b.CostUnitGroups));
                    }
                },
                {
                    "cashCommandPositions", () =>
                    {
                        // The ?. check covers both a missing item and an item whose cash command
                        // is null.
                        return CurrentItem?.CashCommand == null
                            ? new CashCommandPositionConverter((ICashCommandPosition)null)
                            : new CashCommandPositionConverter(
                                CurrentItem.CashCommand.Positions.ToList<ICashCommandPosition>());
                    }
                },
                {
                    "compactCashCommandPositions", () =>
                    {
                        return CurrentItem?.CashCommand == null
                            ? new CashCommandPositionConverter((ICashCommandPosition)null)
                            : new CashCommandPositionConverter(CurrentItem.CashCommand.Positions
                                .CreateCompactPositions(CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput)
                                .ToList());
                    }
                },
            };
        }
    }
}
