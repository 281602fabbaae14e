/*
 * File record that every link class reaches through its Attachment property. It holds display,
 * original and stored file names, a length, an optional type, a category string, and the Lc, Uc,
 * Lm and Um fields.
 */
using System;

namespace Jalbeno.SharedData.Models
{
    public class Attachment
    {
        public int AttachmentId { get; set; }
        public string AttachmentName { get; set; }
        public string OriginalFileName { get; set; }
        public int FileLength { get; set; }
        public Nullable<int> AttachmentType { get; set; }
        public string StoredFileName { get; set; }
        public string Category { get; set; }
        public System.DateTime Lc { get; set; }
        public int Uc { get; set; }
        public System.DateTime Lm { get; set; }
        public int Um { get; set; }
    }
}
