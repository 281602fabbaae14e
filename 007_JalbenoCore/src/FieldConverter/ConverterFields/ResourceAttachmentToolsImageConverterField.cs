/*
 * Image field for resources. It specialises AttachmentToolsImageConverterField with the resource
 * attachment service, ts_DataResource and resource attachments; the one-argument constructor
 * passes an empty description.
 */
using System;
using System.ComponentModel;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ResourceAttachmentToolsImageConverterField : AttachmentToolsImageConverterField<IResourceAttachmentToolsService, ts_DataResource, IResourceDataClassAttachment>
	{
		public ResourceAttachmentToolsImageConverterField([Localizable(false)] string name) : this(name, string.Empty)
		{ }

		public ResourceAttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description) : base(name, description)
		{ }


		public override Type SettingsType => typeof(ResourceImageAttachmentConverterFieldSettings);
	}
}
