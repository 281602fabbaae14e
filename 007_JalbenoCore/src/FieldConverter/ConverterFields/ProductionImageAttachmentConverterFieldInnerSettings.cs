/*
 * Adds a production attachment category, chosen by id, to the common image attachment settings.
 * Only the id is serialized; the category object is loaded from the data cache by that id and kept
 * in a field. Setting either property keeps the id and the cached object in step.
 */
#pragma warning disable
using System.Xml.Serialization;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Annotations;

using System.ComponentModel;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{ 
  [XmlRoot]
  public class ProductionImageAttachmentConverterFieldInnerSettings
      : CommonImageAttachmentConverterFieldInnerSettings, 
      IImageConverterCategoryFilterSettings
  {

      private IAttachmentCategory m_attachmentCategory;
      [XmlIgnore]
      [CanBeNull]
      [Browsable(false)]
      public IAttachmentCategory AttachmentCategory
      {
        get
        {
          // The cache is queried on each read until a non-null category has been found and stored.
          return m_attachmentCategory ?? (m_attachmentCategory =
            ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProductionAttachmentCategory_C, ts_DataProductionAttachmentCategory>
  (AttachmentCategoryId));
        }
        set
        {
          AttachmentCategoryId = value?.CategoryID;
          m_attachmentCategory = value;
          
        }
      }

      private int? m_attachmentCategoryId;
      [LocalizedDisplayName("ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory")]
      [LocalizedDescription("ProductionImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description")] 
      [TypeConverter("Jalbeno.Core.Forms.UiEditors.ProductionAttachmentCategoryTypeConverter, TS_Core.Forms")] 
      public int? AttachmentCategoryId 
      {
        get 
        {
          return m_attachmentCategoryId; 
        }
        set 
        {
          m_attachmentCategoryId = value;
          // Dropping the cached object makes the next read of AttachmentCategory load the category
          // for the new id.
          m_attachmentCategory = null;          
        }
      }
      
  }  

}
