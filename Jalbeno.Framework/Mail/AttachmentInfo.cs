namespace Jalbeno.Framework.Mail
{
    /// <summary>
    /// A file to attach to a mail: its path and the name the receiver sees. With a ContentId the file is an inline
    /// image of an HTML body ("cid:" reference).
    /// </summary>
    public class AttachmentInfo
    {
        public string FullFileName { get; set; }
        public string DisplayName { get; set; }
        public string ContentId { get; set; }
    }
}
