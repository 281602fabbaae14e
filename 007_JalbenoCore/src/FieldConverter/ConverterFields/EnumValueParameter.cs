/*
 * Holds the format key and culture for enum output. The culture is persisted through the string
 * property CultureName, because Culture itself is excluded from XML serialisation.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [XmlRoot]
    public class EnumValueParameter
    {
        /// <summary>
        /// Format = "localized"
        /// </summary>
        [LocalizedDisplayName("Format_Name")]
        [LocalizedDescription("EnumValueParameter_Format_Description")]
        [CanBeNull]
        public string Format { get; set; }

        /// <summary>
        /// CultureInfo
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        [LocalizedDisplayName("Culture_Name")]
        [LocalizedDescription("Culture_Description")]
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Name der Culture für XML-Serialisierung
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public string CultureName
        {
            // Returns null for no culture, the Invariant constant for the invariant culture, and
            // otherwise the culture name, such as "de-DE". The invariant case needs the constant
            // because its Name is empty, which the setter would read back as null.
            get
            {
                if (Culture == null)
                {
                    return null;
                }

                if (!Culture.Equals(CultureInfo.InvariantCulture))
                {
                    return Culture.Name;
                }

                return InvariantCultureName;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    Culture = null;
                    return;
                }

                // The comparison ignores case, so "invariant" also works.
                if (string.Equals(value, InvariantCultureName, StringComparison.InvariantCultureIgnoreCase))
                {
                    Culture = CultureInfo.InvariantCulture;
                    return;
                }

                // GetCultureInfo throws for unknown names; the catch resets Culture to null so
                // that a bad stored name does not break loading.
                try
                {
                    Culture = CultureInfo.GetCultureInfo(value);
                }
                catch
                {
                    Culture = null;
                }
            }
        }

        public const string InvariantCultureName = "Invariant";
    }
}
