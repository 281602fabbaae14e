/*
 * Builds a list field over cash command positions that adds one special case to
 * DynamicListConverterField. When the field's parameters contain sumonly with value 1, it prints
 * the sum of the positions' values instead of the list. The constructor attaches the handler to
 * the base class's ProcessAggregateParameter event. The handler then sets the event's Value and
 * marks the event handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.FieldConverter.Converter.Payment;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DynamicCashCommandPositionsConverterField<T> : DynamicListConverterField<T, ICashCommandPosition,
                                                                    CashCommandPositionConverter>
    {
        [LocalizationRequired]
        public override string Description { get; }

        public DynamicCashCommandPositionsConverterField([NotNull] string name, [LocalizationRequired] string description,
                                                         [NotNull] Func<T, IEnumerable<ICashCommandPosition>>
                                                             getListFunction,
                                                         [NotNull]
                                                         Func<T, IEnumerable<ICashCommandPosition>, IConverter>
                                                             getConverterFunction,
                                                         [NotNull] Func<ICashCommandPosition, string[], bool>
                                                             equalsItemFunction) : base(name, getListFunction,
                                                          getConverterFunction, equalsItemFunction)
        {
            Description = description;
            ProcessAggregateParameter += OnProcessAggregateParameter;
        }

        private void OnProcessAggregateParameter(ProcessAggregateParameterEventArgs args)
        {
            // Only the exact text "1" triggers the sum; "true" or "01", a missing key or a missing
            // parameter dictionary leave the event unhandled.
            if (args.ListFieldParameter.Parameters != null
                && args.ListFieldParameter.Parameters.TryGetValue("sumonly", out var sumonlyArg)
                && sumonlyArg == "1")
            {
                // Each position counts as cash value times quantity: 2.50 × 4 and 1.00 × 3 add up
                // to 13.00, and an empty list sums to zero.
                var value = args.ListData.Sum(d => d.CashValue * d.Quantity);
                // The list parameter's culture and data format decide how the sum is printed.
                var numberValueParameter = new NumberValueParameter
                                           {
                                               Culture = args.ListFieldParameter.Culture,
                                               Format = args.ListFieldParameter.DataFormat
                                           };
                args.Value = ts_Tools.GetNumberValue(value, numberValueParameter);
                args.Handled = true;
            }
        }
    }
}
