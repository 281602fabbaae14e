/*
 * Serializable settings for the role-job-step image field; they add nothing to the inherited image
 * settings.
 */
using System.Xml.Serialization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    [XmlRoot]
    public class RoleJobStepImageAttachmentConverterFieldSettings
                : CommonImageAttachmentConverterFieldInnerSettings, ICommonImageConverterFieldSettings
    {
    }
}
