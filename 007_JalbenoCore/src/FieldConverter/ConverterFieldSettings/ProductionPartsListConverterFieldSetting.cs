/*
 * Defines settings for a production parts list field. The inner settings extend
 * DynamicListConverterFieldInnerSettings and default OutputFunction to List. The list setting uses
 * one ProductionPartConverter, built statically from a null child and ts_DateTime.BaseDatePeriod,
 * advanced once and shared by all instances. Configure always replaces the content list with a
 * single entry reading PartTitle.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [XmlRoot]
    public class ProductionPartsListConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
    {
        public ProductionPartsListConverterFieldInnerSettings()
        {
            // Set in the constructor, so deserializing or assigning OutputFunction afterwards
            // overrides this default.
            OutputFunction = OutputFunction.List;
        }
    }

    public class ProductionPartsListConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly ProductionPartConverter Converter;

        static ProductionPartsListConverterFieldSettings()
        {
            Converter = new ProductionPartConverter((ProductionChild)null, ts_DateTime.BaseDatePeriod);
            Converter.MoveNext();
        }

        public ProductionPartsListConverterFieldSettings()
        {
            Settings = new ProductionPartsListConverterFieldInnerSettings();
        }


        public ProductionPartsListConverterFieldInnerSettings XmlSettings
        {
            get { return Settings as ProductionPartsListConverterFieldInnerSettings; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }
        public override void Configure()
        {
            // Unlike the settings here that only fill an empty list, this discards any existing
            // entries each time Configure runs.
            ListSettings = new List<ConverterFieldContentSetting>
                               {
                                   new ConverterFieldContentSetting
                                       {
                                           Order = 5,
                                           OutputFormat = "[Value]",
                                           OutputPath = "PartTitle"
                                       }
                               };
        }
    }
}
