/*
 * Holds how a production number field is written: which seasons it covers and which separator it
 * uses. The older OnlyActSeason flag and the newer OutputStyle exist side by side. OutputStyle
 * itself is not serialized; it is stored through OutputStyleXml and the IsOutputStyleUpdated flag.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.Settings
{
    [XmlRoot]
    public class ProductionNoConverterFieldInnerSetting
    {
        public ProductionNoConverterFieldInnerSetting(bool onlyActSeason)
        {
            OnlyActSeason = onlyActSeason;
        }

        public ProductionNoConverterFieldInnerSetting()
            : this (false)
        {}

        [LocalizedDisplayName("ProductionNoConvFieldSetting_OnlyCurrentSeason_DisplayName")]
        [TypeConverter(typeof (LocalizedBooleanConverter))]
        [Browsable(false)]
        public bool OnlyActSeason { get; set; }

        /// <summary>
        /// Set by the OutputStyle setter. While it is false, OutputStyle is still derived from
        /// OnlyActSeason.
        /// </summary>
        [Browsable(false)]
        public bool IsOutputStyleUpdated { get; set; }

        [LocalizedDisplayName("ProductionNoConverterFieldInnerSetting_OutputStyle_DisplayName")]
        [TypeConverter(typeof(LocalizedEnumConverter))]
        [XmlIgnore]
        public ProductionNoOutputStyle OutputStyle 
        {
            // Example: with no update, OnlyActSeason true gives CurrentSeason and false gives
            // AllSeasons. Once OutputStyle has been set, OutputStyleXml wins whatever
            // OnlyActSeason says.
            get
            {
                if (IsOutputStyleUpdated)
                    return OutputStyleXml;

                return OnlyActSeason
                           ? ProductionNoOutputStyle.CurrentSeason
                           : ProductionNoOutputStyle.AllSeasons;
            }
            set 
            { 
                // Setting also raises the flag, so the chosen style is read back from
                // OutputStyleXml after an XML round trip.
                OutputStyleXml = value;
                IsOutputStyleUpdated = true;
            }
        }

        [Browsable(false)]
        public ProductionNoOutputStyle OutputStyleXml { get; set; }

        [LocalizedDisplayName("ProductionNoConverterFieldInnerSetting_Seperator_DisplayName")]
        [LocalizedDescription("ProductionNoConverterFieldInnerSetting_Seperator_Description")]
        public string Separator { get; set; }
    }
}
