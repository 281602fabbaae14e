/*
 * Maps an allocation group onto two named output fields, its number and its description, for
 * ConverterBase. The field table is static and returned by Fields, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Payment;

public class AllocationGroupConverter : ConverterBase<ts_DataAllocationGroup>
{
    /// <summary>
    /// Names are keyed with OrdinalIgnoreCase, so "Number" and "NUMBER" find the same field.
    /// ToDictionary throws if two names differ only by case, so new names must be unique when case
    /// is ignored.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup =
        new IConverterField[]
        {
            new DynamicConverterField<ts_DataAllocationGroup>("number", (a, s) => a.AllocationGroupNo),
            new DynamicConverterField<ts_DataAllocationGroup>("description", (a, s) => a.AllocationGroupDescription)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Each constructor only hands its input to the base: a single item, a list or a sequence.
    /// </summary>
    public AllocationGroupConverter(ts_DataAllocationGroup data) : base(data)
    {
    }

    public AllocationGroupConverter([CanBeNull] IList<ts_DataAllocationGroup> data) : base(data)
    {
    }

    public AllocationGroupConverter([CanBeNull] IEnumerable<ts_DataAllocationGroup> data) : base(data)
    {
    }

    public override string FieldNamePrefix => "allocationgroup.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
}
