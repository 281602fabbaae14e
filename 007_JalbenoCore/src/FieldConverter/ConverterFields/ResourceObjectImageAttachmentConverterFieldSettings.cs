/*
 * Object image settings are themselves common inner image settings, with no outer wrapper or
 * additions.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	[XmlRoot]
	public class ResourceObjectImageAttachmentConverterFieldSettings : CommonImageAttachmentConverterFieldInnerSettings, ICommonImageConverterFieldSettings
	{ }
}
