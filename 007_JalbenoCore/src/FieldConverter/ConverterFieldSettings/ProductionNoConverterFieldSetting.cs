/*
 * Settings object for the production number field; it derives from ConverterFieldSettingBase
 * rather than the list base and stores a ProductionNoConverterFieldInnerSetting as Settings.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Settings;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// Einstellungs-Objekt zum Konverter <see cref="Converter.ProductionNoConverter"/>.
    /// </summary>
    public class ProductionNoConverterFieldSetting : ConverterFieldSettingBase
    {
        public ProductionNoConverterFieldSetting()
        {
            Settings = new ProductionNoConverterFieldInnerSetting();
        }

        /// <summary>
        /// Yields null if Settings holds any other type.
        /// </summary>
        public ProductionNoConverterFieldInnerSetting XmlSettings
        {
            get { return Settings as ProductionNoConverterFieldInnerSetting; }
            set { Settings = value;}
        }
    }
}
