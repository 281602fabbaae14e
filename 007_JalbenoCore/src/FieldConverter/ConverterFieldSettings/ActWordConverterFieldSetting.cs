/*
 * Builds the option string for an act field in a Word template. ToFieldFormatString gets the
 * format name from ConverterTools.GetFormatValueForWord, using a static ActConverter that every
 * instance shares. It then appends the item, filter, format and separator parts, each one only
 * when non-empty. Item and Filter come from the inner settings, and the separator comes from the
 * inherited Seperator.
 */
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ActWordConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        static ActWordConverterFieldSetting()
        {
            s_converter = new ActConverter((PerformancePart)null);
            s_converter.MoveNext();
        }

        public ActWordConverterFieldSetting()
        {
            Settings = new ActWordConverterFieldInnerSettings();
            ListSettings = new List<ConverterFieldContentSetting>();
        }

        protected override IConverter GetConverter()
        {
            return s_converter;
        }

        private static readonly ActConverter s_converter;

        public ActWordConverterFieldInnerSettings XmlSetting
        {
            get { return this.Settings as ActWordConverterFieldInnerSettings; }
            set { this.Settings = value; }
        }

        public string ToFieldFormatString()
        {
            // The shared converter gets a Reset and MoveNext pair before and after the lookup. The
            // lookup therefore starts from the same position as after the static constructor's
            // single MoveNext, and other users get the converter back in that position.
            s_converter.Reset();
            s_converter.MoveNext();
            var valueName = ConverterTools.GetFormatValueForWord(this, s_converter);
            s_converter.Reset();
            s_converter.MoveNext();

            // The parts keep a fixed order. Example: Item "3", an empty Filter, format name "Name"
            // and separator ", " give "§item_3§format_Name§separator_, ". With everything empty
            // the result is an empty string.
            var strB = string.Empty;
            if (XmlSetting != null
                && !string.IsNullOrEmpty(XmlSetting.Item))
            {
                strB += "§item_" + XmlSetting.Item;
            }

            if (XmlSetting is not null
                && !string.IsNullOrEmpty(XmlSetting.Filter))
            {
                strB += "§filter_" + XmlSetting.Filter;
            }

            if (!string.IsNullOrEmpty(valueName))
            {
                strB += "§format_" + valueName;
            }

            if (!string.IsNullOrEmpty(Seperator))
            {
                strB += "§separator_" + Seperator;
            }

            return strB;
        }
    }
}
