using System;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// Model for all attachments of the jalbeno system.
    /// Each attachment has it's own database table (ts_Resource_Attch, ts_Location_Attch ...) and it's own corresponding DataClass (ts_DataResourceAttachment, ts_DataStageAttachment ...).
    /// These DataClasses should implement IDataClassAttachment as well as their FK-constraints (ts_DataResource, ts_DataLocation ...).
    /// The Service (<see cref="Jalbeno.Core.Attachments.IAttachmentToolsService"/>) encapsulates the requests to file system which hosts all of the attached files.
    /// </summary>
    public interface IDataClassAttachment
    {
        /// <summary>
        /// The id/primary key assigned by the storage service. (Service specific!)
        /// </summary>
        int Id { get; }

        /// <summary>
        /// The uploaded files are optional items. Hence the user might add a note about the items.
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Timestamp of the last modification event.
        /// This is only a timestamp, the original file name does stay the same!
        /// </summary>
        DateTime? LastModified { get; }

        /// <summary>
        /// Timestamp of the upload.
        /// </summary>
        DateTime? CreateAt { get; }

        /// <summary>
        /// This is the file name when this entity is transfered comes to (the server) this software product. The name should or must stay the same!
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// File extensions determine these properties in this attachment handling system.(specified by Mime types/Type detection)
        /// </summary>
        string OriginalFileName { get; }

        /// <summary>
        /// Size of the stored binary data in bytes.
        /// </summary>
        long FileLength { get; }

        /// <summary>
        /// This is one specific file type. It is detected by it's extension with a type detection mechanism of the OS.
        /// Example: "application/pdf" for a pdf file.
        /// </summary>
        string MimeFileType { get; }

      /// <summary>
      /// True for picture files, which lets callers offer previews or thumbnails.
      /// </summary>
      bool IsImage { get;  }
    }
}
