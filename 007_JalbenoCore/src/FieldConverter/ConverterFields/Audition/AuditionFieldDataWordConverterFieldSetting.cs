/*
 * Builds the option string for an audition field-data field in a Word template, reusing
 * AuditionFieldDataConverterFieldInnerSetting. A static converter shared by every instance
 * supplies the format name through ConverterTools.GetFormatValueForWord. The item filter, format,
 * separator and group filter are then appended in that order, each one only when non-empty.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Converter.Audition;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFields.Audition
{
    /// <summary>
    /// Parameter für das Umwandeln eines z.B.: Templatefeldes
    /// im Falle von ts_DataAuditionFieldData
    /// in den gewünschten OutputFormaten für Word.
    /// </summary>
    public class AuditionFieldDataWordConverterFieldSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        static AuditionFieldDataWordConverterFieldSetting()
        {
            s_converter = new AuditionFieldDataConverter((IAuditionFieldData)null);
            s_converter.MoveNext();
        }
        protected override IConverter GetConverter()
        {
            return s_converter;
        }
        private static readonly AuditionFieldDataConverter s_converter;

        public AuditionFieldDataWordConverterFieldSetting()
        {
            Settings = new AuditionFieldDataConverterFieldInnerSetting();
        }

        public AuditionFieldDataConverterFieldInnerSetting XmlSetting
        {
            get { return this.Settings as AuditionFieldDataConverterFieldInnerSetting; }
            set { this.Settings = value; }
        }

        public string ToFieldFormatString()
        {
            // The Reset and MoveNext pairs before and after the lookup leave the shared converter
            // in the same position as the static constructor's single MoveNext.
            s_converter.Reset();
            s_converter.MoveNext();

            var valueName = ConverterTools.GetFormatValueForWord(this, s_converter);
            s_converter.Reset();
            s_converter.MoveNext();

            var strB = string.Empty;
            // XmlSetting is read once into a local. It is null when Settings holds another type,
            // and then both filter parts are skipped.
            var xmlSetting = XmlSetting;
            if (xmlSetting is not null
                && !string.IsNullOrEmpty(xmlSetting.ItemFilter))
            {
                strB += "§item_" + xmlSetting.ItemFilter;
            }

            if (!string.IsNullOrEmpty(valueName))
            {
                strB += "§format_" + valueName;
            }

            if (!string.IsNullOrEmpty(Seperator))
            {
                strB += "§separator_" + Seperator;
            }

            // The group name part comes after the separator, unlike the item part. Example:
            // ItemFilter "A", format "Value", no separator and GroupFilter "G" give
            // "§item_A§format_Value§groupname_G".
            if (xmlSetting is not null
                && !string.IsNullOrEmpty(xmlSetting.GroupFilter))
            {
                strB += "§groupname_" + xmlSetting.GroupFilter;
            }

            return strB;
        }
    }
}
