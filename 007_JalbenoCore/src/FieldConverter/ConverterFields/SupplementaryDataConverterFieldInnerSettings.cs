/*
 * Extends the dynamic list inner settings with the supplementary data type IDs.
 * SupplementaryDataConverterField keeps only entries whose type id is in this collection.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

[SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
public class SupplementaryDataConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
{
    /// <summary>
    /// The editor and the converter are named by assembly-qualified strings, so the forms
    /// assemblies are loaded only when the property grid needs them.
    /// </summary>
    [LocalizedDisplayName("SupplementaryDataTypes_Caption")]
    [LocalizedCategory("Filter")]
    [Editor("Jalbeno.Core.Forms.UiEditors.SupplementaryDataTypeUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
    [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    public CollectionWithFunctions<int> SupplementaryDataTypes { get; set; }
}
