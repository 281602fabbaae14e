/*
 * Provides a generic list field over repertoire items that adds no behaviour of its own. The name,
 * the list function, the converter factory and the item-matching function all go straight to the
 * dynamic list base, and all list handling lives there.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

/// <summary>
/// <para>Wandelt die Repertoireeinträge für Verleihung und Songreport</para>
/// </summary>
public class RepertoireItemListConverterField<T> : DynamicListConverterField<T, RepertoireItem, RepertoireItemConverter>
{
    public RepertoireItemListConverterField([NotNull] string name,
        [NotNull] Func<T, IEnumerable<RepertoireItem>> getListFunction,
        [NotNull] Func<T, IEnumerable<RepertoireItem>, IConverter> getConverterFunction,
        [NotNull] Func<RepertoireItem, string[], bool> equalsItemFunction) : base(name,
        getListFunction, getConverterFunction, equalsItemFunction)
    {
    }
}
