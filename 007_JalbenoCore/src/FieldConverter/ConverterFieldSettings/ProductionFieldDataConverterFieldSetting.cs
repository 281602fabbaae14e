/*
 * Settings for a production field data list field. One ProductionFieldDataConverter, created
 * statically from null data and advanced once, is shared by all instances, and the inner setting
 * holds the id filter. Configure adds a default entry reading Value only when the content list is
 * null or empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Converter;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [XmlRoot]
    public class ProductionFieldDataConverterFieldSetting : ListConverterFieldSettingBase
    {
        private static readonly ProductionFieldDataConverter Converter;

        static ProductionFieldDataConverterFieldSetting()
        {
            Converter = new ProductionFieldDataConverter((IProductionFieldData)null);
            Converter.MoveNext();
        }

        public ProductionFieldDataConverterFieldSetting()
        {
            // Creates the inner setting so XmlSetting and its ProductionFieldIds are non-null on a
            // new instance.
            XmlSetting = new ProductionFieldDataConverterFieldInnerSetting();
        }

        public ProductionFieldDataConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as ProductionFieldDataConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public override void Configure()
        {
            // A null list is replaced first so the Count check below cannot throw.
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting {Order = 5, OutputFormat = "[Value]", OutputPath = "Value"});
            }
        }
    }
}
