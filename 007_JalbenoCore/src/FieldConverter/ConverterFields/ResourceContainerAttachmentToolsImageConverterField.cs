/*
 * Image field for resource containers. It specialises AttachmentToolsImageConverterField with the
 * container attachment service, ts_DataResourceContainer and container attachments, and uses the
 * container image settings with their category filter.
 */
using System;
using System.ComponentModel;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ResourceContainerAttachmentToolsImageConverterField : AttachmentToolsImageConverterField<IResourceContainerAttachmentToolsService, ts_DataResourceContainer, IResourceContainerDataClassAttachment>
	{
		/// <summary>
		/// Chains with an empty description.
		/// </summary>
		public ResourceContainerAttachmentToolsImageConverterField([Localizable(false)] string name) : this(name, string.Empty)
		{ }

		public ResourceContainerAttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description) : base(name, description)
		{ }


		public override Type SettingsType => typeof(ResourceContainerImageAttachmentConverterFieldSettings);
	}
}
