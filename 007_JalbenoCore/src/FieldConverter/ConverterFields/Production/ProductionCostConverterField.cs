/*
 * Renders the production costs whose cost name matches the configured name, for the document field
 * "cost". Settings arrive either as the own setting type or are built from raw field converter
 * parameters. The filtered costs are wrapped in a ProductionCostConverter and formatted through
 * ConverterTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Aspose;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Production
{
    class ProductionCostConverterField : ConverterFieldBase<ts_DataProduction>
    {
        public override string Name
        {
            get { return "cost"; }
        }

        public override Type SettingsType
        {
            get { return typeof(ProductionCostConverterFieldSetting); }
        }

        public override string GetValue(ts_DataProduction data, Framework.Converter.Interfaces.IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var fieldSettings = parameter as ProductionCostConverterFieldSetting;
            // Anything other than the own settings type is cast to raw parameters and passed to
            // the settings constructor, which receives null if the cast fails.
            if (fieldSettings == null)
            {
                var fcp = parameter as FieldConverterParameters;
                fieldSettings = new ProductionCostConverterFieldSetting(fcp);
            }
                // Cost names are compared with exact string equality; when nothing matches, the
                // converter gets an empty sequence.
                var converter = new ProductionCostConverter(data.Costs.Where(c => c.Cost.Name == fieldSettings.XmlSettings.Name));
                return ConverterTools.GetValueViaConverterFieldSetting(fieldSettings, converter);
            
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description { get { return Properties.Resources.ProductionCostConverterField_Description; } }
    }
}
