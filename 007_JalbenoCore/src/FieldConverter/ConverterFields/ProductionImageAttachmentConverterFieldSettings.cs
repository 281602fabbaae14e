#pragma warning disable

using System.Xml.Serialization;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Annotations;


namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  /// <summary>
  /// Outer settings that always start with production image inner settings, so Settings is never
  /// null after construction.
  /// </summary>
  public class ProductionImageAttachmentConverterFieldSettings
    : ConverterFieldSettingBase
  {
    public ProductionImageAttachmentConverterFieldSettings()
      : base()
    {
      this.Settings = new ProductionImageAttachmentConverterFieldInnerSettings();
    }

    /// <summary>
    /// This property allows direct access to the inner settings. This is used by the serialization process.
    /// Please use Settings for read/write access from other classes.
    /// </summary>
    public ProductionImageAttachmentConverterFieldInnerSettings XmlSettings
    {
      get
      {
        // Returns null when Settings holds another type, which would be lost on serialization.
        return this.Settings as ProductionImageAttachmentConverterFieldInnerSettings;
      }
      set
      {
        this.Settings = value;
      }
    }

  }

}
