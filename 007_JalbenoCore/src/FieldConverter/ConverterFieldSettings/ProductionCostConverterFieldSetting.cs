/*
 * Settings for a production cost list field: a ProductionCostConverter built once statically and
 * shared by all instances, and an inner setting carrying the Name taken from
 * FieldConverterParameters. Configure adds one default content entry reading Value only when the
 * list is missing or empty, so entries already present are kept.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Converter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    internal class ProductionCostConverterFieldSetting : ListConverterFieldSettingBase
    {
        private static readonly ProductionCostConverter m_converter;

        static ProductionCostConverterFieldSetting()
        {
            m_converter = new ProductionCostConverter((ts_DataProductionCosts)null);
            m_converter.MoveNext();
        }

        /// <summary>
        /// Chaining to the parameterless constructor first creates XmlSettings, which must exist
        /// before Name is assigned from fcp.Item.
        /// </summary>
        public ProductionCostConverterFieldSetting([NotNull] FieldConverterParameters fcp)
            : this()
        {
            XmlSettings.Name = fcp.Item;
        }

        public ProductionCostConverterFieldSetting()
        {
            XmlSettings = new ProductionCostConverterFieldInnerSetting();
        }

        public ProductionCostConverterFieldInnerSetting XmlSettings
        {
            // Returns null when Settings has been replaced with an object of another type.
            get { return Settings as ProductionCostConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }

        public override void Configure()
        {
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
