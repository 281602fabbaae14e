namespace Jalbeno.Core.Management.Options
{
    /// <summary>
    /// Settings configured on the main level of communication settings
    /// </summary>
    public class CommunicationSettings
    {
        /// <summary>
        /// A constructor
        /// </summary>
        public CommunicationSettings()
        {
            // This is the default compatibility mode until settings replace it.
            DocumentCompatibilityModeId = "Office97To2003CompatibilityMode";
        }

        /// <summary>
        /// Contains a text for the middle footer table of messages (for address and phone numbers)
        /// </summary>
        public string MiddleFooterText { get; set; }

        /// <summary>
        /// Prefix that can be used to build absolute phone numbers
        /// </summary>
        public string TelPrefix { get; set; }

        /// <summary>
        /// Path where templates are stored
        /// </summary>
        public string TemplatePath { get; set; }

        /// <summary>
        /// If true, the file is opened after a search result (e.g. customer), if false a template action must be used.
        /// </summary>
        public bool OpenFileFromTemplate { get; set; }

        /// <summary>
        ///     Webservice for attachments
        /// </summary>
        public string AttachmentServiceLocation { get; set; }

        /// <summary>
        ///     Enum id of the compatibility mode for documents (English: Match MS Office 97 to 2003)
        /// </summary>
        public string DocumentCompatibilityModeId { get; set; }

        /// <summary>
        /// Should the templates attachment service be used when merging
        /// </summary>
        public bool UseTemplatesAttachmentService { get; set; }

        /// <summary>
        /// Connection string to the Tourismus-Kreislauf
        /// </summary>
        public string TkConnection { get; set; }

        /// <summary>
        /// Should the TK-API instead of the direct connection be used?
        /// </summary>
        public bool UseTkApi { get; set; }

        /// <summary>
        /// Opposite of UseTkApi
        /// </summary>
        public bool UseTKUrl
        {
            // This is only the inverse of UseTkApi and has no storage of its own, so setting
            // either one changes both.
            get
            {
                return !UseTkApi;
            }

            set
            {
                UseTkApi = !value;
            }
        }

        /// <summary>
        /// WebsiteBase Url
        /// </summary>
        public string WebsiteBaseUrl { get; set; }

        /// <summary>
        /// Url of the AppServer
        /// </summary>
        public string AppServerUrl { get; set; }

        /// <summary>
        /// Use the AppServer Webservice for attachments
        /// </summary>
        public bool UspAppServerAttachments { get; set; }

        /// <summary>
        /// Allow public access for Web-Access
        /// </summary>
        public bool AllowPublicWebAccess { get; set; }

        /// <summary>
        /// Defines the attachment path for the Web-Access
        /// </summary>
        public string AttachmentPath { get; set; }

        /// <summary>
        /// Location where TOURIS Client updates are stored for the update notification.
        /// </summary>
        public string UpdateLocation { get; set; }
    }
}
