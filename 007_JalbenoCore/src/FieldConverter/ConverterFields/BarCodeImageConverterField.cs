/*
 * Renders a barcode image for one data object and returns it as a BMP stream. GetImageStream first
 * turns whichever settings object it receives into generation parameters. It then gets the barcode
 * text from the converter format or from one of two value delegates, and asks the
 * IBarCodeGeneratorService from the converter context to draw it. Settings come either from the
 * typed BarCodeImageConverterFieldSettings edited in a property grid, or from a loose string
 * dictionary whose known keys are parsed and whose other keys are passed through to the generator.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.BarCode;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.Core.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Each instance gets its barcode text from one source chosen by its constructor: a converter
    /// format string evaluated by a TConverter, a delegate over the data alone, or a delegate that
    /// also receives the field setting and the shared settings dictionary.
    /// </summary>
    public class BarCodeImageConverterField<TData, TConverter> : ImageConverterField<TData>
        where TData : class
        where TConverter : IConverter
    {
        /// <summary>
        /// Constructors without a description pass an empty string on to the full overload.
        /// </summary>
        public BarCodeImageConverterField([Localizable(false)] string name, string converterFormat)
            : this(name, string.Empty, converterFormat)
        {
        }

        public BarCodeImageConverterField([Localizable(false)] string name, [Localizable(true)] string description, string converterFormat)
        {
            m_name = name;
            m_description = description;
            m_converterFormat = converterFormat;
        }

        public BarCodeImageConverterField([Localizable(false)] string name, Func<TData, string> getValueFunc)
            : this(name, string.Empty, getValueFunc)
        {
        }

        public BarCodeImageConverterField([Localizable(false)] string name, [Localizable(true)] string description, Func<TData, string> getValueFunc)
        {
            m_name = name;
            m_description = description;
            m_getValueFunc = getValueFunc;
        }

        public BarCodeImageConverterField([Localizable(false)] string name, Func<TData, IConverterFieldSetting, IDictionary<string, object>, string> getValueFunc)
            : this(name, string.Empty, getValueFunc)
        {
        }

        public BarCodeImageConverterField([Localizable(false)] string name, [Localizable(true)] string description, Func<TData, IConverterFieldSetting, IDictionary<string, object>, string> getValueFunc)
        {
            m_name = name;
            m_description = description;

            m_getValueFuncWithSettings = getValueFunc;
        }

        #region IConverterField Implementation

        public override string Name
        {
            get { return m_name; }
        }

        public override string Description
        {
            get { return m_description; }
        }

        public override Type SettingsType
        {
            get { return typeof (BarCodeImageConverterFieldSettings); }
        }

        /// <summary>
        /// Returns null when data is null or the resolved barcode text is null or empty. Otherwise
        /// it returns a new MemoryStream positioned at 0, which the caller owns and must dispose.
        /// </summary>
        [CanBeNull]
        public override Stream GetImageStream([CanBeNull] TData data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary, IConverterContext converterContext)
        {
            if (data == null)
            {
                return null;
            }

           
            BarCodeImageGenerationParameter barCodeImageGenParameter;
            
            // Format
            string format = m_converterFormat;
          

            // The parameter is tried in order as typed field settings, as FieldConverterParameters
            // and as a plain string dictionary, so the first matching type decides how generation
            // parameters are built.
            var fsettings = parameter as BarCodeImageConverterFieldSettings;
            if (fsettings != null)
            {
                barCodeImageGenParameter = GetBarCodeImageGenerationParameter(fsettings);
             
            }
            else
            {
                var fParameters = parameter as FieldConverterParameters;
                if (fParameters != null)
                {
                    // A non-empty Format here replaces the constructor format, and because the
                    // format is checked first below, it also wins over any value delegate.
                    if(!string.IsNullOrEmpty(fParameters.Format))
                        format = fParameters.Format;

                    barCodeImageGenParameter = GetBarCodeImageGenerationParameter(fParameters.Parameters);

                }
                else
                {
                    var stringParameters = parameter as IDictionary<string, string>;
                    if (stringParameters != null)
                    {
                        barCodeImageGenParameter = GetBarCodeImageGenerationParameter(stringParameters);
                        
                    }
                    else
                    {
                        // Any other or null parameter falls back to an empty dictionary, which
                        // yields module 1, auto module off, text shown, Code128 symbology, no
                        // explicit size and no extra parameters.
                        barCodeImageGenParameter =
                            GetBarCodeImageGenerationParameter(new Dictionary<string, string>());
                       
                    }
                }
            }


            
            // The format wins over the delegates. The func-based constructors leave
            // m_converterFormat null, so they reach their delegate only when no Format was
            // supplied via FieldConverterParameters.
            string barCodeValue = null;
            if (!string.IsNullOrEmpty(format))
            {
                // Evaluate Converter Format
                var converter = converterContext.GetService<IConverterFactory<TData, TConverter>>().CreateConverter(data);
                // The converter is created for this single data object and advanced once with
                // MoveNext so that EvaluateString runs against it.
                converter.MoveNext();
                barCodeValue = converter.EvaluateString(format);
            }
            else if (m_getValueFunc != null)
            {
                barCodeValue = m_getValueFunc(data);
            }
            else if (m_getValueFuncWithSettings != null)
            {
                barCodeValue = m_getValueFuncWithSettings(data, parameter, settingsDictionary);
            }

            // An empty value, or no configured value source at all, produces no image rather than
            // an empty barcode.
            if (string.IsNullOrEmpty(barCodeValue))
            {
                return null;
            }

            // The image is disposed once it has been copied into the stream; the stream itself is
            // returned open.
            using (Image image = converterContext.GetService<IBarCodeGeneratorService>().CreateBarCodeImage(barCodeValue, barCodeImageGenParameter))
            {
                var memAlbum = new MemoryStream();
                image.Save(memAlbum, ImageFormat.Bmp);
                // Save leaves the position at the end, so without rewinding a reader would see no
                // bytes.
                memAlbum.Position = 0;

                return memAlbum;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds parameters from the property-grid settings; sizes here are interpreted in
        /// millimeters, as in the dictionary path.
        /// </summary>
        private BarCodeImageGenerationParameter GetBarCodeImageGenerationParameter(
            BarCodeImageConverterFieldSettings fieldSettings)
        {
            var barCodeImageGenParameter = new BarCodeImageGenerationParameter
                                           {
                                               AutoModule = fieldSettings.XmlSettings.AutoModule,
                                               Module = fieldSettings.XmlSettings.Module,
                                               SizeIsInMillimeters = true,
                                               ShowText = fieldSettings.XmlSettings.ShowText,
                                               Symbology = fieldSettings.XmlSettings.Symbology
                                           };

            // Size is copied only when both Height and Width have values. Unlike the dictionary
            // path, there is no check that they are positive.
            if (fieldSettings.XmlSettings.Height.HasValue && fieldSettings.XmlSettings.Width.HasValue)
            {
                barCodeImageGenParameter.Height = fieldSettings.XmlSettings.Height.Value;
                barCodeImageGenParameter.Width = fieldSettings.XmlSettings.Width.Value;
            }

            // Extra generator parameters use case-insensitive keys, matching the dictionary built
            // by the string-based overload.
            barCodeImageGenParameter.Parameters = new Dictionary<string, string>(
                StringComparer.OrdinalIgnoreCase);

            if (fieldSettings.XmlSettings.CalculateChecksum)
                barCodeImageGenParameter.Parameters["CalcCheckSum"] = "1";

            if (fieldSettings.XmlSettings.Code128Charset.HasValue)
                barCodeImageGenParameter.Parameters["charset"] = fieldSettings.XmlSettings.Code128Charset.Value.ToString("G");

            return barCodeImageGenParameter;
        }

        /// <summary>
        /// Keys in this set are not forwarded in Parameters, whether or not this class reads them,
        /// so only unrecognised keys reach the generator.
        /// </summary>
        private static readonly HashSet<string> KnownParameterKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "format",
            "noshrink",
            "width",
            "height",
            "module",
            "automodule",
            "showtext",
            "symbology"
        };

        /// <summary>
        /// Example: {"width":"50","height":"20","symbology":"QRCode","charset":"B"} gives Width 50,
        /// Height 20, module 1, Symbology parsed from "QRCode" if that name exists, and Parameters
        /// {"charset":"B"}.
        /// </summary>
        private static BarCodeImageGenerationParameter GetBarCodeImageGenerationParameter(IDictionary<string, string> parameters)
        {
            // Width and height default to 0, which means no size is set. Module defaults to 1, and
            // a module of "0" or "-2" also becomes 1, because the helper rejects values that are
            // not positive.
            int width = GetIntFromStringOrDefault(parameters.GetOrDefault("width"), 0);
            int height = GetIntFromStringOrDefault(parameters.GetOrDefault("height"), 0);
            int module = GetIntFromStringOrDefault(parameters.GetOrDefault("module"), 1);
            // Only the exact string "1" switches a flag on, so "true" reads as false. A missing
            // showtext defaults to "1" (shown), while a missing automodule defaults to "0" (off).
            bool autoModule = parameters.GetOrDefault("automodule", "0") == "1";
            bool showText = parameters.GetOrDefault("showtext", "1") == "1";

            var result = new BarCodeImageGenerationParameter();
            // Size is applied only when both values are positive; with one missing or invalid,
            // neither is set.
            if (width > 0 && height > 0)
            {
                result.Height = height;
                result.Width = width;
            }

            result.SizeIsInMillimeters = true;
            result.Module = module;
            result.AutoModule = autoModule;
            result.ShowText = showText;
            result.Symbology = ParseEnumValueOrDefault(parameters.GetOrDefault("symbology"), BarCodeSymbology.Code128);
            // The pass-through dictionary keeps its keys case-insensitive, so later lookups such
            // as "CalcCheckSum" match any casing.
            result.Parameters = parameters.Where(p => !KnownParameterKeys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);

            return result;
        }

        /// <summary>
        /// Returns defaultValue for null, empty, unparsable, zero or negative input, so callers
        /// only ever receive a positive number or their own default.
        /// </summary>
        private static int GetIntFromStringOrDefault([CanBeNull] string stringValue, int defaultValue)
        {
            if (string.IsNullOrEmpty(stringValue))
            {
                return defaultValue;
            }

            // NumberStyles.Integer allows a sign and surrounding whitespace but no group
            // separators, so " 12 " parses while "1,000" falls back to the default.
            if (!int.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out int parsedValue) || parsedValue <= 0)
            {
                return defaultValue;
            }

            return parsedValue;
        }

        private static TEnum ParseEnumValueOrDefault<TEnum>([CanBeNull] string name, TEnum defaultValue)
            where TEnum : struct, Enum
        {
            // Enum.TryParse without ignoreCase is case-sensitive, so "code128" falls back to the
            // default; numeric strings such as "3" parse even when no member has that value.
            if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, out TEnum result))
            {
                return result;
            }

            return defaultValue;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Only one of m_converterFormat, m_getValueFunc and m_getValueFuncWithSettings is set by
        /// any constructor; the other two stay null.
        /// </summary>
        private readonly string m_name, m_description;
        private readonly string m_converterFormat;

        [CanBeNull]
        private readonly Func<TData, string> m_getValueFunc;

        [CanBeNull]
        private readonly Func<TData, IConverterFieldSetting, IDictionary<string, object>, string> m_getValueFuncWithSettings;



        #endregion
    }



    /// <summary>
    /// Wraps the inner settings in the base Settings property; the constructor installs a fresh
    /// inner instance so XmlSettings is non-null by default.
    /// </summary>
    public class BarCodeImageConverterFieldSettings : ConverterFieldSettingBase
    {
        public BarCodeImageConverterFieldSettings()
        {
            Settings = new BarCodeImageConverterFieldSettingsInnerSettings();
        }

        public BarCodeImageConverterFieldSettingsInnerSettings XmlSettings
        {
            // Returns null if Settings has been replaced with an object of another type.
            get { return Settings as BarCodeImageConverterFieldSettingsInnerSettings; }
            set { Settings = value; }
        }
    }

    /// <summary>
    /// Serialized settings edited in a property grid; the defaults below give a 100 by 40
    /// millimeter Code128 barcode with module 1 and text shown.
    /// </summary>
    [XmlRoot]
    public class BarCodeImageConverterFieldSettingsInnerSettings :  ICommonImageConverterFieldSettings 
    {
        public BarCodeImageConverterFieldSettingsInnerSettings() {}

        #region Properties

        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_AutoModule_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool AutoModule { get; set; }


        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_CalculateChecksum_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool CalculateChecksum { get; set; }

        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_Code128Charset_DisplayName")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Code128")]
        public Code128Charset? Code128Charset { get; set; }


        [Browsable(false)]
        public bool ChangeRatio { get; set; }

        [Browsable(false)] public int? ImageNumber { get; set; }


        /// <summary>
        /// Height and Width are nullable; clearing either one means no explicit size is passed to
        /// the generator.
        /// </summary>
        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_Height_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_Height_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        public int? Height { get; set; } = 40;
        
        

        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_Width_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_Width_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        public int? Width { get; set; } = 100;



        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_Symbology_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_Symbology_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        public BarCodeSymbology Symbology { get; set; } = BarCodeSymbology.Code128;


        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_Module_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_Module_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        [TypeConverter(typeof(Int32Converter))]
        public int Module { get; set; } = 1;

        [LocalizedDisplayName("BarCodeImageConverterFieldSettingsInnerSettings_ShowText_DisplayName")]
        [LocalizedDescription("BarCodeImageConverterFieldSettingsInnerSettings_ShowText_Description")]
        [LocalizedCategory("BarCodeImageConverterFieldSettingsInnerSettings_Category_Common")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool ShowText { get; set; } = true;

        /// <summary>
        /// These flags are hidden from the property grid and keep their defaults unless set in code
        /// or by deserialization.
        /// </summary>
        [Browsable(false)] public bool DisableZooming { get; set; } = true;
        [Browsable(false)] public bool DisableResizing { get; set; } = true;
        [Browsable(false)] public bool SuppressInvalidDataImage { get; set; } = true;

        #endregion
    }
}
