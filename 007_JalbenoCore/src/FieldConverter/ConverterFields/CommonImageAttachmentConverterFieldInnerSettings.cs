/*
 * Holds the editable options for image attachment converter fields: target size, zoom, resize and
 * ratio switches, suppression of the invalid-data image, and which image to take. Each property
 * carries localized display name and description keys for a property editor. The boolean
 * properties also use a localized boolean type converter for the values they show.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public abstract class CommonImageAttachmentConverterFieldInnerSettings : ICommonImageConverterFieldSettings
	{
		#region Constructors

		protected CommonImageAttachmentConverterFieldInnerSettings()
		{
		}

		#endregion

		#region ICommonImageConverterFieldSettings Members

		/// <summary>
		/// Nullable, so height and width can each be left without a value.
		/// </summary>
		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_Height")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_Height_Description")]
		public int? Height { get; set; }

		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_Width")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_Width_Description")]
		public int? Width { get; set; }

		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_DisableZooming")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_DisableZooming_Description")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool DisableZooming { get; set; }

		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_DisableResizing")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_DisableResizing_Description")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool DisableResizing { get; set; }

		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_ChangeRatio_Description")]
		public bool ChangeRatio { get; set; }

		[TypeConverter(typeof(LocalizedBooleanConverter))]
		[LocalizedDisplayName("PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage")]
		[LocalizedDescription("PersonImageAttachmentConverterFieldInnerSettings_SuppressInvalidDataImage_Description")]
		public bool SuppressInvalidDataImage { get; set; }
		
		/// <summary>
		/// Read through ICommonImageConverterFieldSettings when AttachmentToolsImageConverterField
		/// builds its filter. The number is 1-based, and no value, or a value of 1 or less, selects
		/// the first image attachment.
		/// </summary>
		[LocalizedDisplayName("CommonImageAttachmentConverterFieldInnerSettings_ImageNumber")]
		[LocalizedDescription("CommonImageAttachmentConverterFieldInnerSettings_ImageNumber_Description")]
		public int? ImageNumber { get; set; }

		#endregion
	}
}
