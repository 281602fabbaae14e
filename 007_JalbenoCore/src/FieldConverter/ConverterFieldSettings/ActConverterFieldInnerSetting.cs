/*
 * Holds the filter and display options of an act field: which positions, index and act type to
 * pick, and how the resulting list is written out. The attributes give localized captions and
 * categories for the property grid, and the XmlElement names fix the serialized element names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ActConverterFieldInnerSetting
    {
        public ActConverterFieldInnerSetting()
        {
            // Defaults the output style to List. Positions is not created here and stays null
            // until it is assigned or read from XML.
            OutputStyle = ListOutputFunction.List;
        }

        /// <summary>
        /// The count-style expandable converter is given as an assembly-qualified string, so the
        /// forms assembly is resolved by name at run time.
        /// </summary>
        [LocalizedDisplayName("ActConverterFieldInnerSettings_PositionDisplayName")]
        [LocalizedCategory("Filter")]
        [LocalizedDescription("ActConverterFieldInnerSetting_PositionsLocalizedDescription")]
        [XmlElement("Positions")]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> Positions { get; set; }

        [LocalizedDisplayName("ActConverterFieldInnersetting_IndexDisplayName")]
        [LocalizedCategory("Filter")]
        [XmlElement("Index")]
        [LocalizedDescription("ActConverterFieldInnerSetting_IndexDescription")]
        public int Index { get; set; }

        [LocalizedDisplayName("ActConverterFieldInnerSettings_TypeOfActs_DisplayName")]
        [LocalizedCategory("Filter")]
        [XmlElement("TypeOfActs")]
        public ActType TypeOfActs { get; set; }

        [LocalizedDisplayName("OutputStyle")]
        [LocalizedCategory("DataDisplay")]
        [XmlElement("OutputStyle")]
        public ListOutputFunction OutputStyle { get; set; }
    }
}
