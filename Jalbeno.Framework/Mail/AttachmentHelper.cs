using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;

namespace Jalbeno.Framework.Mail
{
    public static class AttachmentHelper
    {
        /// <summary>A mail attachment of the file, named by DisplayName (the file name if none), inline when it has a ContentId.</summary>
        public static Attachment CreateAttachment(AttachmentInfo info, TransferEncoding transferEncoding)
        {
            var attachment = new Attachment(info.FullFileName)
            {
                Name = string.IsNullOrEmpty(info.DisplayName) ? Path.GetFileName(info.FullFileName) : info.DisplayName,
                TransferEncoding = transferEncoding,
            };
            if (!string.IsNullOrEmpty(info.ContentId))
            {
                attachment.ContentId = info.ContentId;
                attachment.ContentDisposition.Inline = true;
            }
            attachment.ContentDisposition.FileName = attachment.Name;
            return attachment;
        }

        /// <summary>One attachment per file, shown by its file name; no files give an empty list.</summary>
        public static List<AttachmentInfo> GetAttachmentInfo(this IEnumerable<string> files) =>
            (files ?? Enumerable.Empty<string>()).Where(f => !string.IsNullOrEmpty(f))
                .Select(f => new AttachmentInfo { FullFileName = f, DisplayName = Path.GetFileName(f) }).ToList();
    }
}
