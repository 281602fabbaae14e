/*
 * Defines a word-oriented production field data setting that can render itself as a field format
 * parameter string. ToFieldFormatString resets and advances the shared static converter and asks
 * ConverterTools.GetFormatValueForWord for the format value. It then resets and advances the
 * converter again and joins the item filter, format and separator segments in that fixed order.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// Einstellungen zum Konverter <see cref="ProductionFieldDataConverter"/>.
    /// </summary>
    public class ProductionFieldDataWordConverterFieldInnerSetting
    {
        /// <summary>
        /// When non-empty it becomes the leading §item_ segment of ToFieldFormatString.
        /// </summary>
        public string ItemFilter { get; set; }
    }

    /// <summary>
    /// Einstellungen zum Konverter <see cref="ProductionFieldDataConverter"/>.
    /// </summary>
    public class ProductionFieldDataWordConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        private static readonly ProductionFieldDataConverter s_converter;

        static ProductionFieldDataWordConverterFieldSetting()
        {
            s_converter = new ProductionFieldDataConverter((IProductionFieldData)null);
            s_converter.MoveNext();
        }

        public ProductionFieldDataWordConverterFieldSetting()
        {
            Settings = new ProductionFieldDataWordConverterFieldInnerSetting();
        }


        public ProductionFieldDataWordConverterFieldInnerSetting XmlSetting
        {
            get { return Settings as ProductionFieldDataWordConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return s_converter;
        }

        /// <summary>
        /// Wandelt die Feldeinstellungen in einen Feldformat-Parameter-String um.
        /// </summary>
        public string ToFieldFormatString()
        {
            // Calling Reset and MoveNext before and after the format lookup leaves the shared
            // converter in the state the static constructor put it in.
            s_converter.Reset();
            s_converter.MoveNext();

            var df = ConverterTools.GetFormatValueForWord(this, s_converter);

            s_converter.Reset();
            s_converter.MoveNext();

            // Each segment is added only when its value is non-empty. ItemFilter A, format value F
            // and separator ", " give "§item_A§format_F§separator_, ", while an empty ItemFilter
            // makes the string begin with §format_.
            var r = string.Empty;


            var innerSetting = XmlSetting as ProductionFieldDataWordConverterFieldInnerSetting;
            if (innerSetting != null && !string.IsNullOrEmpty(innerSetting.ItemFilter))
            {
                r = "§item_" + innerSetting.ItemFilter;
            }

            if (!string.IsNullOrEmpty(df))
            {
                r += "§format_" + df;
            }

            if (!string.IsNullOrEmpty(Seperator))
            {
                r += "§separator_" + Seperator;
            }

            return r;
        }
    }
}
