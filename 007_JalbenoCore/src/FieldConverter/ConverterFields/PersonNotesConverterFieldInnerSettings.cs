/*
 * Holds the property-grid settings for a person-notes field: a flag, a collection of note type IDs
 * edited through a named UI editor, and an output function. Display names, descriptions and
 * categories come from localization keys.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

[SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
public class PersonNotesConverterFieldInnerSettings
{
    public PersonNotesConverterFieldInnerSettings()
    {
        // The collection starts out non-null and empty. Both functions it is given turn each id
        // into a string with ToString.
        NoteTypeIds = new CollectionWithFunctions<int>(t => t.ToString(), t => t.ToString());
    }

    [TypeConverter(typeof(LocalizedBooleanConverter))]
    [LocalizedDisplayName("PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_DisplayName")]
    [LocalizedDescription("PersonNotesConverterFieldInnerSettings_OnlyOwnEntries_Description")]
    [LocalizedCategory("Filter")]
    public bool OnlyOwnEntries { get; set; }

    /// <summary>
    /// The editor and the type converter are named by assembly-qualified strings, so they are
    /// resolved at run time from the forms assemblies, and this file takes no compile-time
    /// dependency on them.
    /// </summary>
    [LocalizedDisplayName("PersonNotesConverterFieldInnerSettings_NoteTypes_DisplayName")]
    [LocalizedDescription("PersonNotesConverterFieldInnerSettings_NoteTypes_Description")]
    [LocalizedCategory("Filter")]
    [Editor("Jalbeno.Core.Forms.UiEditors.PersonNoteTypesUiEditor, TelveTix.Forms", typeof(UITypeEditor))]
    [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    public CollectionWithFunctions<int> NoteTypeIds { get; set; }

    /// <summary>
    /// This property has no attributes, so the enum's zero value is used until it is set.
    /// </summary>
    public OutputFunction OutputFunction { get; set; }
}
