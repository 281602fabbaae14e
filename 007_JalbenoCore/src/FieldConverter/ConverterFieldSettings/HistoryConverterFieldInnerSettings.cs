/*
 * Adds an output function, stored in XML as OutputStyle under the DataDisplay category, to the
 * history filter settings inherited from HistorySettingsFilter.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class HistoryConverterFieldInnerSettings : HistorySettingsFilter
    {
        public HistoryConverterFieldInnerSettings()
        {
            // Set so a new object starts with List output.
            OutputFunction = OutputFunction.List;
        }

        [LocalizedDisplayName("OutputStyle")]
        [LocalizedCategory("DataDisplay")]
        [System.Xml.Serialization.XmlElement("OutputStyle")]
        public OutputFunction OutputFunction { get; set; }

    }
}
