/*
 * Holds how a boolean is turned into text, and converts between that choice and a compact format
 * string. FormatValue maps true, false and missing values according to OutputStyle.
 * ConfigureFromFormatString sets OutputStyle and CustomFormat from such a string, and
 * GetFormatString writes the current style back as one.
 */
using System;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;


// ReSharper disable once CheckNamespace
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [XmlRoot]
    public class BoolValueParameter
    {
        #region Public interface

        public BoolValueParameter()
        {
            OutputStyle = BoolOutputStyle.Numeric;
        }

        [LocalizedDisplayName("BoolValueParameter_OutputStyle")]
        public BoolOutputStyle OutputStyle { get; set; }


        /// <summary>
        /// Pipe-separated texts for true, false and, optionally, a missing value, for example
        /// "Ja|Nein|-".
        /// </summary>
        [LocalizedDisplayName("BoolValueParameter_CustomFormat")]
        [LocalizedDescription("BoolValueParameter_CustomFormat_Description")]
        [CanBeNull]
        public string CustomFormat { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A missing value yields text only in Custom style with at least three parts: "Ja|Nein|-"
        /// gives "-", "Ja|Nein" gives an empty string, and Numeric style gives an empty string
        /// rather than "0".
        /// </summary>
        public string FormatValue(bool? value)
        {
            if (value.HasValue)
            {
                return FormatValue(value.Value);
            }

            // handle no value here
            if (OutputStyle != BoolOutputStyle.Custom || string.IsNullOrEmpty(CustomFormat))
            {
                return string.Empty;
            }

            string[] customFormats = CustomFormat.Split(new[] {'|'});
            if (customFormats.Length < 3)
            {
                return string.Empty;
            }

            return customFormats[2];
        }

        public string FormatValue(bool value)
        {
            switch (OutputStyle)
            {
                case BoolOutputStyle.Numeric:
                    return value ? "1" : "0";

                case BoolOutputStyle.TrueFalse:
                    return value ? Resources.BoolValueParameter_FormatValue_True : Resources.BoolValueParameter_FormatValue_False;

                case BoolOutputStyle.YesNo:
                    return value ? Resources.BoolValueParameter_FormatValue_Yes : Resources.BoolValueParameter_FormatValue_No; 

                // An empty custom format falls back to "1" or "0". A single part such as "X" gives
                // "X" for true and an empty string for false.
                case BoolOutputStyle.Custom:
                    if (string.IsNullOrEmpty(CustomFormat))
                        return value ? "1" : "0";

                    var customFormats = CustomFormat.Split('|');
                    if (value)
                        return customFormats[0];

                    if (customFormats.Length == 1)
                        return string.Empty;

                    return customFormats[1];
            }

            // Reached only for OutputStyle values outside the named cases.
            return value ? "1" : "0";
        }

        public void ConfigureFromFormatString(string format)
        {
            if (string.IsNullOrEmpty(format))
                return;

            // The pipe test comes first, so "yes|no" becomes a custom format instead of matching a
            // keyword.
            if (format.Contains("|"))
            {
                OutputStyle = BoolOutputStyle.Custom;
                CustomFormat = format;
                return;
            }

            if (format.EqualsIC("yesno") || format.EqualsIC("yn"))
            {
                OutputStyle = BoolOutputStyle.YesNo;
                return;
            }

            if (format.EqualsIC("truefalse") || format.EqualsIC("tf"))
            {
                OutputStyle = BoolOutputStyle.TrueFalse;
                return;
            }

            if (format.EqualsIC("01") || format.EqualsIC("numeric") || format.EqualsIC("n"))
            {
                OutputStyle = BoolOutputStyle.Numeric;
                return;
            }

            // Any other text, such as "X", is kept as a one-part custom format.
            OutputStyle = BoolOutputStyle.Custom;
            CustomFormat = format;
        }

        public string GetFormatString()
        {
            switch (OutputStyle)
            {
                // Numeric writes an empty string, which ConfigureFromFormatString ignores, leaving
                // the style unchanged (Numeric on a new instance).
                case BoolOutputStyle.Numeric:
                    return string.Empty;
                case BoolOutputStyle.TrueFalse:
                    return "tf";
                case BoolOutputStyle.YesNo:
                    return "yn";
                case BoolOutputStyle.Custom:
                    return CustomFormat;

                // OutputStyle values outside the enum members throw instead of producing a format
                // string.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
