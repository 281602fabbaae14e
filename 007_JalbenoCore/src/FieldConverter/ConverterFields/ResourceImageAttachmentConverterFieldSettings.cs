/*
 * Settings for resource image fields. The outer class wraps an inner object which adds nothing to
 * the common image settings, unlike the container variant with its category filter.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ResourceImageAttachmentConverterFieldSettings : ConverterFieldSettingBase
	{
		public ResourceImageAttachmentConverterFieldSettings()
		{
			Settings = new ResourceImageAttachmentConverterFieldInnerSettings();
		}

		public ResourceImageAttachmentConverterFieldInnerSettings XmlSettings
		{
			get => Settings as ResourceImageAttachmentConverterFieldInnerSettings;
			set => Settings = value;
		}
	}

	[XmlRoot]
	public class ResourceImageAttachmentConverterFieldInnerSettings : CommonImageAttachmentConverterFieldInnerSettings, ICommonImageConverterFieldSettings
	{ }
}
