/*
 * Settings type holding a single BasePath string, tagged with the AttachmentService and
 * BasicSettings names in its attribute.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.ApiServer.Attachments
{
    [SettingsInfo("AttachmentService", "BasicSettings")]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AttachmentServiceSettings
    {
        public string BasePath { get; set; }
    }
}
