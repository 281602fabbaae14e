/*
 * Specializes the generic attachment image converter field for productions by fixing the
 * production service, data class and attachment types. Its settings type is
 * ProductionImageAttachmentConverterFieldSettings.
 */
using System;
using System.ComponentModel;

using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  public class ProductionAttachmentToolsImageConverterField : AttachmentToolsImageConverterField<IProductionAttachmentToolsService, ts_DataProduction, IProductionDataClassAttachment>
  {
    /// <summary>
    /// A field created with only a name gets an empty description.
    /// </summary>
    public ProductionAttachmentToolsImageConverterField([Localizable(false)] string name)
      : this(name, string.Empty)
    {
    }

    public ProductionAttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description)
      : base(name, description)
    {
    }

    public override Type SettingsType => typeof(ProductionImageAttachmentConverterFieldSettings);
  }
}
