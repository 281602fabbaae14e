/*
 * Settings for resource-container image fields. The outer class wraps an inner object that adds an
 * attachment-category filter to the common image settings. Only AttachmentCategoryId is stored and
 * shown; the category object is resolved from the data cache by that id and kept until the id
 * changes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ResourceContainerImageAttachmentConverterFieldSettings : ConverterFieldSettingBase
	{
		public ResourceContainerImageAttachmentConverterFieldSettings()
		{
			Settings = new ResourceContainerImageAttachmentConverterFieldInnerSettings();
		}

		public ResourceContainerImageAttachmentConverterFieldInnerSettings XmlSettings
		{
			get => Settings as ResourceContainerImageAttachmentConverterFieldInnerSettings;
			set => Settings = value;
		}
	}

	[XmlRoot]
	public class ResourceContainerImageAttachmentConverterFieldInnerSettings : CommonImageAttachmentConverterFieldInnerSettings, IImageConverterCategoryFilterSettings
	{
		[XmlIgnore]
		[CanBeNull]
		[Browsable(false)]
		public IAttachmentCategory AttachmentCategory
		{
			// Looked up lazily; a null result is not kept, so the lookup repeats on each read
			// while no category is found.
			get => m_attachmentCategory ?? (m_attachmentCategory = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceContainerAttachmentCategory_C, ts_DataResourceContainerAttachmentCategory>(AttachmentCategoryId));
			set
			{
				AttachmentCategoryId = value?.CategoryID;
				// Assigned after the id, because setting the id clears the cached object.
				m_attachmentCategory = value;
			}
		}

		[LocalizedDisplayName("ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory")]
		[LocalizedDescription("ResourceContainerImageAttachmentConverterFieldInnerSettings_AttachmentCategory_Description")]
		[TypeConverter("Jalbeno.Core.Forms.UiEditors.ResourceContainerAttachmentCategoryTypeConverter, TelveTix.Forms")]
		public int? AttachmentCategoryId
		{
			get => m_attachmentCategoryId;
			set
			{
				m_attachmentCategoryId = value;
				// Dropping the cached object keeps it from drifting away from a changed id.
				m_attachmentCategory = null;
			}
		}

		private IAttachmentCategory m_attachmentCategory;
		private int? m_attachmentCategoryId;
	}
}
