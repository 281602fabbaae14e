/*
 * Template record with a name, a file name and relative path, a description, a module number, an
 * optional report type and mailing list, and parameter data stored as a string. Through
 * IHasOptionalAttachment it may also reference one attachment.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class Template : IHasOptionalAttachment
    {
        public string Name { get; set; }
        public int TemplateId { get; set; }
        public System.DateTime Lm { get; set; }
        public Nullable<int> Um { get; set; }
        public string Filename { get; set; }
        public string RelativePath { get; set; }
        public string Description { get; set; }
        public System.DateTime Lc { get; set; }
        public Nullable<int> Uc { get; set; }
        public int Module { get; set; }
        public Nullable<int> ReportType { get; set; }
        public Nullable<int> MailingListId { get; set; }
        public string TemplateParameterData { get; set; }
        /// <summary>
        /// Null when the template has no attachment. The Attachment navigation pairs with this id
        /// for IHasOptionalAttachment handling.
        /// </summary>
        public Nullable<int> AttachmentId { get; set; }
        public virtual Attachment Attachment { get; set; }
    }
}
