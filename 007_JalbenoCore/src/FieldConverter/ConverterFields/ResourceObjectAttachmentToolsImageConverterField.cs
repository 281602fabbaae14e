/*
 * Image field for resource objects. It specialises AttachmentToolsImageConverterField with the
 * object attachment service, ts_DataResourceObject and object attachments; the one-argument
 * constructor supplies an empty description.
 */
using System;
using System.ComponentModel;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ResourceObjectAttachmentToolsImageConverterField : AttachmentToolsImageConverterField<IResourceObjectAttachmentToolsService, ts_DataResourceObject, IResourceObjectDataClassAttachment>
	{
		public ResourceObjectAttachmentToolsImageConverterField([Localizable(false)] string name) : this(name, string.Empty)
		{ }

		public ResourceObjectAttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description) : base(name, description)
		{ }


		public override Type SettingsType => typeof(ResourceObjectImageAttachmentConverterFieldSettings);
	}
}
