/*
 * Holds the filter and display options of a ComEntry field for the property grid and XML
 * serialization: how secret entries are shown, a placeholder text, the allowed type ids and the
 * output function.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [XmlRoot]
    public class ComEntryConverterFieldInnerSettings
    {
        public ComEntryConverterFieldInnerSettings()
        {
            // Type ids start as an empty collection whose two delegates render each id as its
            // decimal text.
            TypeIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
            // Set explicitly so a new object starts with List output.
            OutputFunction = OutputFunction.List;
        }

        [LocalizedDisplayName("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_DisplayName")]
        [LocalizedDescription("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_Description")]
        [LocalizedCategory("Filter")]
        public SecretEntriesDisplayStyle SecretEntriesDisplayStyle { get; set; }

        /// <summary>
        /// Null until set; no default text is given.
        /// </summary>
        [LocalizedDisplayName("ComEntryConverterFieldInnerSettings_Placeholder_DisplayName")]
        [LocalizedCategory("Filter")]
        public string Placeholder { get; set; }

        [LocalizedDisplayName("ComEntryConverterFieldInnerSettings_Types_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.KomTypUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> TypeIds { get; set; }

        [LocalizedDisplayName("OutputStyle")]
        [LocalizedCategory("DataDisplay")]
        [XmlElement("OutputStyle")]
        public OutputFunction OutputFunction { get; set; }
    }
}
