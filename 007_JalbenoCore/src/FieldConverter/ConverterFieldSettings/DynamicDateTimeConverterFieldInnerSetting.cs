/*
 * Holds a date-time format string and an optional culture for a dynamic date-time field. The
 * culture itself is not serialized; it is stored and restored through the CultureName string
 * instead.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [XmlRoot]
    public class DynamicDateTimeConverterFieldInnerSetting
    {
        public DynamicDateTimeConverterFieldInnerSetting()
        {
            // "d" is the .NET standard short-date format.
            DateTimeFormat = "d";
        }

        [LocalizedDisplayName("DynamicDateTimeConverterFieldInnerSetting_DateTimeFormat")]
        public string DateTimeFormat { get; set; }

        [XmlIgnore]
        [CanBeNull]
        [LocalizedDisplayName("Culture_Name")]
        [LocalizedDescription("Culture_Description")]
        public System.Globalization.CultureInfo Culture { get; set; }

        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public string CultureName
        {
            get
            {
                // No culture reads as null, not as an empty string.
                return Culture != null ? Culture.Name : null;
            }

            set
            {
                // Empty and null both clear the culture.
                if(string.IsNullOrEmpty(value))
                {
                    Culture = null;
                }
                else
                {
                    try
                    {
                        // An unknown name makes GetCultureInfo throw; the catch turns that into no
                        // culture, so a bad stored name loads without failing.
                        Culture = System.Globalization.CultureInfo.GetCultureInfo(value);
                    }
                    catch
                    {
                        Culture = null;
                    }
                }
            }
        }
    }
}
