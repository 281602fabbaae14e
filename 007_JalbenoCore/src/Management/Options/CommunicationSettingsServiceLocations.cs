using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    /// Contains service locations for the communication module (e.g. Attachments)
    /// </summary>
    [SettingsInfo("CommunicationSettings", "ServiceLocations")]
    public class CommunicationSettingsServiceLocations
    {
        /// <summary>
        /// Webservice for attachments
        /// </summary>
        public string AttachmentServiceLocation { get; set; }
    }
}
