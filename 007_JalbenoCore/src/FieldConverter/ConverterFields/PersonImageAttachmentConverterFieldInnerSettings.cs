/*
 * XML-serialisable settings for a person image field, choosing a special image usage or a person
 * attachment category. Only the category id is serialised. The category object is marked
 * XmlIgnore, loaded from the data cache when first read, and kept until the id changes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	[XmlRoot]
	public class PersonImageAttachmentConverterFieldInnerSettings : CommonImageAttachmentConverterFieldInnerSettings, IImageConverterCategoryFilterSettings
	{

		private IAttachmentCategory m_attachmentCategory;

		private int? m_attachmentCategoryId;

		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_SpecialImageType_Description")]
		[TypeConverter("Jalbeno.Core.Forms.UiEditors.SpecialUsagesTypeConverter, TelveTix.Forms")]
		public SpecialUsages? SpecialImageType { get; set; } = null;

		[XmlIgnore]
		[CanBeNull]
		[Browsable(false)]
		public IAttachmentCategory AttachmentCategory
		{
			// A null lookup result is not stored, so every read repeats the cache lookup until a
			// category is found.
			get => m_attachmentCategory ?? (m_attachmentCategory = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonAttachmentCategory_C, ts_DataPersonAttachmentCategory>(AttachmentCategoryId));
			set
			{
				// The id setter clears the stored object, so m_attachmentCategory must be assigned
				// after the id; swapping these two lines would drop the value just set.
				AttachmentCategoryId = value?.CategoryID;
				m_attachmentCategory = value;
			}
		}

		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description")]
		[TypeConverter("Jalbeno.Core.Forms.UiEditors.PersonAttachmentCategoryTypeConverter, TelveTix.Forms")]
		public int? AttachmentCategoryId
		{
			get => m_attachmentCategoryId;
			set
			{
				m_attachmentCategoryId = value;
				// Dropping the stored object keeps it consistent with the new id, and the next
				// AttachmentCategory read reloads it.
				m_attachmentCategory = null;
			}
		}
	}
}
